// Stand-in for Unity's UnityEngine.SerializeFieldAttribute (engine not rebuilt): marker only.
using System;

namespace UnityEngine
{
    /// <summary>Marks that the Inspector shows a private field; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }
}
