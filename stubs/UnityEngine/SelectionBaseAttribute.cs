// Stand-in for Unity's UnityEngine.SelectionBaseAttribute (engine not rebuilt): marker only.
using System;

namespace UnityEngine
{
    /// <summary>Marks that the editor selects this object first; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SelectionBaseAttribute : Attribute
    {
    }
}
