// Engine stand-in: UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text, Outline) holding their values.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        /// <summary>
        /// Unity's getter falls back to the default material when none is set; here an unset
        /// material reads as null.
        /// </summary>
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetNativeSize() { }
        /// <summary>
        /// Empty here; in Unity this marks the graphic's material for rebuild.
        /// </summary>
        public virtual void SetMaterialDirty() { }

        public virtual bool Raycast(Vector2 sp, Camera eventCamera) =>
            rectTransform != null && RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);

        protected void SetSize(float w, float h)
        {
            var rt = rectTransform;
            if (rt != null) rt.sizeDelta = new Vector2(w, h);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public float preferredWidth => m_Sprite != null ? m_Sprite.rect.width : 0f;
        public float preferredHeight => m_Sprite != null ? m_Sprite.rect.height : 0f;

        public override void SetNativeSize()
        {
            if (m_Sprite != null) SetSize(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get => m_Texture; set => m_Texture = value; }

        public override void SetNativeSize()
        {
            if (m_Texture != null) SetSize(m_Texture.width, m_Texture.height);
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }

        // Width of the longest line: wide (CJK) characters take a full em, others half of one.
        public float preferredWidth
        {
            // Unity measures with the font's glyphs; this is only an estimate from the character
            // count and font size.
            get
            {
                float best = 0f, w = 0f;
                foreach (char c in m_Text)
                {
                    if (c == '\n') { best = Mathf.Max(best, w); w = 0f; continue; }
                    w += (c > 0x2E80 ? 1f : 0.5f) * m_FontSize;
                }
                return Mathf.Max(best, w);
            }
        }
    }

    public class Outline : UIBehaviour
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
    }
}
