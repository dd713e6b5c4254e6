// Stand-in for TextMeshPro (TMPro): a UI text that reads its <link> tags, laid out on a plain character grid to find the link under a point.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_LinkInfo
    {
        internal string id;
        internal int firstCharacterIndex, characterCount;

        public string GetLinkID() => id;
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
        internal string visible = "";
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        static readonly Regex s_Tag = new Regex("<(/?)([a-zA-Z]+)(?:=\"?([^\">]*)\"?)?[^>]*>");

        [SerializeField] protected string m_text = "";
        [SerializeField] float m_fontSize = 36f;
        readonly TMP_TextInfo m_TextInfo = new TMP_TextInfo();
        string m_Parsed;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }

        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_Parsed != m_text) Parse();
                return m_TextInfo;
            }
        }

        // Strips the rich-text tags and records where each <link> starts and how many characters it holds.
        void Parse()
        {
            m_Parsed = m_text;
            var links = new List<TMP_LinkInfo>();
            var sb = new StringBuilder();
            int at = 0, open = -1;
            string id = null;
            foreach (Match m in s_Tag.Matches(m_text))
            {
                sb.Append(m_text, at, m.Index - at);
                at = m.Index + m.Length;
                if (!m.Groups[2].Value.Equals("link", System.StringComparison.OrdinalIgnoreCase)) continue;
                if (m.Groups[1].Value.Length == 0) { open = sb.Length; id = m.Groups[3].Value; }
                else if (open >= 0) { links.Add(new TMP_LinkInfo { id = id, firstCharacterIndex = open, characterCount = sb.Length - open }); open = -1; }
            }
            sb.Append(m_text, at, m_text.Length - at);
            m_TextInfo.visible = sb.ToString();
            m_TextInfo.linkInfo = links.ToArray();
        }

        // Characters run from the top-left corner: wide (CJK) ones a full em, others half of one, lines 1.2 em apart, wrapping at the width.
        internal int CharacterAt(Vector2 local)
        {
            var info = textInfo;
            var r = rectTransform.rect;
            float x = r.xMin, y = r.yMax, line = m_fontSize * 1.2f;
            for (int i = 0; i < info.visible.Length; i++)
            {
                char c = info.visible[i];
                if (c == '\n') { x = r.xMin; y -= line; continue; }
                float w = (c > 0x2E80 ? 1f : 0.5f) * m_fontSize;
                if (x + w > r.xMax && x > r.xMin) { x = r.xMin; y -= line; }
                if (local.x >= x && local.x < x + w && local.y <= y && local.y > y - line) return i;
                x += w;
            }
            return -1;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            Vector2 local;
            if (text == null || text.rectTransform == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(text.rectTransform, position, camera, out local)) return -1;
            int c = text.CharacterAt(local);
            if (c < 0) return -1;
            var links = text.textInfo.linkInfo;
            for (int i = 0; i < links.Length; i++)
                if (c >= links[i].firstCharacterIndex && c < links[i].firstCharacterIndex + links[i].characterCount) return i;
            return -1;
        }
    }
}
