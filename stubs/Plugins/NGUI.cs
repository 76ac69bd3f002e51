// Stand-in for the NGUI plug-in (not its code): the widget fields the scripts set, and UICamera's
// hit test against the buttons' colliders, which are laid out in screen pixels.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UISprite : MonoBehaviour
{
    public float alpha = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;

    // True when the screen point lies in an active button's BoxCollider (x and y in pixels).
    public static bool Raycast(Vector3 inPos)
    {
        foreach (UIButton button in FindObjectsOfType(typeof(UIButton)))
        {
            BoxCollider box = button.GetComponent<BoxCollider>();
            if (box == null) continue;
            Vector3 middle = button.transform.position + box.center;
            if (Mathf.Abs(inPos.x - middle.x) <= box.size.x / 2 && Mathf.Abs(inPos.y - middle.y) <= box.size.y / 2)
            {
                lastHit = new RaycastHit { point = inPos, collider = box };
                return true;
            }
        }
        return false;
    }
}
