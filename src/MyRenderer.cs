using System.Drawing;
using System.Windows.Forms;

namespace Seqduino
{
    /// <summary>
    /// ツールバーとメニューの描画
    /// The professional renderer with every item's text in the given colour.
    /// </summary>
    class MyRenderer : ToolStripProfessionalRenderer
    {
        Color text;

        public MyRenderer(Color _text, ProfessionalColorTable table) : base(table)
        {
            text = _text;
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = text;
            base.OnRenderItemText(e);
        }
    }

    /// <summary>
    /// 色テーブル
    /// </summary>
    class CustomProfessionalColors : ProfessionalColorTable
    {
    }
}
