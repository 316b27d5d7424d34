/*
 * Colors the text of a RichTextBox in place. It paints everything white on a dark background, then
 * runs one regular expression per token group and recolors each match by selecting it. The passes
 * run in a fixed order, so a later pass would win where matches overlap.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace Seqduino.Utility
{
    class SyntaxHighlighter
    {
        RichTextBox txt;

        public SyntaxHighlighter(RichTextBox _txt)
        {
            txt = _txt;
        }

        public void DoHighlight()
        {
            txt.BackColor = Color.FromArgb(37, 37, 38);
            // Resetting the whole text to white clears colors left by an earlier call, so the
            // method can be rerun after the text changes.
            txt.Select(0, txt.Text.Length);
            txt.SelectionColor = Color.White;

            Regex rxType = new Regex(@"\b(int|bool|char|float|double|static|if|else|void)\b");

            foreach (Match ms in rxType.Matches(txt.Text))
            {
                txt.Select(ms.Index, ms.Length);
                txt.SelectionColor = Color.LightSkyBlue;
            }

            // Word boundaries keep names whole. Inside INPUT_PULLUP the INPUT alternative fails
            // because the underscore is a word character, so INPUT_PULLUP matches instead. For the
            // same reason, the int in timer_int is not colored by the type pass.
            Regex rxFunc = new Regex(@"\b(pinMode|digitalRead|digitalWrite|setup|loop|INPUT|INPUT_PULLUP|OUTPUT|timer_int)\b");

            foreach (Match ms in rxFunc.Matches(txt.Text))
            {
                txt.Select(ms.Index, ms.Length);
                txt.SelectionColor = Color.GreenYellow;
            }

            Regex rxKakko = new Regex(@"\(|\)");

            foreach (Match ms in rxKakko.Matches(txt.Text))
            {
                txt.Select(ms.Index, ms.Length);
                txt.SelectionColor = Color.RosyBrown;
            }

            Regex rxKuten = new Regex(@"\;");

            foreach (Match ms in rxKuten.Matches(txt.Text))
            {
                txt.Select(ms.Index, ms.Length);
                txt.SelectionColor = Color.Gray;
            }



            Regex rxSymbol = new Regex(@"\|\||\&\&|\!");

            foreach (Match ms in rxSymbol.Matches(txt.Text))
            {
                txt.Select(ms.Index, ms.Length);
                txt.SelectionColor = Color.Aqua;
            }

            Regex rxPre = new Regex("#define");

            foreach (Match ms in rxPre.Matches(txt.Text))
            {
                txt.Select(ms.Index, ms.Length);
                txt.SelectionColor = Color.Gray;
            }



            // Collapses the selection to the start so no text stays highlighted and the caret sits
            // at the top.
            txt.Select(0, 0);
        }
        
    }
}
