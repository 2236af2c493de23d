// Stand-in for HEShareKit (the game's WeChat share bridge): prints what it is asked.
using System.Globalization;
using UnityEngine;

public static class HEShareKit
{
    public static void WXShareImage(string imagePath, int scene)
    {
        Engine.Print("[WeChat] share image " + imagePath + " (scene " + scene.ToString(CultureInfo.InvariantCulture) + ")");
    }
}
