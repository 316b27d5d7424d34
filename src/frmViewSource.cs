/*
 * Shows given text in a window whose title the caller sets. The constructor only stores the text,
 * and the Load handler fills the RichTextBox and colors it with SyntaxHighlighter.
 */
using Seqduino.Utility;
using System;
using System.Windows.Forms;

namespace Seqduino
{
    public partial class frmViewSource : Form
    {
        public string txt = "";
        public frmViewSource(string text, String title = "Source Code")
        {
            InitializeComponent();

            txt = text;
            this.Text = title;
        }

        private void frmViewSource_Load(object sender, EventArgs e)
        {
            richTextBox1.Text = txt;
            SyntaxHighlighter gh = new SyntaxHighlighter(richTextBox1);
            gh.DoHighlight();
        }
    }
}
