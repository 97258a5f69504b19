// Stand-in for the browser engine's elements (mono-webkit): the root element (the whole page) and the
// body, read from and written to the document's text.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class Element : Node, IElement
    {
        private readonly Document doc;
        private readonly string tag;

        // tag null is the root element.
        internal Element(Document doc, string tag)
        {
            this.doc = doc;
            this.tag = tag;
        }

        // Offsets in the text of the start tag, the content, its end and the end of the end tag; the root,
        // or a body without a tag in the text, covers the whole text.
        private int[] Span()
        {
            string s = doc.Text;
            Match open = tag == null ? Match.Empty : Regex.Match(s, "<" + tag + @"\b[^>]*>", RegexOptions.IgnoreCase);
            if (!open.Success)
                return new[] { 0, 0, s.Length, s.Length };
            int inner = open.Index + open.Length;
            Match close = new Regex("</" + tag + @"\s*>", RegexOptions.IgnoreCase).Match(s, inner);
            if (!close.Success)
                return new[] { open.Index, inner, s.Length, s.Length };
            return new[] { open.Index, inner, close.Index, close.Index + close.Length };
        }

        private void Replace(int start, int end, string html)
        {
            doc.Text = doc.Text.Substring(0, start) + html + doc.Text.Substring(end);
        }

        // Setting the root's HTML loads a new page.
        public string OuterHTML
        {
            get { int[] p = Span(); return doc.Text.Substring(p[0], p[3] - p[0]); }
            set
            {
                if (tag == null)
                    doc.Browser.Show(value);
                else
                {
                    int[] p = Span();
                    Replace(p[0], p[3], value);
                }
            }
        }

        public string InnerHTML
        {
            get { int[] p = Span(); return doc.Text.Substring(p[1], p[2] - p[1]); }
            set { int[] p = Span(); Replace(p[1], p[2], value); }
        }

        // The content's text: tags dropped, entities decoded.
        public string InnerText
        {
            get => WebUtility.HtmlDecode(Regex.Replace(InnerHTML, "<[^>]*>", ""));
            set => throw No();
        }

        public string OuterText
        {
            get => InnerText;
            set => throw No();
        }

        public IElement AppendChild(IElement child) => throw No();
        public void Blur() => throw No();
        public void Focus() => throw No();
        public bool HasAttribute(string name) => throw No();
        public string GetAttribute(string name) => throw No();
        public IElementCollection GetElementsByTagName(string name) => throw No();
        public void ScrollIntoView(bool alignWithTop) => throw No();
        public void SetAttribute(string name, string value) => throw No();
        public IElementCollection All => throw No();
        public IElementCollection Children => throw No();
        public int ClientWidth => throw No();
        public int ClientHeight => throw No();
        public int ScrollHeight => throw No();
        public int ScrollWidth => throw No();
        public int ScrollLeft { get => throw No(); set => throw No(); }
        public int ScrollTop { get => throw No(); set => throw No(); }
        public int OffsetHeight => throw No();
        public int OffsetWidth => throw No();
        public int OffsetLeft => throw No();
        public int OffsetTop => throw No();
        public IElement OffsetParent => throw No();
        public string Style { get => throw No(); set => throw No(); }
        public int TabIndex { get => throw No(); set => throw No(); }
        public string TagName => throw No();
        public bool Disabled { get => throw No(); set => throw No(); }
        public Stream ContentStream => throw No();
    }
}
