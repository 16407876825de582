// Stand-in for the Unity engine, written for this project: the attributes that scripts put on fields.
using System;

namespace UnityEngine
{
    /// <summary>A private field that views set and Instantiate copies.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
