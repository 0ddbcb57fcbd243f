// Stand-in for the Unity engine (UI): UnityEngine.UI graphics — Graphic, MaskableGraphic, Text, Image,
// RawImage and VertexHelper. They hold their state (text, sprite, colour, raycast flag); nothing is
// drawn, so no mesh is ever built.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        // Unity calls this when it rebuilds the mesh for drawing, which never happens here.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        // Unity sizes the rect to the sprite's pixels; blank placeholder sprites have none, so the
        // rect keeps its size.
        public void SetNativeSize()
        {
        }
    }

    public class RawImage : MaskableGraphic
    {
    }

    public class VertexHelper
    {
        // No vertices are ever added (nothing draws), so there is nothing to clear.
        public void Clear()
        {
        }
    }
}
