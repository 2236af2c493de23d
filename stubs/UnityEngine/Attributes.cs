// Stand-in for the Unity engine's script attributes: SerializeField, HideInInspector, ExecuteInEditMode.
using System;

namespace UnityEngine
{
    /// <summary>A private field with this attribute is copied by Instantiate like a public one.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>No AttributeUsage, as in Unity: the game puts it on fields, events and delegate types.</summary>
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
