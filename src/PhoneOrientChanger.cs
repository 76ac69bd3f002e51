/*
 * Sets the screen to the target orientation, portrait by default, when this object wakes, and sets
 * auto-rotation when it is destroyed.
 */
using UnityEngine;

public class PhoneOrientChanger : MonoBehaviour
{
    public ScreenOrientation _OrientationSaved;
    public ScreenOrientation _OrientationTarget = ScreenOrientation.Portrait;

    void Awake()
    {
        _OrientationSaved = ScreenOrientation.AutoRotation;
        Screen.orientation = _OrientationTarget;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        Screen.orientation = _OrientationSaved;
    }

}
