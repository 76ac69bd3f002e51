// Stand-in for the rewarded-video ad service (not its code): no video plays; each Show reports the
// ad watched to the end, so its reward goes to the saved coins.
using UnityEngine;

public class AdsVedio : MonoBehaviour
{
    public static AdsVedio instace;

    public int reward = 50;

    void Awake()
    {
        instace = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Show()
    {
        Engine.Print("ad watched");
        GameSaveManager.Instance.AddCurrentCoin(reward);
    }
}
