// Engine stand-in: Mono's Mono.Xml.SecurityParser, which Unity ships (XML text to a SecurityElement tree).
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement m_Root;

        public void LoadXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            m_Root = Convert(doc.DocumentElement);
        }

        public SecurityElement ToXml() => m_Root;

        static SecurityElement Convert(XmlElement e)
        {
            var s = new SecurityElement(e.Name);
            foreach (XmlAttribute a in e.Attributes) s.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
            string text = null;
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n is XmlElement c) s.AddChild(Convert(c));
                else if (n is XmlText || n is XmlCDataSection) text += n.Value;
            }
            if (text != null) s.Text = SecurityElement.Escape(text);
            return s;
        }
    }
}
