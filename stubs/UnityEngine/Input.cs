// Stand-in for the Unity engine's Input, Touch and KeyCode: keys and buttons fed by the start or a test, no touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<string> s_PendingButtons = new HashSet<string>();
        private static readonly HashSet<KeyCode> s_DownKeys = new HashSet<KeyCode>();
        private static readonly HashSet<string> s_DownButtons = new HashSet<string>();

        /// <summary>The key reads as down during the next Engine.Step only.</summary>
        public static void PressKey(KeyCode key)
        {
            s_PendingKeys.Add(key);
        }

        /// <summary>The button (e.g. "Fire1") reads as down during the next Engine.Step only.</summary>
        public static void PressButton(string buttonName)
        {
            s_PendingButtons.Add(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_DownKeys.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return s_DownButtons.Contains(buttonName);
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        internal static void BeginFrame()
        {
            s_DownKeys.Clear();
            s_DownButtons.Clear();
            s_DownKeys.UnionWith(s_PendingKeys);
            s_DownButtons.UnionWith(s_PendingButtons);
            s_PendingKeys.Clear();
            s_PendingButtons.Clear();
        }

        internal static void EndFrame()
        {
            s_DownKeys.Clear();
            s_DownButtons.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            s_PendingKeys.Clear();
            s_PendingButtons.Clear();
        }
    }

    public struct Touch
    {
        private int m_FingerId;

        public int fingerId
        {
            get { return m_FingerId; }
        }
    }

    /// <summary>Unity's key codes (values as in Unity) for the keys the game and the start use.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323
    }
}
