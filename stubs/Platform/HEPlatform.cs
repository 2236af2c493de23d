// Stand-in for HEPlatform (the game's native platform bridge): prints what it is asked; the device language is Application.systemLanguage.
using System;
using System.Globalization;
using UnityEngine;

public static class HEPlatform
{
    public static SystemLanguage CurrentDeviceLanguage()
    {
        return Application.systemLanguage;
    }

    public static void Share(string text, string imagePath, string url)
    {
        Engine.Print("[Share] " + text + " | " + imagePath + " | " + url);
    }

    public static void NotificationMessage(string message, int hour, bool repeat)
    {
        Engine.Print("[Notification] " + message + " | " + hour.ToString(CultureInfo.InvariantCulture) + " | " + (repeat ? "repeat" : "once"));
    }

    public static void NotificationMessage(string message, DateTime time, bool repeat)
    {
        Engine.Print("[Notification] " + message + " | " + time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " | " + (repeat ? "repeat" : "once"));
    }

    public static void CleanNotification()
    {
        Engine.Print("[Notification] cleared");
    }

    public static void RegistNotificationSettings()
    {
        Engine.Print("[Notification] permission requested");
    }

    public static void OpenAppWithIdentifier(string identifier, bool openStore)
    {
        Engine.Print("[OpenApp] " + identifier);
    }
}
