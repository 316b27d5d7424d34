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
        public void The_delete_mark_tells_an_or_a_part_or_nothing()
        {
            var cm = new ComponentManager(2, 3);
            cm.AddComponents(new RowColumn(0, 0), Components.aSwitch, false);
            cm.AddOr(new RowColumn(0, 1), new RowColumn(1, 1));
            var dc = View(new PictureBox() { Width = 510, Height = 240 });

            var near_or = dc.DrawSelectingBoxDelete(cm.Com, new Point(40 + 2 * 150 + 3, 110), cm.Or);
            Assert.Equal(1, near_or.IsOR);
            Assert.Equal(0, near_or.or);
            Assert.Equal(0, dc.DrawSelectingBoxDelete(cm.Com, new Point(100, 60), cm.Or).IsOR);
            Assert.Equal(-1, dc.DrawSelectingBoxDelete(cm.Com, new Point(40 + 2 * 150 + 75, 180), cm.Or).IsOR);
            Assert.Equal(-1, dc.DrawSelectingBoxDelete(cm.Com, new Point(10, 60), cm.Or).IsOR);
            Assert.Equal(-1, new DrawingComponent.DeleteIndexResult().IsOR);
        }

        [Fact]
        public void The_or_mark_stands_on_the_cells_right_edge_and_an_off_grid_point_marks_nothing()
        {
            var cm = new ComponentManager(2, 3);
            var pic = new PictureBox() { Width = 510, Height = 240 };
            var dc = View(pic);

            dc.DrawSelectingBox(cm.Com, new Point(100, 60), cm.Or, true, false);
            Assert.Equal(Color.LightBlue.ToArgb(), ((Bitmap)pic.Image).GetPixel(190, 120).ToArgb());
            dc.DrawSelectingBox(cm.Com, new Point(int.MaxValue, int.MaxValue), cm.Or, true, false);
            Assert.Equal(Color.WhiteSmoke.ToArgb(), ((Bitmap)pic.Image).GetPixel(190, 110).ToArgb());
        }
    }
}
