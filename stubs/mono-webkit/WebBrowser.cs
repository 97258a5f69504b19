// Stand-in for the browser engine Mono's WebBrowser control loads (mono-webkit, MONO_BROWSER_ENGINE=webkit):
// it keeps each control's page as text, and draws nothing, runs no script and fetches nothing.
using System;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        private Document document;
        private LoadFinishedEventHandler loadFinished;

        // Starts with an empty page.
        public bool Load(IntPtr handle, int width, int height)
        {
            document = new Document(this, "<html><head></head><body></body></html>");
            return true;
        }

        // Replaces the page and reports it loaded.
        internal void Show(string html)
        {
            document.Text = html;
            loadFinished?.Invoke(this, new LoadFinishedEventArgs("about:blank"));
        }

        public IDocument Document => document;

        // Mono subscribes only after Load returns, so each handler is told at once that the page is loaded.
        public event LoadFinishedEventHandler LoadFinished
        {
            add { loadFinished += value; value(this, new LoadFinishedEventArgs("about:blank")); }
            remove { loadFinished -= value; }
        }

        // Nothing is drawn, so focus, visibility, size and shutdown change nothing.
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }

        public void Render(byte[] data) => throw new NotSupportedException();
        public void Render(string html) => throw new NotSupportedException();
        public void Render(string html, string uri, string contentType) => throw new NotSupportedException();
        public void ExecuteScript(string script) => throw new NotSupportedException();
        public bool Initialized => throw new NotSupportedException();
        public IWindow Window => throw new NotSupportedException();
        public bool Offline { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        // Mono refreshes a control whenever it is shown or enabled (a modal window disables and
        // re-enables its owner) and drops its document until the engine reports a load: with one
        // page and no history, there is nowhere to go, and a reload shows the same page again.
        public INavigation Navigation => new NoNavigation(this);

        private class NoNavigation : INavigation
        {
            private readonly WebBrowser browser;
            public NoNavigation(WebBrowser browser) { this.browser = browser; }
            public bool CanGoBack => false;
            public bool CanGoForward => false;
            public int HistoryCount => 0;
            public bool Back() => false;
            public bool Forward() => false;
            public void Home() { }
            public void Reload() => browser.Show(browser.document.Text);
            public void Reload(ReloadOption option) => Reload();
            public void Stop() { }
            public void Go(int index) => throw new NotSupportedException();
            public void Go(int index, bool relative) => throw new NotSupportedException();
            public void Go(string url) => throw new NotSupportedException();
            public void Go(string url, LoadFlags flags) => throw new NotSupportedException();
        }

#pragma warning disable 67 // never raised: nothing is shown or fetched
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
#pragma warning restore 67
    }
}
