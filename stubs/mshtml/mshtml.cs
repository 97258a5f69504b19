// Stands in for the mshtml interop library (Microsoft.mshtml, the HTML object model of the Windows
// browser control): only the interfaces and members AutoMailer calls. Under Mono nothing hands out
// these objects (HtmlDocument.DomDocument throws), so the interfaces are the whole stand-in.
namespace mshtml
{
    /// The document of a browser control.
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        IHTMLSelectionObject selection { get; }
        string designMode { get; set; }
        string bgColor { get; set; }
    }

    /// An element of the document, such as its body.
    public interface IHTMLElement
    {
        string innerHTML { get; set; }
        string innerText { get; set; }
        string outerHTML { get; set; }
        string outerText { get; set; }
    }

    /// The current selection of the document.
    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    /// A text range: the selection or caret position.
    public interface IHTMLTxtRange
    {
        void pasteHTML(string html);
        void collapse(bool Start = true);
        void select();
    }
}
