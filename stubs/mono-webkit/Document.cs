// Stand-in for the browser engine's document (mono-webkit): the page is kept as its HTML text.
using System;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class Document : Node, IDocument
    {
        internal readonly WebBrowser Browser;
        internal string Text;

        internal Document(WebBrowser browser, string text)
        {
            Browser = browser;
            Text = text;
        }

        public IElement DocumentElement => new Element(this, null);
        public IElement Body => new Element(this, "body");

        /// <summary>
        /// Every member from here to the event throws NotSupportedException in this stub, whereas a
        /// real engine document answers with the page's elements and properties; only the body, the
        /// root element and the HTML text are kept here.
        /// </summary>
        public IAttribute CreateAttribute(string name) => throw No();
        public IElement CreateElement(string tagName) => throw No();
        public IElement GetElementById(string id) => throw No();
        public IElement GetElement(int x, int y) => throw No();
        public IElementCollection GetElementsByTagName(string name) => throw No();
        public void Write(string text) => throw No();
        public string InvokeScript(string script) => throw No();
        public IElement Active => throw No();
        public string ActiveLinkColor { get => throw No(); set => throw No(); }
        public IElementCollection Anchors => throw No();
        public IElementCollection Applets => throw No();
        public string Background { get => throw No(); set => throw No(); }
        public string BackColor { get => throw No(); set => throw No(); }
        public string Charset { get => throw No(); set => throw No(); }
        public string Cookie { get => throw No(); set => throw No(); }
        public IDocumentType DocType => throw No();
        public string Domain => throw No();
        public string ForeColor { get => throw No(); set => throw No(); }
        public IElementCollection Forms => throw No();
        public IElementCollection Images => throw No();
        public IDOMImplementation Implementation => throw No();
        public string LinkColor { get => throw No(); set => throw No(); }
        public IElementCollection Links => throw No();
        public IStylesheetList Stylesheets => throw No();
        public string Title { get => throw No(); set => throw No(); }
        public string Url => throw No();
        public string VisitedLinkColor { get => throw No(); set => throw No(); }
        public IWindow Window => throw No();

#pragma warning disable 67 // never raised: nothing is fetched
        public event EventHandler LoadStopped;
#pragma warning restore 67
    }
}
