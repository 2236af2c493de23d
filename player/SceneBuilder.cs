// The start's scene builder: does what loading the Unity scene did. Build() makes the world
// (SceneBuilder.World.cs) and the UI (SceneBuilder.UI.cs) out of the game's own components and fills
// their fields from the data in <output>/Data. This file holds the helpers both halves share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static partial class SceneBuilder
{
    private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private static GameObject s_Prefabs;

    public static string DataDir
    {
        get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
    }

    /// <summary>
    /// A fresh scene: the old one is destroyed, then the new one is built with messages held back and
    /// woken as a whole, like a Unity scene load.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        s_Prefabs = null;
        Engine.LoadScene(() =>
        {
            BuildWorld();
            BuildUI();
        });
    }

    /// <summary>
    /// A new object under parent (or at the root) at the given local position.
    /// </summary>
    public static GameObject NewObject(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The root of a prefab: it lives under the inactive "Prefabs" object, so it gets no messages and is
    /// not found; Instantiate makes active copies.
    /// </summary>
    public static GameObject NewPrefab(string name)
    {
        if (s_Prefabs == null)
        {
            s_Prefabs = new GameObject("Prefabs");
            s_Prefabs.SetActive(false);
        }
        return NewObject(name, s_Prefabs.transform);
    }

    /// <summary>
    /// Blank art of w x h pixels (100 pixels a unit).
    /// </summary>
    public static Sprite PlaceholderSprite(int w, int h)
    {
        return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// A SpriteRenderer with blank art on a new child object.
    /// </summary>
    public static SpriteRenderer NewSprite(string name, Transform parent, int w, int h, float x = 0, float y = 0)
    {
        SpriteRenderer renderer = NewObject(name, parent, x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = PlaceholderSprite(w, h);
        return renderer;
    }

    /// <summary>
    /// An AudioSource with a silent clip of the given length on a new child object.
    /// </summary>
    public static AudioSource NewAudio(string name, Transform parent, float seconds)
    {
        AudioSource source = NewObject(name, parent).AddComponent<AudioSource>();
        source.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    /// <summary>
    /// Sets a field by name, private ones and those of base classes included (the inspector's job).
    /// </summary>
    public static void SetField(object target, string field, object value)
    {
        FieldInfo info = FindField(target.GetType(), field);
        if (info == null)
        {
            throw new MissingFieldException(target.GetType().Name, field);
        }
        info.SetValue(target, value);
    }

    public static object GetField(object target, string field)
    {
        FieldInfo info = FindField(target.GetType(), field);
        return info == null ? null : info.GetValue(target);
    }

    /// <summary>
    /// Fills the fields of target from the JSON object in Data/file (property name = field name).
    /// </summary>
    public static void LoadInto(object target, string file)
    {
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDir, file))))
        {
            Fill(target, doc.RootElement);
        }
    }

    public static T LoadData<T>(string file)
    {
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDir, file))))
        {
            return (T)FromJson(doc.RootElement, typeof(T));
        }
    }

    /// <summary>
    /// Gives every Sprite field of target that is still empty blank art of w x h.
    /// </summary>
    public static void FillSprites(object target, int w, int h)
    {
        for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo info in t.GetFields(FieldFlags | BindingFlags.DeclaredOnly))
            {
                if (info.FieldType == typeof(Sprite) && (Sprite)info.GetValue(target) == null)
                {
                    info.SetValue(target, PlaceholderSprite(w, h));
                }
            }
        }
    }

    private static FieldInfo FindField(Type type, string name)
    {
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            FieldInfo info = t.GetField(name, FieldFlags | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                return info;
            }
        }
        return null;
    }

    private static void Fill(object target, JsonElement json)
    {
        foreach (JsonProperty property in json.EnumerateObject())
        {
            FieldInfo info = FindField(target.GetType(), property.Name);
            if (info != null)
            {
                info.SetValue(target, FromJson(property.Value, info.FieldType));
            }
        }
    }

    private static object FromJson(JsonElement json, Type type)
    {
        if (json.ValueKind == JsonValueKind.Null)
        {
            return null;
        }
        if (type == typeof(string))
        {
            return json.GetString();
        }
        if (type.IsPrimitive)
        {
            return json.Deserialize(type);
        }
        if (type.IsEnum)
        {
            return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
        }
        if (type == typeof(Color))
        {
            float[] c = json.Deserialize<float[]>();
            return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
        }
        if (type == typeof(Sprite))
        {
            int[] size = json.Deserialize<int[]>();
            return PlaceholderSprite(size[0], size[1]);
        }
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            Array array = Array.CreateInstance(element, json.GetArrayLength());
            int i = 0;
            foreach (JsonElement item in json.EnumerateArray())
            {
                array.SetValue(FromJson(item, element), i++);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (JsonElement item in json.EnumerateArray())
            {
                list.Add(FromJson(item, type.GetGenericArguments()[0]));
            }
            return list;
        }
        object value = Activator.CreateInstance(type);
        Fill(value, json);
        return value;
    }
}
