// The start's commands: what a player's finger, keys and eyes did on the device. Time moves only
// while a command runs frames (60 a second of game time), so a session is deterministic apart from
// the game's own random numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 60f;

    private static readonly Dictionary<string, KeyCode> s_Keys = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
    {
        { "Space", KeyCode.Space }, { "Escape", KeyCode.Escape }, { "B", KeyCode.B },
        { "R", KeyCode.R }, { "A", KeyCode.A }, { "S", KeyCode.S },
    };

    /// <summary>
    /// Presses the active, interactable button of that name; where several match, the one in the
    /// top-most shown screen or popup. False when there is none, or it lies under a popup.
    /// </summary>
    public static bool Click(string name)
    {
        Button button = FindTopMost<Button>(name, b => b.interactable);
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// Sets the active toggle of that name on or off (its listeners hear a change). False when there is none.
    /// </summary>
    public static bool Toggle(string name, bool on)
    {
        Toggle toggle = FindTopMost<Toggle>(name, t => t.interactable);
        if (toggle == null)
        {
            toggle = FindToggleByLabel(name);
        }
        if (toggle == null)
        {
            return false;
        }
        toggle.isOn = on;
        return true;
    }

    /// <summary>
    /// A list row's toggle by the row's shown name: the toggle beside an active Text showing that name
    /// (food and pot rows all name their toggles alike).
    /// </summary>
    private static Toggle FindToggleByLabel(string label)
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.transform.parent == null || !string.Equals(text.text, label, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            foreach (Toggle toggle in text.transform.parent.GetComponentsInChildren<Toggle>())
            {
                if (toggle.enabled && toggle.interactable && !IsCovered(toggle.transform))
                {
                    return toggle;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A touch: Fire1 down for one frame (the chopsticks grab).
    /// </summary>
    public static void Tap()
    {
        Input.PressButton("Fire1");
        Engine.Step(FrameTime);
    }

    /// <summary>
    /// One of Space, Escape, B, R, A, S down for one frame. False for another name.
    /// </summary>
    public static bool Key(string name)
    {
        KeyCode key;
        if (name == null || !s_Keys.TryGetValue(name, out key))
        {
            return false;
        }
        Input.PressKey(key);
        Engine.Step(FrameTime);
        return true;
    }

    public static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    /// <summary>
    /// The app goes to the background (OnApplicationPause(true) to every behaviour), then one frame.
    /// </summary>
    public static void Pause()
    {
        Engine.SendApplicationPause(true);
        Engine.Step(FrameTime);
    }

    public static void Resume()
    {
        Engine.SendApplicationPause(false);
        Engine.Step(FrameTime);
    }

    /// <summary>
    /// What is on the screen: the screen and popups, gold, score, best, lives, the foods with their
    /// state, the chopsticks' aim, the pot, the sounds playing, and the texts and pictured foods of the
    /// shown screens and popups.
    /// </summary>
    public static string Look()
    {
        StringBuilder sb = new StringBuilder();
        UIDirector director = HEUIManager<UIDirector>.Instance;
        HEBaseUI[] shown = HEBaseUI.GetShownUIs();

        // Every shown UI but the current screen is a popup (the shop, gift and gacha screens open as popups).
        List<string> popups = new List<string>();
        HEBaseUI screen = director != null ? director.GetUI(director.curUIType) : null;
        foreach (HEBaseUI ui in shown)
        {
            UIDirector.UIType type = TypeOf(director, ui);
            if (ui != screen && type != UIDirector.UIType.None)
            {
                popups.Add(type.ToString());
            }
        }
        sb.AppendLine("screen: " + (director != null ? director.curUIType.ToString() : "none"));
        sb.AppendLine("popups: " + (popups.Count > 0 ? string.Join(", ", popups) : "none"));

        GameDataManager data = HESingleton<GameDataManager>.Instance;
        LifeController life = HESingleton<LifeController>.Instance;
        sb.AppendLine("gold: " + (data != null ? data.gold : 0));
        sb.AppendLine("score: " + (data != null ? data.Score : 0));
        sb.AppendLine("best: " + (data != null ? data.BestScore : 0));
        sb.AppendLine("lives: " + (life != null ? life.LifeCount + "/" + life.MaxLifeCount : "-"));

        FoodController[] foods = UnityEngine.Object.FindObjectsOfType<FoodController>();
        sb.AppendLine("foods: " + foods.Length);
        foreach (FoodController food in foods)
        {
            Vector3 p = food.transform.position;
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1} {2} {3}{4} ({5:0.00}, {6:0.00})",
                food.name, food.foodKey, food.FoodType, FoodState(food), food.IsShine ? " yummy" : "", p.x, p.y));
        }

        GameObject target = GameContext.ToGetFoodTarget;
        bool aimed = GameContext.IsToGetFood && target != null;
        sb.AppendLine("aim: " + (aimed ? target.name : "none"));
        ChopSticksController sticks = UnityEngine.Object.FindObjectOfType<ChopSticksController>();
        sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "sticks: {0} {1:0}°", GameContext.ChopStickStatus,
            sticks != null ? sticks.transform.eulerAngles.z : 0f));
        GameObject pots = GameObject.Find("PotContainer");
        sb.AppendLine("pot: " + (pots != null && pots.transform.childCount > 0 ? pots.transform.GetChild(pots.transform.childCount - 1).name : "none"));
        List<string> sounds = new List<string>();
        foreach (AudioSource audio in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (audio.isPlaying)
            {
                sounds.Add(audio.name);
            }
        }
        sb.AppendLine("sounds: " + (sounds.Count > 0 ? string.Join(", ", sounds) : "none"));

        sb.AppendLine("texts:");
        HashSet<Text> seen = new HashSet<Text>();
        List<HEBaseUI> holders = new List<HEBaseUI>(shown);
        if (director != null && director.topHead != null && !holders.Contains(director.topHead))
        {
            holders.Insert(0, director.topHead);
        }
        foreach (HEBaseUI ui in holders)
        {
            if (ui == null || !ui.gameObject.activeInHierarchy)
            {
                continue;
            }
            foreach (Text text in ui.GetComponentsInChildren<Text>())
            {
                if (!text.enabled || !seen.Add(text) || string.IsNullOrEmpty(text.text))
                {
                    continue;
                }
                sb.AppendLine("  " + ui.name + "/" + text.name + ": " + text.text.Replace("\n", "\\n"));
            }
            foreach (Toggle toggle in ui.GetComponentsInChildren<Toggle>())
            {
                sb.AppendLine("  " + ui.name + "/" + toggle.name + ": " + (toggle.isOn ? "on" : "off"));
            }
            foreach (Image image in ui.GetComponentsInChildren<Image>())
            {
                FoodInfo food = image.enabled && image.sprite != null ? Array.Find(data.foodData.foods, f => f.source == image.sprite) : null;
                if (food != null)
                {
                    sb.AppendLine("  " + ui.name + "/" + image.name + ": " + HESingleton<HELocalization>.Instance.Translate(food.key, null, null));
                }
            }
        }
        return sb.ToString();
    }

    private static string FoodState(FoodController food)
    {
        if (food.IsDead)
        {
            return "bitten";
        }
        if (food.m_FloatControllerScript == null)
        {
            return "new";
        }
        switch (food.m_FloatControllerScript.FloatStatus)
        {
            case EFloatStatus.IN_UP:
                return "rising";
            case EFloatStatus.IDLE_UP:
                return "floating";
            default:
                return "sinking";
        }
    }

    private static UIDirector.UIType TypeOf(UIDirector director, HEBaseUI ui)
    {
        if (director != null && director.uiData != null)
        {
            foreach (UIDirector.UIData data in director.uiData)
            {
                if (data.ui == ui)
                {
                    return data.type;
                }
            }
        }
        return UIDirector.UIType.None;
    }

    /// <summary>
    /// The active component of that name (and passing ok); where several match, the one inside the
    /// top-most shown UI, else the first found.
    /// </summary>
    private static T FindTopMost<T>(string name, Func<T, bool> ok) where T : Behaviour
    {
        List<T> found = new List<T>();
        foreach (T item in UnityEngine.Object.FindObjectsOfType<T>())
        {
            if (item.name == name && item.enabled && item.gameObject.activeInHierarchy && ok(item) && !IsCovered(item.transform))
            {
                found.Add(item);
            }
        }
        if (found.Count == 0)
        {
            return null;
        }
        HEBaseUI[] shown = HEBaseUI.GetShownUIs();
        for (int i = shown.Length - 1; i >= 0; i--)
        {
            foreach (T item in found)
            {
                if (IsUnder(item.transform, shown[i].transform))
                {
                    return item;
                }
            }
        }
        return found[0];
    }

    /// <summary>
    /// Whether the backdrop or a shown screen or popup (the top bar aside) lies above it in the
    /// canvas, so that a touch could not reach it.
    /// </summary>
    private static bool IsCovered(Transform item)
    {
        UIDirector director = HEUIManager<UIDirector>.Instance;
        if (director == null)
        {
            return false;
        }
        Transform top = item;
        while (top.parent != null && top.parent != director.transform)
        {
            top = top.parent;
        }
        if (top.parent == null)
        {
            return false;
        }
        HEBaseUI[] shown = HEBaseUI.GetShownUIs();
        for (int i = top.GetSiblingIndex() + 1; i < top.parent.childCount; i++)
        {
            GameObject above = top.parent.GetChild(i).gameObject;
            HEBaseUI ui = above.GetComponent<HEBaseUI>();
            if (above.activeSelf && (above == director.background || (ui != null && ui != director.topHead && Array.IndexOf(shown, ui) >= 0)))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsUnder(Transform child, Transform root)
    {
        for (Transform t = child; t != null; t = t.parent)
        {
            if (t == root)
            {
                return true;
            }
        }
        return false;
    }
}
