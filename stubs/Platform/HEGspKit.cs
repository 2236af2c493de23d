// Stand-in for HEGspKit (the game's analytics and in-app billing SDK): analytics is silent (one line each with HOTPOT_DEBUG=1); billing never pays.
using System;
using UnityEngine;

public static class HEGspKit
{
    public static void InitGspKitModel()
    {
    }

    public static void DC101(string category, string action, string label = "")
    {
        if (Environment.GetEnvironmentVariable("HOTPOT_DEBUG") == "1")
        {
            Console.Error.WriteLine("[Analytics] " + category + " " + action + (string.IsNullOrEmpty(label) ? string.Empty : " " + label));
        }
    }

    public static void RequestPayment(string productId, Action<bool, string> onDone)
    {
        Engine.Print("[Billing] request " + productId + ": not paid");
        if (onDone != null)
        {
            onDone(false, productId);
        }
    }

    public static void RestoreIAP(Action<bool, string> onDone)
    {
        Engine.Print("[Billing] restore: nothing restored");
        if (onDone != null)
        {
            onDone(false, string.Empty);
        }
    }
}
