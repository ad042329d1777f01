// Stand-in for Unity's UnityEngine.HideInInspectorAttribute (engine not rebuilt): marker only.
using System;

namespace UnityEngine
{
    /// <summary>Marks that the Inspector hides a field; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }
}
