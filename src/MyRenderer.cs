using System.Drawing;
using System.Windows.Forms;

namespace Seqduino
{
    /// <summary>
    /// ツールバーとメニューの描画
    /// The professional renderer with its arrows drawn in the given colour.
    /// </summary>
    class MyRenderer : ToolStripProfessionalRenderer
    {
        Color arrow;

        public MyRenderer(Color _arrow, ProfessionalColorTable table) : base(table)
        {
            arrow = _arrow;
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = arrow;
            base.OnRenderArrow(e);
        }
    }

    /// <summary>
    /// 色テーブル
    /// </summary>
    class CustomProfessionalColors : ProfessionalColorTable
    {
    }
}
