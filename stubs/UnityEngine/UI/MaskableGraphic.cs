// Stand-in for Unity's UnityEngine.UI.MaskableGraphic (engine not rebuilt).
namespace UnityEngine.UI
{
    /// <summary>Graphic that a Mask can clip; nothing is clipped here.</summary>
    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
}
