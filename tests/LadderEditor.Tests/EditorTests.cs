/*
 * Drives frmMain through its key, mouse and menu handlers and checks the grid, the picture and the
 * status bar. The grid starts with 4 rows of 5 columns of 150 by 120 pixel cells after a 40 pixel
 * left margin, so x = 40 + column × 150 and y = row × 120 give a cell's corner. A letter key picks
 * a tool, and the clicks that follow use it until another key is pressed. Most tests start from
 * UI.Main and share the preference file beside the program.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Seqduino;
using Xunit;

namespace LadderEditor.Tests
{
    /// <summary>
    /// The editing jobs, through frmMain's handlers.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// The preference file the editor keeps beside the program.
        /// </summary>
        static string PrefPath = Application.StartupPath + "\\tmp.pre";

        [Fact]
        public void Start_shows_an_empty_grid_in_the_ui_language_and_makes_the_preferences()
        {
            // The file is deleted first so that its existence afterwards shows the start wrote it.
            System.IO.File.Delete(PrefPath);
            var f = UI.Main();
            Assert.Equal(4, UI.Cm(f).Com.Count);
            Assert.Equal(5, UI.Cm(f).Com[0].Count);
            Assert.True(System.IO.File.Exists(PrefPath));
            Assert.Equal("Ready", UI.Get<ToolStripStatusLabel>(f, "lbl_status").Text);

            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // With the UI culture set to ja-JP, a new start shows the Japanese status text, so
                // strings follow the thread's UI culture at start-up. The finally block restores
                // the culture and starts again so later tests see English.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                Assert.Equal("準備完了", UI.Get<ToolStripStatusLabel>(UI.Main(), "lbl_status").Text);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                UI.Main();
            }
        }

        [Fact]
        public void Each_tool_key_places_its_part_and_the_last_row_grows_the_grid()
        {
            var f = UI.Main();
            // Each tool key is followed by one click on row 0, in columns 0 to 3, in order.
            var tools = new[] { (Keys.A, Components.aSwitch), (Keys.B, Components.bSwitch), (Keys.W, Components.wire), (Keys.O, Components.Output) };
            for (int i = 0; i < tools.Length; i++)
            {
                UI.Key(f, tools[i].Item1);
                UI.Click(f, 0, i);
                Assert.Equal(tools[i].Item2, UI.Cm(f).Com[0][i].type);
            }
            // The timer, counter and reset go in the last column on rows 1 to 3. The click on row
            // 3, the last of four rows, adds a fifth row, while the width stays at 40 + 5 × 150 =
            // 790 because there are still five columns.
            UI.Key(f, Keys.T);
            UI.Click(f, 1, 4);
            UI.Key(f, Keys.C);
            UI.Click(f, 2, 4);
            UI.Key(f, Keys.R);
            UI.Click(f, 3, 4);
            Assert.Equal(Components.timer, UI.Cm(f).Com[1][4].type);
            Assert.Equal(Components.counter, UI.Cm(f).Com[2][4].type);
            Assert.Equal(Components.reset, UI.Cm(f).Com[3][4].type);
            Assert.Equal(5, UI.Cm(f).Com.Count);
            Assert.Equal(40 + 5 * 150, UI.Get<PictureBox>(f, "picMain").Width);

            // With P chosen, a click places nothing.
            UI.Key(f, Keys.P);
            UI.Click(f, 1, 0);
            Assert.Equal(Components.None, UI.Cm(f).Com[1][0].type);
        }

        [Fact]
        public void Output_parts_are_refused_where_the_row_already_has_an_output_and_contacts_after_one()
        {
            var f = UI.Main();
            // After an output at (0, 2), three placements are refused: a second output at (0, 4),
            // a timer at (0, 0) and a contact at (0, 3), after the output.
            UI.Key(f, Keys.O);
            UI.Click(f, 0, 2);
            UI.Answer(DialogResult.OK, () => UI.Click(f, 0, 4));
            UI.Key(f, Keys.T);
            UI.Answer(DialogResult.OK, () => UI.Click(f, 0, 0));
            UI.Key(f, Keys.A);
            UI.Answer(DialogResult.OK, () => UI.Click(f, 0, 3));
            Assert.Equal(Components.None, UI.Cm(f).Com[0][4].type);
            Assert.Equal(Components.None, UI.Cm(f).Com[0][0].type);
            Assert.Equal(Components.None, UI.Cm(f).Com[0][3].type);
        }

        [Fact]
        public void Or_tool_joins_a_cell_to_the_one_below_but_not_on_the_last_row_or_column()
        {
            var f = UI.Main();
            // Shift+W picks the or tool. A click on (1, 2) joins it to (2, 2), while clicks on the
            // last row (3, 2) and the last column (1, 4) add nothing.
            UI.Key(f, Keys.W | Keys.Shift);
            UI.Click(f, 1, 2);
            UI.Click(f, 3, 2);
            UI.Click(f, 1, 4);
            var or = Assert.Single(UI.Cm(f).Or);
            Assert.Equal(new RowColumn(1, 2), or.from);
            Assert.Equal(new RowColumn(2, 2), or.to);
        }

        [Fact]
        public void Delete_tool_key_and_menus_remove_what_they_point_at()
        {
            var f = UI.Main();
            var cm = UI.Cm(f);
            cm.AddComponents(new RowColumn(0, 0), Components.aSwitch, false);
            cm.AddComponents(new RowColumn(1, 1), Components.wire, false);
            cm.AddOr(new RowColumn(0, 0), new RowColumn(1, 0));
            cm.AddOr(new RowColumn(1, 3), new RowColumn(2, 3));

            // x 192 is 2 pixels right of column 0's right edge in row 0, where the or from (0, 0)
            // to (1, 0) stands. The press there removes only that or and leaves the contact.
            UI.Key(f, Keys.D);
            UI.Move(f, new MouseEventArgs(MouseButtons.None, 0, 40 + 150 + 2, 100, 0));
            UI.Call(f, "picMain_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 40 + 150 + 2, 100, 0));
            Assert.Single(cm.Or);
            // A click in the middle of (0, 0) with the same tool then removes the contact.
            UI.Click(f, 0, 0);
            Assert.Equal(Components.None, cm.Com[0][0].type);

            // With the pointer tool, the Delete key clears the cell under the last mouse move.
            UI.Key(f, Keys.P);
            UI.Move(f, UI.At(1, 1));
            UI.Key(f, Keys.Delete);
            Assert.Equal(Components.None, UI.Cm(f).Com[1][1].type);

            // From (2, 3) the down-or menu finds no or below and removes nothing, while the up-or
            // menu removes the or from (1, 3). Deleting never shrinks the grid.
            UI.Move(f, UI.At(2, 3));
            UI.Call(f, "menu_delete_down_or_Click", null, EventArgs.Empty);
            Assert.Single(UI.Cm(f).Or);
            UI.Call(f, "menu_delete_up_or_Click", null, EventArgs.Empty);
            Assert.Empty(UI.Cm(f).Or);
            Assert.Equal(4, UI.Cm(f).Com.Count);
            Assert.Equal(5, UI.Cm(f).Com[1].Count);
        }

        [Fact]
        public void Rows_and_columns_go_in_and_out_with_their_ors()
        {
            var f = UI.Main();
            UI.Cm(f).AddOr(new RowColumn(1, 1), new RowColumn(2, 1));

            UI.Move(f, UI.At(1, 1));
            // With the cursor on row 1, the new row shifts the or from (1, 1) down to (2, 1). The
            // column added to the right of column 1 leaves the or's column unchanged.
            UI.Call(f, "menu_add_row_Click", null, EventArgs.Empty);
            UI.Call(f, "menu_add_column_right_Click", null, EventArgs.Empty);
            var or = Assert.Single(UI.Cm(f).Or);
            Assert.Equal(new RowColumn(2, 1), or.from);
            Assert.Equal(5, UI.Cm(f).Com.Count);
            Assert.Equal(6, UI.Cm(f).Com[0].Count);

            UI.Move(f, UI.At(0, 0));
            // Deleting row 0 and then column 0 moves the or from (2, 1)-(3, 1) to (1, 1)-(2, 1)
            // and then to (1, 0)-(2, 0).
            UI.Call(f, "menu_delete_row_Click", null, EventArgs.Empty);
            UI.Call(f, "menu_delete_column_Click", null, EventArgs.Empty);
            or = Assert.Single(UI.Cm(f).Or);
            Assert.Equal(new RowColumn(1, 0), or.from);
            Assert.Equal(new RowColumn(2, 0), or.to);
            Assert.Equal(5, UI.Cm(f).Com[3].Count);

            UI.Move(f, UI.At(1, 0));
            // Deleting row 1, the or's upper end, removes the or.
            UI.Call(f, "menu_delete_row_Click", null, EventArgs.Empty);
            Assert.Empty(UI.Cm(f).Or);

            UI.Cm(f).AddOr(new RowColumn(0, 0), new RowColumn(1, 0));
            // Deleting the column an or stands in removes that or too.
            UI.Call(f, "menu_delete_column_Click", null, EventArgs.Empty);
            Assert.Empty(UI.Cm(f).Or);
        }

        [Fact]
        public void The_last_row_and_column_are_kept()
        {
            var f = UI.Main();
            // On a 1 by 1 grid both deletions are refused.
            UI.Set(f, "cm", new ComponentManager(1, 1));
            UI.Move(f, UI.At(0, 0));
            UI.Answer(DialogResult.OK, () => UI.Call(f, "menu_delete_row_Click", null, EventArgs.Empty));
            UI.Answer(DialogResult.OK, () => UI.Call(f, "menu_delete_column_Click", null, EventArgs.Empty));
            Assert.Single(UI.Cm(f).Com);
            Assert.Single(UI.Cm(f).Com[0]);
        }

        [Fact]
        public void Comment_sync_copies_each_outputs_comment_to_its_contacts()
        {
            var f = UI.Main();
            var cm = UI.Cm(f);
            Diagrams.Part(cm, 0, 4, Components.Output, "Y1").comment = "lamp";
            Diagrams.Part(cm, 1, 0, Components.aSwitch, "Y1");
            Diagrams.Part(cm, 2, 0, Components.bSwitch, "X1");
            // The menu asks first and is answered Yes. Only the contact named Y1, the same name as
            // the output, receives the comment lamp. X1 has no output with its name and keeps an
            // empty comment.
            UI.Answer(DialogResult.Yes, () => UI.Call(f, "menu_sync_comment_Click", null, EventArgs.Empty));
            Assert.Equal("lamp", cm.Com[1][0].comment);
            Assert.Equal("", cm.Com[2][0].comment);
        }

        [Fact]
        public void Undo_and_redo_step_through_the_edits()
        {
            var f = UI.Main();
            // Step trace: A at (0, 0), an or from it, then undo removes the or. B at (0, 1) is
            // taken back while A stays, and the next undo removes A. Ctrl+Y brings back A and the
            // redo button brings back B.
            UI.Key(f, Keys.A);
            UI.Click(f, 0, 0);
            UI.Key(f, Keys.W | Keys.Shift);
            UI.Click(f, 0, 0);
            UI.Key(f, Keys.Z | Keys.Control);
            Assert.Empty(UI.Cm(f).Or);
            UI.Key(f, Keys.B);
            UI.Click(f, 0, 1);
            UI.Key(f, Keys.Z | Keys.Control);
            Assert.Equal(Components.aSwitch, UI.Cm(f).Com[0][0].type);
            Assert.Equal(Components.None, UI.Cm(f).Com[0][1].type);
            UI.Key(f, Keys.Z | Keys.Control);
            Assert.Equal(Components.None, UI.Cm(f).Com[0][0].type);
            UI.Key(f, Keys.Y | Keys.Control);
            UI.Call(f, "btn_redo_Click", null, EventArgs.Empty);
            Assert.Equal(Components.bSwitch, UI.Cm(f).Com[0][1].type);

            // A click on the last row with the b tool places a part and adds a row. These are
            // undone one per step: first the part, then the added row, then B at (0, 1).
            UI.Click(f, 3, 0);
            UI.Key(f, Keys.Z | Keys.Control);
            Assert.Equal(Components.None, UI.Cm(f).Com[3][0].type);
            UI.Key(f, Keys.Z | Keys.Control);
            Assert.Equal(4, UI.Cm(f).Com.Count);
            UI.Key(f, Keys.Z | Keys.Control);
            Assert.Equal(Components.None, UI.Cm(f).Com[0][1].type);
        }

        [Fact]
        public void Save_writes_the_diagram_that_open_reads_back_but_not_to_a_png_name()
        {
            var f = UI.Main();
            // A timer with count 25 and an or ending at it must both survive a save followed by
            // File.Read.
            Diagrams.Part(UI.Cm(f), 1, 2, Components.timer, "T1", "None", "25");
            UI.Cm(f).AddOr(new RowColumn(0, 2), new RowColumn(1, 2));
            string path = System.IO.Path.GetTempFileName();
            UI.Set(f, "CURRENT_FILE_PATH", path);
            UI.Call(f, "btn_save_Click", null, EventArgs.Empty);

            var read = Seqduino.Utility.File.Read(path);
            Assert.Equal("25", read.Com[1][2].Time);
            Assert.Equal(new RowColumn(1, 2), Assert.Single(read.Or).to);

            System.IO.File.Delete(path);
            // A path ending in .png is not written at all.
            UI.Set(f, "CURRENT_FILE_PATH", path + ".png");
            UI.Call(f, "btn_save_Click", null, EventArgs.Empty);
            Assert.False(System.IO.File.Exists(path + ".png"));
        }

        [Fact]
        public void Print_splits_a_tall_diagram_into_pages()
        {
            var f = UI.Main();
            UI.Set(f, "cm", new ComponentManager(10, 5));
            UI.Call(f, "UpdatePictureSize");
            using (var page = new Bitmap(850, 1100))
            using (var g = Graphics.FromImage(page))
            {
                // The same event arguments are passed on every call. They say nothing about which
                // page is next, so the handler keeps its own place between calls. The 10-row
                // diagram needs three pages inside the 650 by 700 margin box.
                var e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 700), new Rectangle(0, 0, 850, 1100), null);
                UI.Call(f, "myPrintDocument1_PrintPage", null, e);
                Assert.True(e.HasMorePages);
                UI.Call(f, "myPrintDocument1_PrintPage", null, e);
                Assert.True(e.HasMorePages);
                UI.Call(f, "myPrintDocument1_PrintPage", null, e);
                Assert.False(e.HasMorePages);
            }
        }

        [Fact]
        public void Copy_as_image_puts_the_picture_on_the_clipboard()
        {
            var f = UI.Main();
            // Even the empty starting grid puts an image on the clipboard.
            UI.Call(f, "menu_copy_as_image_Click", null, EventArgs.Empty);
            Assert.True(Clipboard.ContainsImage());
        }

        [Fact]
        public void Theme_switches_between_the_light_and_dark_colours()
        {
            var f = UI.Main();
            var pic = UI.Get<PictureBox>(f, "picMain");
            // Pixel (45, 5) lies just inside the grid, past the 40 pixel margin. It reads
            // LightSlateGray after one toggle and WhiteSmoke after the second, so each call flips
            // the theme and redraws.
            UI.Call(f, "btn_Theme_Click", null, EventArgs.Empty);
            Assert.Equal(Color.LightSlateGray.ToArgb(), ((Bitmap)pic.Image).GetPixel(45, 5).ToArgb());
            UI.Call(f, "btn_Theme_Click", null, EventArgs.Empty);
            Assert.Equal(Color.WhiteSmoke.ToArgb(), ((Bitmap)pic.Image).GetPixel(45, 5).ToArgb());
        }

        [Fact]
        public void Summary_button_toggles_the_summary()
        {
            var f = UI.Main();
            var sf = UI.Get<Seqduino.Utility.SettingFiles>(f, "sf");
            // The starting value is read first because it is not fixed here.
            bool shown = sf.QSummaryShow;
            UI.Call(f, "btn_summary_Click", null, EventArgs.Empty);
            Assert.Equal(!shown, sf.QSummaryShow);
            // The button turns gray when the summary has just been turned off and blue (0, 120,
            // 215) when it has just been turned on.
            Assert.Equal(shown ? Color.Gray : Color.FromArgb(255, 0, 120, 215), UI.Get<ToolStripDropDownButton>(f, "btn_summary").BackColor);
        }

        [Fact]
        public void Mouse_over_the_grid_shows_its_row_and_column()
        {
            var f = UI.Main();
            // The status text counts from 1, so cell (1, 2) reads Row 2, Column 3.
            UI.Move(f, UI.At(1, 2));
            Assert.Equal("Cursor: Row 2, Column 3", UI.Get<ToolStripStatusLabel>(f, "lbl_rc").Text);
            // A point 5 pixels beyond the last column and below the last row reads Row 4, Column
            // 5, the last cell, so points past the grid are clamped to it.
            UI.Move(f, new MouseEventArgs(MouseButtons.None, 0, 40 + 5 * 150 + 5, 4 * 120 + 5, 0));
            Assert.Equal("Cursor: Row 4, Column 5", UI.Get<ToolStripStatusLabel>(f, "lbl_rc").Text);
        }
    }
}
