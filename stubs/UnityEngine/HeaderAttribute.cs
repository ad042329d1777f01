// Stand-in for Unity's UnityEngine.HeaderAttribute (engine not rebuilt): marker only.
using System;

namespace UnityEngine
{
    /// <summary>Inspector heading above a field; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
