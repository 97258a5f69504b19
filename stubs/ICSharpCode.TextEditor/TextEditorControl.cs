// Stands in for ICSharpCode.TextEditor (the SharpDevelop text editor control) used as the message's
// source view: a multi-line text box. Syntax colouring is not rebuilt.
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
    public class TextEditorControl : TextBox
    {
        public TextEditorControl()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
        }

        /// Names the highlighting mode ("HTML"); the stand-in shows plain text.
        public void SetHighlighting(string name)
        {
        }
    }
}
