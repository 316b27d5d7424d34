/*
 * Checks two hit tests of DrawingComponent on 150 by 120 cells set 40 pixels from the left edge.
 * The delete mark returns IsOR -1 away from any or, and a point far off the grid leaves the or
 * mark's spot WhiteSmoke.
 */
using System.Drawing;
using System.Windows.Forms;
using Seqduino;
using Xunit;

namespace LadderEditor.Tests
{
    public class DrawingTests
    {
        static DrawingComponent View(PictureBox pic)
        {
            return new DrawingComponent(pic, new Seqduino.Size(150, 120));
        }

        [Fact]
        public void The_delete_mark_points_at_nothing_on_an_empty_cell_or_off_the_grid()
        {
            var cm = new ComponentManager(2, 3);
            cm.AddOr(new RowColumn(0, 1), new RowColumn(1, 1));
            var dc = View(new PictureBox() { Width = 490, Height = 240 });

            // x 415 (40 + 2 × 150 + 75) is the middle of cell (1, 2), which has no or, and x 10
            // lies in the margin left of column 0.
            Assert.Equal(-1, dc.DrawSelectingBoxDelete(cm.Com, new Point(40 + 2 * 150 + 75, 180), cm.Or).IsOR);
            Assert.Equal(-1, dc.DrawSelectingBoxDelete(cm.Com, new Point(10, 60), cm.Or).IsOR);
        }

        [Fact]
        public void The_or_mark_stands_on_the_cells_right_edge_and_an_off_grid_point_marks_nothing()
        {
            var cm = new ComponentManager(2, 3);
            var pic = new PictureBox() { Width = 510, Height = 240 };
            var dc = View(pic);

            dc.DrawSelectingBox(cm.Com, new Point(100, 60), cm.Or, true, false);
            // A point in cell (0, 0) paints light blue at x 190, which is column 0's right edge.
            Assert.Equal(Color.LightBlue.ToArgb(), ((Bitmap)pic.Image).GetPixel(190, 120).ToArgb());
            dc.DrawSelectingBox(cm.Com, new Point(int.MaxValue, int.MaxValue), cm.Or, true, false);
            Assert.Equal(Color.WhiteSmoke.ToArgb(), ((Bitmap)pic.Image).GetPixel(190, 110).ToArgb());
        }
    }
}
