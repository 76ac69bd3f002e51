// Stand-in for the phone's share sheet plug-in (not its code): prints what it was given.
using UnityEngine;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Engine.Print("share " + caption + " | " + message + " | " + texture.width + "x" + texture.height);
    }
}
