// Stand-in for the browser engine's DOM node (mono-webkit): the node members Mono's WebBrowser never
// calls, shared by the document and its elements.
using System;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public abstract class Node : INode
    {
        protected static NotSupportedException No() => new NotSupportedException();

        /// <summary>
        /// Every node member in this stub throws NotSupportedException, whereas a real engine node
        /// walks and edits the page's tree; code that reaches any of them fails at once.
        /// </summary>
        public INode InsertBefore(INode newChild, INode refChild) => throw No();
        public INode ReplaceChild(INode newChild, INode oldChild) => throw No();
        public INode RemoveChild(INode child) => throw No();
        public INode AppendChild(INode child) => throw No();
        public void FireEvent(string eventName) => throw No();
        public void AttachEventHandler(string eventName, EventHandler handler) => throw No();
        public void DetachEventHandler(string eventName, EventHandler handler) => throw No();
        public void AttachEventHandler(string eventName, Delegate handler) => throw No();
        public void DetachEventHandler(string eventName, Delegate handler) => throw No();
        public IAttributeCollection Attributes => throw No();
        public INodeList ChildNodes => throw No();
        public INode FirstChild => throw No();
        public INode LastChild => throw No();
        public string LocalName => throw No();
        public INode Next => throw No();
        public IDocument Owner => throw No();
        public INode Parent => throw No();
        public INode Previous => throw No();
        public NodeType Type => throw No();
        public string Value { get => throw No(); set => throw No(); }
        public IntPtr AccessibleObject => throw No();

#pragma warning disable 67 // never raised: nothing is shown
        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
#pragma warning restore 67
    }
}
