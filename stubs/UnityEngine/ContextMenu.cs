// Stand-in for Unity's UnityEngine.ContextMenu attribute (engine not rebuilt): marker only.
using System;

namespace UnityEngine
{
    /// <summary>Editor context-menu entry for a method; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }
}
