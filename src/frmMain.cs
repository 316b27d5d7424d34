/*
 * Main window of a ladder-diagram editor that turns the drawn grid into an Arduino sketch. The
 * diagram lives in cm, as rows of component cells (Com) plus OR wires (Or), and dc draws it into
 * picMain. A toolbar button picks the tool in mp_slected, and a click on the picture is turned
 * into a grid cell by RowColumn.getIndex before cm is edited. Edits that can change the grid size
 * call UpdatePictureSize before dc.Update, because UpdatePictureSize builds a new dc. Uploading
 * runs a chain of checks, drops unused rows, generates code, writes a sketch and runs arduino.exe.
 * Debug mode then polls the serial port on backgroundWorker1 and repaints from the values it
 * reads.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.IO.Ports;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing;
using Seqduino.Utility;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Seqduino.Core;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Seqduino.Properties;

namespace Seqduino
{
    public partial class frmMain : Form
    {
        //言語リソース
        public static ResourceManager rm;

        public string language = "ja-jp";
        /// <summary>
        /// Passed as the third argument of cm.AddComponents for every placed part except reset,
        /// which always gets false. Nothing in this class changes it.
        /// </summary>
        bool EMPTY_NAME = true;
        /// <summary>
        /// An empty string means no project file is bound, and btn_save_Click then writes nothing.
        /// Open and Save As set it; the New button clears it.
        /// </summary>
        string CURRENT_FILE_PATH = "";

        bool Qmodfied = false;

        /// <summary>
        /// Settings object. Load and the preference dialog replace it with what is read from
        /// tmp.pre in the startup folder, and FormClosing writes it back there.
        /// </summary>
        SettingFiles sf = new SettingFiles();

        /// <summary>
        /// The active tool. It decides what a left click does in picMain_MouseDown and which hover
        /// box picMain_MouseMove draws. Only the tool button handlers set it, and each one also
        /// checks its button through Btn_OnOFF.
        /// </summary>
        Components mp_slected = Components.Pointer;

        /// <summary>
        /// Holds the two end cells of an OR wire between collecting them and the call to cm.AddOr.
        /// It is cleared right after each add.
        /// </summary>
        List<RowColumn> or_tmp = new List<RowColumn>();

        /// <summary>
        /// Pixel size of one grid cell. UpdatePictureSize derives the picture size from it: a 4-row
        /// by 5-column grid is 4 × 120 = 480 pixels high and 5 × 150 = 750 pixels wide plus the
        /// header and tail widths.
        /// </summary>
        Size unit_size = new Size(150, 120);

        /// <summary>
        /// Renderer tied to picMain. UpdatePictureSize replaces it, so any state set on it, such as
        /// its colour manager, lasts only until the next resize.
        /// </summary>
        DrawingComponent dc;
        ComponentManager cm;
        /// <summary>
        /// Last mouse position in picture coordinates, stored on MouseDown and on MouseMove. The
        /// context-menu handlers, the Delete key and the property dialog all find their target cell
        /// from it, so they act on the cell the pointer was last over.
        /// </summary>
        Point mp;
        /// <summary>
        /// Result of the last hover in delete mode. On a left click, IsOR 0 deletes the component
        /// under the pointer and IsOR 1 deletes the OR wire at index or.
        /// </summary>
        DrawingComponent.DeleteIndexResult delete_index = new DrawingComponent.DeleteIndexResult();

        /// <summary>
        /// When true, the next OR-wire click empties or_tmp first. The part tool buttons set it to
        /// true; the OR and delete buttons set it to false.
        /// </summary>
        bool cancel = false;

        /// <summary>
        /// Net list built by the most recent QShort_FloatComponent call. ReportSerialPortData hands
        /// it to Update_Debug, and UploadDrawing runs that check before debugging starts.
        /// </summary>
        NetListGenerator ng;

        /// <summary>
        /// Runs before frmMain_Load. It builds one renderer and shares it through ToolStripManager,
        /// the toolbar and the context menu, then calls New for a first 4 × 5 grid. Load calls New
        /// again after reading the settings.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            MyRenderer r = new MyRenderer(Color.White, new CustomProfessionalColors());
            r.RoundedEdges = false;
            ToolStripManager.Renderer = r;
            ToolStripManager.VisualStylesEnabled = true;

            toolStrip1.Renderer = r;
            contextMenuStrip1.Renderer = r;

            New();

            sf.QSummaryShow = true;
        }

        /// <summary>
        /// Turns keys into clicks on the matching toolbar buttons. The letter keys are compared
        /// with no modifier, so W picks the wire tool and Shift+W picks the OR tool. Every key
        /// still goes on to the base handler afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                // No separate selection is kept, so Delete removes the component in the cell under
                // the last mouse position mp.
                menu_delete_component_Click(new object(), new EventArgs());
            }else if (keyData == (Keys.Z | Keys.Control))
            {
                btn_undo.PerformClick();
            }
            else if (keyData == (Keys.Y | Keys.Control))
            {
                btn_redo.PerformClick();
            }
            else if (keyData == (Keys.W))
            {
                btn_wire.PerformClick();
            }else if (keyData == (Keys.P))
            {
                btn_pointer.PerformClick();
            }
            else if (keyData == (Keys.W | Keys.Shift))
            {
                btn_or.PerformClick();
            }
            else if (keyData == Keys.F5)
            {
                btn_run.PerformClick();
            }
            else if (keyData == Keys.D)
            {
                btn_delete.PerformClick();
            }
            else if (keyData == Keys.A)
            {
                btn_a.PerformClick();
            }
            else if (keyData == Keys.B)
            {
                btn_b.PerformClick();
            }
            else if (keyData == Keys.C)
            {
                btn_counter.PerformClick();
            }
            else if (keyData == Keys.O)
            {
                btn_out.PerformClick();
            }
            else if (keyData == Keys.T)
            {
                btn_timer.PerformClick();
            }
            else if (keyData == Keys.R)
            {
                btn_reset.PerformClick();
            }
            else if (keyData == Keys.Escape)
            {
                btn_pointer.PerformClick();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Finds the cell under mp. A reset cell opens frmReset, an empty cell only shows a
        /// message, and every other type opens frmComponent with the two name-capital settings.
        /// Both dialogs get cm.Com by ref. The grid size does not change here, so a redraw without
        /// a resize follows.
        /// </summary>
        private void menu_property_Click(object sender, EventArgs e)
        {
            //プロパティ
            RowColumn rc = RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize);
            if (cm.Com[rc.row][rc.column].type == Components.reset)
            {
                frmReset frm = new frmReset(ref cm.Com, rc);
                frm.ShowDialog();
            }
            else if (cm.Com[rc.row][rc.column].type == Components.None)
            {
                MessageBox.Show(rm.GetString("none_component_exisits"));
            }
            else
            {
                frmComponent frm = new frmComponent(ref cm.Com, rc,sf.IsCAPTIALNAME, sf.IsCAPTIALYMXNAME);
                frm.ShowDialog();
            }

            dc.Update(cm.Com, cm.Or);
        }

        /// <summary>
        /// Deletes the OR wire the menu text describes for the cell under mp. A resize and redraw
        /// follow, as for every structural edit in this menu.
        /// </summary>
        private void menu_delete_up_or_Click(object sender, EventArgs e)
        {
            cm.DeleteUpOr(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize));
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        /// <summary>
        /// Same as the menu item above, but for the OR wire below the cell under mp.
        /// </summary>
        private void menu_delete_down_or_Click(object sender, EventArgs e)
        {
            cm.DeleteDownOr(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize));
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        private void menu_delete_component_Click(object sender, EventArgs e)
        {
            cm.DeleteComponents(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize));
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        /// <summary>
        /// Passes the row of the cell under mp as the insert index. menu_add_row_below_Click passes
        /// that row plus 1 instead.
        /// </summary>
        private void menu_add_row_Click(object sender, EventArgs e)
        {
            cm.AddRow(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize).row);
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        /// <summary>
        /// At least one row must remain, so with Com.Count at 1 or less only a message is shown.
        /// </summary>
        private void menu_delete_row_Click(object sender, EventArgs e)
        {
            if (cm.Com.Count <= 1)
            {
                MessageBox.Show("これ以上行を削除することはできません。");
            }
            else
            {
                cm.DeleteRow(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize).row);
                UpdatePictureSize();
                dc.Update(cm.Com, cm.Or);
            }
        }

        private void menu_add_column_Click(object sender, EventArgs e)
        {
            cm.AddColumn(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize).column);
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        private void menu_delete_column_Click(object sender, EventArgs e)
        {
            // Reads the column count from row 0 only, so it relies on every row having the same
            // width. At least one column must remain.
            if (cm.Com[0].Count <= 1)
            {
                MessageBox.Show("これ以上列を削除することはできません。");
            }
            else
            {
                cm.DeleteColumn(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize).column);
                UpdatePictureSize();
                dc.Update(cm.Com, cm.Or);
            }
        }

        private void menu_add_row_below_Click(object sender, EventArgs e)
        {
            // Inserts at row + 1; on row 2, for example, AddRow gets 3.
            cm.AddRow(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize).row+1);
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        private void menu_add_column_right_Click(object sender, EventArgs e)
        {
            // Inserts at column + 1, the column to the right of the one under mp.
            cm.AddColumn(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize).column+1);
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        /// <summary>
        /// Does nothing while the debug worker runs, so the grid cannot change under the live view.
        /// A middle click acts as a double click, and a right click opens the context menu except
        /// in delete mode. A left click edits the grid according to mp_slected.
        /// </summary>
        private void picMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (backgroundWorker1.IsBusy == true)
            {
                return;
            }

            // Stored before any branch, so the context menu items opened below act on this exact
            // spot.
            mp = e.Location;

            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                picMain_DoubleClick(sender, e);
                return;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (mp_slected != Components.Delete)
                {
                    contextMenuStrip1.Show(picMain, mp);
                }

            }

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                RowColumn rc = RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize);

                // The pointer tool places nothing; the click only updates mp.
                if (mp_slected == Components.Pointer)
                {

                }
                else if (mp_slected == Components.Delete)
                {
                    // delete_index comes from the last MouseMove in delete mode. Any IsOR value
                    // other than 0 or 1 deletes nothing, but the grid is still redrawn.
                    if (delete_index.IsOR == 0)
                    {
                        cm.DeleteComponents(RowColumn.getIndex(mp, dc.HeaderWidth, dc.UnitSize));
                    }
                    else if (delete_index.IsOR == 1)
                    {
                        cm.DeleteOr(delete_index.or);
                    }

                    UpdatePictureSize();
                    dc.Update(cm.Com, cm.Or);
                }
                else if (mp_slected == Components.ORWire)
                {
                    // An OR wire joins a cell to the cell directly below it, so clicks in the last
                    // row or the last column of that row are ignored. In a 4-row grid, a click on
                    // row index 3 returns here.
                    if (rc.row + 1 == cm.Com.Count)
                    {
                        return;
                    }
                    if (rc.column + 1 == cm.Com[rc.row].Count)
                    {
                        return;
                    }

                    if (cancel == true)
                    {
                        or_tmp.Clear();
                        cancel = false;
                    }
                    or_tmp.Add(rc);
                    or_tmp.Add(new RowColumn(rc.row + 1, rc.column));

                    // The wire is added as soon as both ends are known, so one click makes one
                    // vertical OR link. No resize is needed because the grid keeps its size.
                    cm.AddOr(or_tmp[0], or_tmp[1]); or_tmp.Clear();
                }
                else
                {

                    // Output-type parts (Output, counter, timer, Relay, reset) are refused if
                    // another such part already sits anywhere else in the row, on either side, or
                    // if any switch sits to the right of the clicked cell. The clicked cell itself
                    // is skipped, so an existing part can be replaced. Example: with an aSwitch in
                    // column 3, an Output dropped in column 2 is refused.
                    if (mp_slected == Components.Output || mp_slected == Components.counter || mp_slected == Components.timer || mp_slected == Components.Relay || mp_slected == Components.reset)
                    {
                        if (QOutputsExistLine(rc.row, rc.column, true, true) || QOutputsExistLine(rc.row, rc.column, false, true))
                        {
                            MessageBox.Show(rm.GetString("error_switch_exists_after_output"));
                            return;
                        }
                        if (QSwitchesExistLine(rc.row, rc.column, true, true))
                        {
                            MessageBox.Show(rm.GetString("error_switch_exists_after_output"));
                            return;
                        }

                    }
                    
                    // A switch is refused if an output-type part sits left of the clicked cell,
                    // because the scan runs from that column down to 0 and skips the cell itself.
                    if (mp_slected == Components.aSwitch || mp_slected == Components.bSwitch)
                    {
                        if (QOutputsExistLine(rc.row, rc.column, false, true))
                        {
                            MessageBox.Show(rm.GetString("error_switch_exists_after_output"));
                            return;
                        }
                    }

                    // Runs before placement, so placing a part in the last row appends a fresh
                    // empty row below it.
                    AddRowLast(rc);

                    if (mp_slected == Components.reset)
                    {
                        cm.AddComponents(rc, mp_slected, false);
                    }
                    else
                    {
                        cm.AddComponents(rc, mp_slected, EMPTY_NAME);
                    }
                }

                dc.Update(cm.Com, cm.Or);

            }
        }

        /// <summary>
        /// Scans one row for an output-type part, either from startfrom to the row's end (after) or
        /// from startfrom down to 0. It returns true on the first hit. With
        /// ignore_if_row_startfrom_pos set, the startfrom cell is skipped, so a part in the clicked
        /// cell does not count. With the defaults it scans the whole row.
        /// </summary>
        private bool QOutputsExistLine(int row,int startfrom=0,bool after=true,bool ignore_if_row_startfrom_pos=false)
        {
            if (after)
            {
                for (int i = startfrom; i < cm.Com[row].Count; i++)
                {
                    if (cm.Com[row][i].type == Components.Output|| cm.Com[row][i].type == Components.counter|| cm.Com[row][i].type == Components.timer|| cm.Com[row][i].type == Components.Relay|| cm.Com[row][i].type == Components.reset)
                    {
                        if (ignore_if_row_startfrom_pos ==true && startfrom == i)
                        {
                            continue;
                        }
                        return true;
                    }
                }
                return false;
            }
            else
            {
                for (int i = startfrom; i >= 0; i--)
                {
                    if (cm.Com[row][i].type == Components.Output || cm.Com[row][i].type == Components.counter || cm.Com[row][i].type == Components.timer || cm.Com[row][i].type == Components.Relay || cm.Com[row][i].type == Components.reset)
                    {
                        if (ignore_if_row_startfrom_pos == true && startfrom == i)
                        {
                            continue;
                        }
                        return true;
                    }
                }
                return false;
            }           
        }

        /// <summary>
        /// Same scan as QOutputsExistLine, but for aSwitch and bSwitch cells.
        /// </summary>
        private bool QSwitchesExistLine(int row, int startfrom = 0, bool after = true, bool ignore_if_row_startfrom_pos = false)
        {
            if (after)
            {
                for (int i = startfrom; i < cm.Com[row].Count; i++)
                {
                    if (cm.Com[row][i].type == Components.aSwitch || cm.Com[row][i].type == Components.bSwitch)
                    {
                        if (ignore_if_row_startfrom_pos == true && startfrom == i)
                        {
                            continue;
                        }
                        return true;
                    }
                }
                return false;
            }
            else
            {
                for (int i = startfrom; i >= 0; i--)
                {
                    if (cm.Com[row][i].type == Components.aSwitch || cm.Com[row][i].type == Components.bSwitch)
                    {
                        if (ignore_if_row_startfrom_pos == true && startfrom == i)
                        {
                            continue;
                        }
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Keeps a spare row at the bottom. With 4 rows, a part placed on row index 3 triggers
        /// AddRow(4), giving 5 rows before the new part is added.
        /// </summary>
        private void AddRowLast(RowColumn r)
        {
            //最終行にコンポーネントを置いた時の処理
            if (r.row == cm.Com.Count - 1)
            {
                cm.AddRow(r.row + 1);
                UpdatePictureSize();
                dc.Update(cm.Com, cm.Or);
            }
        }

        /// <summary>
        /// Does nothing during debugging. Otherwise it updates the position label, draws the hover
        /// box for the current tool, and records mp.
        /// </summary>
        private void picMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (backgroundWorker1.IsBusy == true)
            {
                return;
            }

            RowColumn rc = RowColumn.getIndex(e.Location, dc.HeaderWidth, dc.UnitSize);
            // The label shows 1-based positions, e.g. index (0,2) reads as row 1, column 3.
            if (cm.Com.Count == rc.row)
            {
                rc.row = cm.Com.Count - 1;
            }
            if (cm.Com[0].Count == rc.column)
            {
                rc.column = cm.Com[0].Count - 1;
            }
            lbl_rc.Text = string.Format("{0}: {2}{1}, {4}{3}", rm.GetString("cursor_posi"), rc.row + 1, rm.GetString("row"), rc.column + 1, rm.GetString("column"));

            // In delete mode, the hover result is kept so the next left click knows whether a
            // component or an OR wire is targeted. Other tools draw the ordinary box, in its
            // OR-wire variant when that tool is active.
            if (mp_slected == Components.Delete)
            {
                delete_index = dc.DrawSelectingBoxDelete(cm.Com, e.Location, cm.Or);
            }
            else
            {
                dc.DrawSelectingBox(cm.Com, e.Location, cm.Or, mp_slected == Components.ORWire, false);
            }

            mp = e.Location;
        }

        /// <summary>
        /// During debugging, only a message is shown. Otherwise the property item is clicked, so a
        /// double click and the context menu share one code path.
        /// </summary>
        private void picMain_DoubleClick(object sender, EventArgs e)
        {
            if (backgroundWorker1.IsBusy == true)
            {
                MessageBox.Show(rm.GetString("PleaseStopDebug"));
                return;
            }
            menu_property.PerformClick();
        }

        /// <summary>
        /// Builds a 4 × 5 empty grid, marks it unmodified, sizes the picture and selects the
        /// pointer tool. cm must be set before UpdatePictureSize, which reads the row and column
        /// counts from it.
        /// </summary>
        private void New()
        {
            cm = new ComponentManager(4, 5);
            cm.modified = false;
            dc= new DrawingComponent(picMain, unit_size);
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
            btn_pointer.PerformClick();
            Text = "ELFI - Arduino PLC";
        }

        private void UpdatePictureSize()
        {
            // Width counts the cells of row 0 plus the header and tail strips. Height is rows ×
            // 120 only, so 6 rows give 720 pixels.
            picMain.Width = unit_size.Width * cm.Com[0].Count + dc.HeaderWidth + dc.TaleWidth;
            picMain.Height = unit_size.Height * cm.Com.Count;
            // A new renderer is built after every resize and starts with default colours, so the
            // dark theme is applied again when btn_Theme is checked.
            dc = new DrawingComponent(picMain, unit_size);

            if (btn_Theme.Checked == true)
            {
                dc.cm.DarkTheme();
            }
        }

        /// <summary>
        /// After a Yes, the path is cleared and Save is disabled, so nothing is written until Save
        /// As or Open binds a file again.
        /// </summary>
        private void btn_new_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(rm.GetString("msg_discard"), rm.GetString("confirmation"),
                 MessageBoxButtons.YesNo,
                 MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                New();
                CURRENT_FILE_PATH = "";
                btn_save.Enabled = false;
            }
        }

        private void btn_open_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when the current grid has unsaved changes.
            if (cm.modified == true)
            {
                DialogResult result = MessageBox.Show(rm.GetString("msg_proceed"), rm.GetString("confirmation"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            // Clearing the name keeps the dialog from offering the previous file.
            ofd.FileName = "";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                cm.ClearAll();
                cm = new ComponentManager(3, 4);

                cm = Utility.File.Read(ofd.FileName);
                    
                // The history is emptied and then starts with an OpenFile entry, so undo cannot
                // reach back to the diagram that was open before.
                cm.ClearHistory();
                cm.AddHistory(OperationList.OpenFile);
                UpdatePictureSize();
                dc.Update(cm.Com, cm.Or);
                CURRENT_FILE_PATH = ofd.FileName;
                btn_save.Enabled = true;
                Text = "ELFI - Arduino PLC \t\t[ " + Path.GetFileNameWithoutExtension(ofd.FileName) + " ]";
            }
        }

        /// <summary>
        /// Writes only when a project path is bound and it does not end in "png", since Save As can
        /// also export an image. A successful write clears the modified flag.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            if (CURRENT_FILE_PATH != "")
            {
                if (CURRENT_FILE_PATH.EndsWith("png") == false)
                {
                    Utility.File.Save(cm, CURRENT_FILE_PATH);
                    cm.modified = false;
                }
            }
        }

        /// <summary>
        /// Each tool button sets mp_slected, leaves its own button as the only checked tool, and
        /// sets cancel. The part and wire tools set cancel to true, so any half-collected OR wire
        /// is discarded.
        /// </summary>
        private void btn_a_Click(object sender, EventArgs e)
        {
            mp_slected = Components.aSwitch;
            Btn_OnOFF(btn_a);
            cancel = true;
        }

        private void btn_b_Click(object sender, EventArgs e)
        {
            mp_slected = Components.bSwitch;
            Btn_OnOFF(btn_b);
            cancel = true;
        }

        private void btn_out_Click(object sender, EventArgs e)
        {
            mp_slected = Components.Output;
            Btn_OnOFF(btn_out);
            cancel = true;
        }

        private void btn_timer_Click(object sender, EventArgs e)
        {
            mp_slected = Components.timer;
            Btn_OnOFF(btn_timer);
            cancel = true;
        }

        private void btn_counter_Click(object sender, EventArgs e)
        {
            mp_slected = Components.counter;
            Btn_OnOFF(btn_counter);
            cancel = true;
        }

        private void btn_reset_Click(object sender, EventArgs e)
        {
            mp_slected = Components.reset;
            Btn_OnOFF(btn_reset);
            cancel = true;
        }

        private void btn_wire_Click(object sender, EventArgs e)
        {
            mp_slected = Components.wire;
            Btn_OnOFF(btn_wire);
            cancel = true;
        }

        /// <summary>
        /// Unlike the part tools, the OR and delete tools leave cancel false.
        /// </summary>
        private void btn_or_Click(object sender, EventArgs e)
        {
            mp_slected = Components.ORWire;
            Btn_OnOFF(btn_or);
            cancel = false;
        }

        private void btn_pointer_Click(object sender, EventArgs e)
        {
            mp_slected = Components.Pointer;
            Btn_OnOFF(btn_pointer);
            cancel = true;
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            mp_slected = Components.Delete;
            Btn_OnOFF(btn_delete);
            cancel = false;
        }

        /// <summary>
        /// Unchecks all ten tool buttons and then checks the one given. This overrides any toggle
        /// from CheckOnClick, so exactly one tool stays checked, even after a second click on the
        /// same button.
        /// </summary>
        void Btn_OnOFF(ToolStripButton on)
        {
            btn_pointer.Checked = false;
            btn_or.Checked = false;
            btn_timer.Checked = false;
            btn_counter.Checked = false;
            btn_a.Checked = false;
            btn_b.Checked = false;
            btn_wire.Checked = false;
            btn_out.Checked = false;
            btn_delete.Checked = false;
            btn_reset.Checked = false;
            on.Checked = true;
        }

        /// <summary>
        /// The progress bar is hidden only when the text equals the ready string. value must lie
        /// between 0 and max, for example Upd(text, 3, 2) shows two thirds. DoEvents lets the label
        /// repaint while the caller keeps the UI thread busy.
        /// </summary>
        void Upd(string text, int max, int value)
        {
            if(text == rm.GetString("ready"))
            {
                pb_status.Visible = false;
            }
            else
            {
                pb_status.Visible = true;
            }
            lbl_status.Text = text;
            pb_status.Maximum = max;
            pb_status.Value = value;
            Application.DoEvents();
        }


        /// <summary>
        /// Collects the cells of aSwitch, bSwitch, Output, timer and Relay parts whose name is
        /// empty. X holds the 0-based row and Y the 0-based column; counter and reset cells are not
        /// checked.
        /// </summary>
        private List<PositionXY> IsEmptyNameComponent(List<List<Component>> c)
        {
            List<PositionXY> pxy = new List<PositionXY>();
            for (int i = 0; i < c.Count; i++)
            {
                for (int j = 0; j < c[i].Count; j++)
                {
                    if (c[i][j].type == Components.aSwitch || c[i][j].type == Components.bSwitch || c[i][j].type == Components.Output || c[i][j].type == Components.timer || c[i][j].type == Components.Relay)
                    {
                        if (c[i][j].name == "")
                        {
                            pxy.Add(new PositionXY() { X = i, Y = j });
                        }
                    }
                }
            }
            return pxy;
        }

        /// <summary>
        /// Signature used with Invoke to pass a chunk of serial text from the worker thread to
        /// ReportSerialPortData on the UI thread.
        /// </summary>
        delegate void dReportSPData(string data);

        /// <summary>
        /// Returns true whenever it stops early or the upload is judged to have failed, and false
        /// only when the IDE output shows an upload. The checks run in a fixed order: port
        /// selected, pin assignment, empty names, floating or short parts, reset times, parts after
        /// an output. Each failing check shows its own window. The three flags are passed only to
        /// ArduinoCodeMaker.GetCode.
        /// </summary>
        private bool UploadDrawing(bool isDebug=false,bool isRun_Err_Mode = false, int ReportPer = 1000)
        {
            bool upload_result = false;

            try
            {
                if (cmb_port.SelectedItem == null)
                {
                    MessageBox.Show(rm.GetString("err_arduino_port"));
                    return true;
                }

                //端子未割り当てエラー
                List<RowColumn> err = new List<RowColumn>();
                // On pin-assignment errors, the dialog opens with the bad cells listed in err.
                if (IsErr(err) == true)
                {
                    Upd(rm.GetString("err_pin_assign_recheck"), 3, 0);
                    frmPinAssign2 frm = new frmPinAssign2(cm.Com, err);
                    frm.ShowDialog();
                    Upd(rm.GetString("ready"), 3, 0);

                    return true;
                }

                //コードを合成をする前に、なんの設定もされていいないスイッチ、出力がないかのチェック
                List<PositionXY> pxy = IsEmptyNameComponent(cm.Com);

                if (pxy.Count > 0)//エラーありの場合
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(rm.GetString("err_noname_row_column") + "\r\n");

                    for (int i = 0; i < pxy.Count; i++)
                    {
                        // Positions are shown 1-based as (row, column), so the cell at index (0,
                        // 2) appears as (1, 3).
                        sb.AppendFormat("({0}, {1}): ", pxy[i].X + 1, pxy[i].Y + 1);
                    }

                    frmViewSource frm = new frmViewSource(sb.ToString(), rm.GetString("err_msg"));
                    frm.Show();
                    return true;//エラーありで終了
                }


                if (QShort_FloatComponent() == true)
                {
                    return true;
                }


                if (QRSTNoCorespondTO() == true)
                {
                    return true;
                }



                if (QComponentsAfterOutput() == true)
                {
                    return true;
                }


                //ソースコードを組み立てる前に、使ってない行を削除する
                Upd(rm.GetString("Proceeding_reduce"), 3, 0);


                //使われていない行を削除する
                List<int> empty_row_index = new List<int>();
                // A row counts as used only if it holds a switch, timer, counter or Output. Rows
                // holding only wires, resets or Relays count as empty.
                for (int i = 0; i < cm.Com.Count; i++)
                {
                    bool exists = false;
                    for (int j = 0; j < cm.Com[i].Count; j++)
                    {
                        if (cm.Com[i][j].type == Components.aSwitch
                            || cm.Com[i][j].type == Components.bSwitch
                            || cm.Com[i][j].type == Components.timer
                            || cm.Com[i][j].type == Components.counter
                            || cm.Com[i][j].type == Components.Output
                            )
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (exists == false)
                    {
                        empty_row_index.Add(i);
                    }
                }

                //削除行のORワイヤーを削除する
                List<int> empty_row_or_index = new List<int>();
                for (int i = 0; i < cm.Or.Count; i++)
                {
                    // The continue keeps a wire with both ends in empty rows from being listed
                    // twice.
                    if (cm.IsIndexInList(cm.Or[i].from.row, empty_row_index) == true)
                    {
                        empty_row_or_index.Add(i);
                        continue;
                    }

                    if (cm.IsIndexInList(cm.Or[i].to.row, empty_row_index) == true)
                    {
                        empty_row_or_index.Add(i);
                        continue;
                    }
                }

                // OR wires are removed before the rows, while their indices still hold, walking
                // the collected indices from last to first so that removing one does not shift
                // the positions still to be removed.
                for (int i = empty_row_or_index.Count - 1; i >= 0; i--)
                {
                    cm.DeleteOr(empty_row_or_index[i]);
                }

                for (int i = empty_row_index.Count - 1; i >= 1; i--)
                {
                    cm.DeleteRow(empty_row_index[i]);
                }

                // Rows may have been removed, so the picture is resized and redrawn before code
                // generation.
                UpdatePictureSize();
                dc.Update(cm.Com, cm.Or);



                Upd(rm.GetString("Proceeding_synthesis"), 3, 1);
                //ソースコードを合成する

                bool isERR = false;
                // GetCode sets isERR when it cannot build the sketch, and txt then holds the error
                // text, which is shown instead of uploading.
                string txt = ArduinoCodeMaker.GetCode(cm, ref isERR, isDebug, ReportPer,isRun_Err_Mode);

                if (isERR == true)
                {
                    frmViewSource frm = new frmViewSource(txt, rm.GetString("err_msg"));
                    frm.Show();
                    Upd(rm.GetString("ready"), 3, 0);
                    return true;
                }
                // Tmpdir is joined to file names by plain concatenation, so it must end with a
                // path separator.
                System.IO.File.WriteAllText(sf.Tmpdir + "tmp.ino", txt);

                //arduinoへの書き込み
                Upd(rm.GetString("Proceeding_compile_upload"), 3, 2);
                // Takes the port name out of the display text, so an entry such as "USB Serial
                // Device (COM3)" gives "COM3".
                string PortName = Regex.Match(cmb_port.SelectedItem.ToString(), @"(COM\d+)").Value;
                PortName = PortName.Replace("(", ""); PortName = PortName.Replace(")", "");

                //一時ディレクトリ作成
                if (Directory.Exists(sf.Tmpdir + "__stmp"))
                {
                    Directory.Delete(sf.Tmpdir + "__stmp", true);
                }
                Directory.CreateDirectory(sf.Tmpdir + "__stmp");
                System.IO.File.WriteAllText(sf.Tmpdir + "__stmp" + "\\__stmp.ino", txt);

                // Runs arduino.exe from the configured folder with a command line built from the
                // board setting, the port and the sketch path. It shows no window, and both output
                // streams are redirected as UTF-8 for the summary.
                Process p = Process.Start(new ProcessStartInfo(sf.ArduinoDir + "arduino.exe", ArduinoCommander.GetExecuteCommand(sf.Boards, PortName, sf.Tmpdir + "__stmp\\__stmp.ino")) { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = System.Text.Encoding.UTF8, StandardErrorEncoding = System.Text.Encoding.UTF8 });

                // ReadToEnd blocks the UI until the IDE exits. Standard error is read alongside
                // standard output, so a full error pipe cannot stall the IDE.
                var stderr = p.StandardError.ReadToEndAsync();
                var frm2 = new frmViewSource(p.StandardOutput.ReadToEnd() + "\n" + stderr.Result, "サマリー");
                p.Dispose();

               // Success is judged only by the text "Uploading..." appearing in the combined
               // output. Without it, the method reports failure.
               if (frm2.txt.IndexOf("Uploading...") == -1)//残念ながらアップロード失敗
                {
                    upload_result = true;
                }

                // The summary window opens only while the summary toggle in the status bar is on.
                if(sf.QSummaryShow == true)
                {
                    frm2.Show();
                }

                Upd(rm.GetString("ready"), 3, 0);
                return upload_result;
            }
            catch
            {
                // Any exception in the chain, for example when arduino.exe cannot be started, ends
                // here. The message names the expected executable path, and the method reports
                // failure.
                MessageBox.Show(rm.GetString("err_upload")+"\r\n*"+sf.ArduinoDir+ "arduino.exe");
                Upd(rm.GetString("ready"), 3, 0);
                return true;
            }

        }

        private void btn_run_Click(object sender, EventArgs e)
        {
            // Normal upload, with the run-error mode taken from the settings; the result is not
            // used.
            UploadDrawing(false, this.sf.IsRUN_ERR_Mode_ON);//false =通常モード
        }

        private string GetComponentNames(List<RowColumn> rc)
        {
            var sb = new StringBuilder();
            foreach (var item in rc)
            {
                sb.Append(cm.Com[item.row][item.column].name + ", ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true when err, which the caller owns, receives any problem cell. It first writes
        /// each component's grid position into Position, so cells grouped by name or port can be
        /// reported later. Switches that share a name with an output read that output, so they and
        /// the output are collected in warn. At the end, every err entry matching a warn cell is
        /// removed.
        /// </summary>
        private bool IsErr(List<RowColumn> err)
        {
            //出力(焦電など共用)系名称のリスト化
            NetListGenerator ng = new NetListGenerator(cm.Com);
            // Maps each output name to its cell, as found by the net list generator.
            Dictionary<string,RowColumn> outputs = ng.GetOutputComponentName();
            

            //名称重複の場合出力を重複リストに入れる 
            List<RowColumn> warn = new List<RowColumn>();

            Dictionary<string,RowColumn> duped_output_name = new Dictionary<string, RowColumn>();// input and output 2


            //名称でリスト化
            MultiMap<string, Component> name = new MultiMap<string, Component>();

            //Nameによるリスト化
            for (int i = 0; i < cm.Com.Count; i++)
            {
                for (int j = 0; j < cm.Com[i].Count; j++)
                {
                    if(cm.Com[i][j].Position == null)
                    {
                        cm.Com[i][j].Position = new PositionXY();
                    }

                    cm.Com[i][j].Position.X = i;
                    cm.Com[i][j].Position.Y = j;
                    name.Add(cm.Com[i][j].name, cm.Com[i][j]);

                    if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch || cm.Com[i][j].type == Components.timer || cm.Com[i][j].type == Components.Output)
                    {
                        //A,B接点
                        if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch)
                        {
                            // A switch named like an output reads that output's state. Both cells
                            // go into warn, and the name is recorded once in duped_output_name.
                            if (outputs.ContainsKey(cm.Com[i][j].name) == true)
                            {
                                warn.Add(new RowColumn(i, j));
                                warn.Add(outputs[cm.Com[i][j].name]);

                                if (duped_output_name.ContainsKey(cm.Com[i][j].name)==false)
                                {
                                    duped_output_name.Add(cm.Com[i][j].name, new RowColumn(i, j));
                                }
                            }
                        }

                        //Portがない
                        if (cm.Com[i][j].Actual_Arduino_Port == null || cm.Com[i][j].Actual_Arduino_Port == "" || cm.Com[i][j].Actual_Arduino_Port == "None")
                        {
                            if ((cm.Com[i][j].type != Components.aSwitch && cm.Com[i][j].type != Components.bSwitch && cm.Com[i][j].type != Components.timer) || outputs.ContainsKey(cm.Com[i][j].name) == false)
                            {
                                err.Add(new RowColumn(i, j));
                            }

                            continue;
                        }

                        //スイッチ時タイマーと同じ入力であるかのチェック
                        if ((cm.Com[i][j].type != Components.aSwitch && cm.Com[i][j].type != Components.bSwitch && cm.Com[i][j].type != Components.timer) || outputs.ContainsKey(cm.Com[i][j].name) == false)
                        {
                            if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch)
                            {
                                if (QInput_Output_Has_Same_ArduinoPorts(cm.Com[i][j], outputs))
                                {
                                    err.Add(new RowColumn(i, j));
                                }
                            }

                        }
                    }
                }
            }

            //同じ名称で複数のArduinoポートがあったらエラー
            foreach(var item in name)
            {
                List<Component> tmp = item.Value;
                for (int i = 0; i < tmp.Count - 1; i++)
                {
                    if(tmp[i].Actual_Arduino_Port != tmp[i + 1].Actual_Arduino_Port)
                    {
                        if(tmp[i].type == Components.aSwitch||tmp[i].type == Components.bSwitch)
                        {
                            if (tmp[i + 1].type == Components.aSwitch || tmp[i + 1].type == Components.bSwitch)
                            {
                                err.Add(new RowColumn(tmp[i].Position.X, tmp[i].Position.Y));
                            }
                        }
                    }
                }
            }

            //Portによるリスト化
            MultiMap<string,Component> port = new MultiMap<string, Component>();
            // Only switches, outputs and timers are grouped by port; counters, resets and Relays
            // are left out.
            for (int i = 0; i < cm.Com.Count; i++)
            {
                for (int j = 0; j < cm.Com[i].Count; j++)
                {
                    if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch || cm.Com[i][j].type == Components.Output || cm.Com[i][j].type == Components.timer)
                    {
                        port.Add(cm.Com[i][j].Actual_Arduino_Port, cm.Com[i][j]);
                    }
                }
            }


            //エラーをチェック(回路ブロック間に同じピン同士のコンポーネントがあったらエラー)
            foreach (var item in port)
            {
                List<Component> tmp = item.Value;
                for (int i = 0; i < tmp.Count - 1; i++)
                {
                    if (tmp[i].name != tmp[i + 1].name)
                    {
                        if (!duped_output_name.ContainsKey(tmp[i].name) && !duped_output_name.ContainsKey(tmp[i + 1].name))
                        {
                            err.Add(new RowColumn(tmp[i + 1].Position.X, tmp[i + 1].Position.Y));
                        }
                    }
                }
            }




            //重複は解除する
            for (int i = 0; i < warn.Count; i++)
            {
                // Removes every err entry that List.IndexOf matches to this warn cell, repeating
                // until none is left.
                int index = err.IndexOf(warn[i]);//一つずつ減るので
                while (index != -1)
                {
                    err.RemoveAt(index);
                    index = err.IndexOf(warn[i]);
                }
            }

            if (err.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// True as soon as the part's port equals the port of any output cell in dic. An empty
        /// dictionary gives false.
        /// </summary>
        public bool QInput_Output_Has_Same_ArduinoPorts(Component c, Dictionary<string,RowColumn> dic)
        {
            foreach (var item in dic)
            {
                RowColumn rc = item.Value;

                if (c.Actual_Arduino_Port == cm.Com[rc.row][rc.column].Actual_Arduino_Port)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps the new generator in the ng field for later debug drawing. Floating parts are
        /// checked first, and shorts only when there are none. An empty string from either query
        /// means no problem.
        /// </summary>
        public bool QShort_FloatComponent()
        {
            ng = new NetListGenerator(cm.Com);
            string str = ng.GetFloatComponents(cm.Or);

            if (str != "")//フローティングコンポーネントあり
            {
                frmViewSource frm = new frmViewSource(rm.GetString("err_floating_row_column") + "\r\n" + str, rm.GetString("err_msg"));
                frm.Show();
                return true;
            }
            else
            {
                str = ng.GetShortComponents(cm.Or);//ショートコンポーネントあり
                if (str != "")
                {
                    frmViewSource frm = new frmViewSource(rm.GetString("err_short_component_row_column") + "\r\n" + str, rm.GetString("err_msg"));
                    frm.Show();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans each row left to right. Once an output-type part has been seen, any later
        /// output-type part or switch is an error. Only the first one found is reported, 1-based; a
        /// row of aSwitch, Output, bSwitch reports (1, 3).
        /// </summary>
        public bool QComponentsAfterOutput()
        {
            for (int i = 0; i < cm.Com.Count; i++)
            {
                bool OutputFound = false;
                for (int j = 0; j < cm.Com[i].Count; j++)
                {
                    if ((cm.Com[i][j].type == Components.Output || cm.Com[i][j].type == Components.reset || cm.Com[i][j].type == Components.timer || cm.Com[i][j].type == Components.counter || cm.Com[i][j].type == Components.Relay || cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch) && OutputFound == true)
                    {
                        string errmsg = string.Format("({0}, {1})=>{2}", i + 1, j + 1, cm.Com[i][j].name);
                        frmViewSource frm = new frmViewSource(rm.GetString("error_switch_exists_after_output") + rm.GetString("please_check_row_column") + "\r\n" + errmsg, rm.GetString("err_msg"));
                        frm.Show();
                        return true;
                    }

                    if (cm.Com[i][j].type == Components.Output || cm.Com[i][j].type == Components.reset || cm.Com[i][j].type == Components.timer || cm.Com[i][j].type == Components.counter || cm.Com[i][j].type == Components.Relay)
                    {
                        OutputFound = true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the same checks as UploadDrawing except pin assignment, and does not remove unused
        /// rows. It then shows the generated code without debug or run-error options.
        /// </summary>
        private void btn_view_source_Click(object sender, EventArgs e)
        {
            if (QNoNameComponentExist() == true)
            {
                return;
            }

            if (QShort_FloatComponent() == true)
            {
                return;
            }

            //reset コンポ-ネントのTO値のチェック
            if(QRSTNoCorespondTO()==true)
            {
                return;
            }

            //出力後にコンポーネントが存在していたらエラー
            if(QComponentsAfterOutput()== true)
            {
                return;
            }

            //ソースコードを合成する 
            Upd(rm.GetString("Proceeding_synthesis"), 2, 1);
            frmViewSource frm = new frmViewSource(ArduinoCodeMaker.GetCode(cm), "Source Code");
            frm.Show();
            Upd(rm.GetString("ready"), 2, 2);
        }

        /// <summary>
        /// The same empty-name check as in UploadDrawing, but each position goes on its own line.
        /// Returns true when any cell is listed.
        /// </summary>
        private bool QNoNameComponentExist()
        {
            List<PositionXY> pxy = IsEmptyNameComponent(cm.Com);

            if (pxy.Count > 0)//エラーありの場合
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(rm.GetString("err_noname_row_column") + "\r\n");

                for (int i = 0; i < pxy.Count; i++)
                {
                    sb.AppendFormat("({0}, {1})\r\n", pxy[i].X + 1, pxy[i].Y + 1);
                }

                frmViewSource frm = new frmViewSource(sb.ToString(), rm.GetString("err_msg"));
                frm.Show();
                return true;//エラーありで終了
            }
            return false;//エラーなし
        }

        /// <summary>
        /// Lists every reset cell whose Time is empty, 1-based, and shows them in one window.
        /// Returns true when the list is not empty.
        /// </summary>
        private bool QRSTNoCorespondTO()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cm.Com.Count; i++)
            {
                for (int j = 0; j < cm.Com[i].Count; j++)
                {
                    if (cm.Com[i][j].type == Components.reset && cm.Com[i][j].Time == "")
                    {
                        sb.AppendFormat("({0}, {1})\r\n", i + 1, j + 1);
                    }

                }
            }
            if (sb.ToString() != "")
            {
                frmViewSource frm = new frmViewSource(rm.GetString("err_reset_sw_not assigned_row_column")+"\r\n"+sb.ToString(), rm.GetString("err_msg"));
                frm.Show();
                return true;
            }

            return false;
        }



        void GetSerialPort()
        {
            SerialPort.GetPortNames();

            // Uses the device names so the list shows readable entries; a null result gives a
            // single placeholder entry.
            string[] Ports = ShowSerialPortName.ShowSerialPortName.GetDeviceNames();
            if(Ports == null)
            {
                Ports = new string[] { "No Serial Port" };
            }
            cmb_port.Items.Clear();
            cmb_port.Items.AddRange(Ports);
        }

        /// <summary>
        /// Rebuilds the list each time it opens, so newly connected boards appear. Items.Clear also
        /// drops the current selection.
        /// </summary>
        private void cmb_port_DropDown(object sender, EventArgs e)
        {
            GetSerialPort();
        }

        /// <summary>
        /// The button colour shows whether the upload summary window is on.
        /// </summary>
        void chkSummaryBtn()
        {
            if (sf.QSummaryShow == true)
            {
                btn_summary.BackColor = Color.FromArgb(255, 0, 120, 215);
            }
            else
            {
                btn_summary.BackColor = Color.Gray;
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Must run first, because everything below, including Upd, reads strings through rm.
            LanguageCheck();

            sf = Utility.File.ReadPrefrence(Application.StartupPath + "\\tmp.pre");

            GetSerialPort();
            New();
            btn_save.Enabled = false;
            chkSummaryBtn();


            // The worker handlers are attached here, once, so later debug runs reuse them.
            backgroundWorker1.DoWork += new DoWorkEventHandler(spWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(doneWork);
        }

        /// <summary>
        /// Only the exact culture name "ja-JP" selects the Japanese string table; every other
        /// culture gets English. It then sets the tooltips and menu texts. It also switches every
        /// ToolStripButton to image-only with no background image, which replaces the None and Text
        /// styles set in the designer.
        /// </summary>
        private void LanguageCheck()
        {
            if(System.Globalization.CultureInfo.CurrentUICulture.Name == "ja-JP")
            {
                rm = new ResourceManager("Seqduino.Properties.lan_jp", Assembly.GetExecutingAssembly());
            }
            else
            {
                rm = new ResourceManager("Seqduino.Properties.lan_en", Assembly.GetExecutingAssembly());
            }

            lbl_status.Text= rm.GetString("ready");
            btn_summary.Text = rm.GetString("show_complie_writing_summary");
            btn_new.ToolTipText = rm.GetString("new");
            btn_open.ToolTipText = rm.GetString("open");
            btn_save.ToolTipText = rm.GetString("save");
            btn_save_as.ToolTipText = rm.GetString("saveas");
            btn_config.ToolTipText = rm.GetString("setting");
            btn_run.ToolTipText = rm.GetString("write");
            btn_view_source.ToolTipText = rm.GetString("show_sourcecode");
            btn_assign.ToolTipText = rm.GetString("pin_assign");
            btn_pointer.ToolTipText= rm.GetString("pointer");
            btn_a.ToolTipText = rm.GetString("sw_a");
            btn_b.ToolTipText = rm.GetString("sw_b");
            btn_out.ToolTipText = rm.GetString("output");
            btn_timer.ToolTipText= rm.GetString("timer");
            btn_counter.ToolTipText = rm.GetString("counter");
            btn_reset.ToolTipText= rm.GetString("reset");
            btn_wire.ToolTipText = rm.GetString("wire");
            btn_or.ToolTipText = rm.GetString("or_wire");
            btn_delete.ToolTipText= rm.GetString("delete");
            btn_Theme.ToolTipText = rm.GetString("change_theme");
            btn_Print.ToolTipText = rm.GetString("print");
            cmb_port.ToolTipText = rm.GetString("selecting_arduino_port");
            btn_debug.ToolTipText = rm.GetString("debug");
            btn_undo.ToolTipText = rm.GetString("undo");
            btn_redo.ToolTipText = rm.GetString("redo");


            foreach (ToolStripItem btn in toolStrip1.Items)
            {
                ToolStripButton b = btn as ToolStripButton;
                if (b != null)
                {
                    b.BackgroundImage = null;
                    b.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }

            menu_property.Text = rm.GetString("menu_property");
            menu_delete_component.Text = rm.GetString("menu_delete_comp");
            menu_delete_up_or.Text = rm.GetString("menu_delete_or_rt");
            menu_delete_down_or.Text= rm.GetString("menu_delete_or_rb");
            menu_add_row.Text = rm.GetString("menu_add_row_t");
            menu_add_row_below.Text = rm.GetString("menu_add_row_b");
            menu_delete_row.Text = rm.GetString("menu_delete_row");
            menu_add_column.Text = rm.GetString("menu_add_column_l");
            menu_add_column_right.Text = rm.GetString("menu_add_column_r");
            menu_delete_column.Text = rm.GetString("menu_delete_column");
            menu_sync_comment.Text= rm.GetString("menu_sync_comment");
            menu_copy_as_image.Text = rm.GetString("menu_copy_as_image");
        }

        private void btn_config_Click(object sender, EventArgs e)
        {
            // The dialog gets the settings object, and the settings are then read back from
            // tmp.pre, so changes reach this form through that file.
            frmPreference frm = new frmPreference(sf);
            frm.ShowDialog();

            sf = Utility.File.ReadPrefrence(Application.StartupPath + "\\tmp.pre");
        }

        private void btn_version_Click(object sender, EventArgs e)
        {
            frmSplashScreen frm = new frmSplashScreen(true);
            frm.ShowDialog();
        }

        /// <summary>
        /// Page index kept across PrintPage calls; btn_Print_Click resets it to 0 before each print
        /// job.
        /// </summary>
        int cur_page;

        private void btn_Print_Click(object sender, EventArgs e)
        {
            cur_page = 0;

            System.Drawing.Printing.PrintDocument Pd = new PrintDocument();
            Pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.myPrintDocument1_PrintPage);

            PrintDialog pd = new PrintDialog();
            pd.Document = Pd;

            if (pd.ShowDialog() == DialogResult.OK)
            {
                Pd.Print();
            }
        }

        /// <summary>
        /// Called once per printed page. Each call redraws the grid, cuts the whole image into
        /// page-high slices, prints only the slice at cur_page and disposes all of them. The slice
        /// height is the margin height minus the top margin minus 30. With a 1200-pixel image and
        /// 500-pixel slices, pages = ceil(2.4) = 3.
        /// </summary>
        private void myPrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // A point at int.MaxValue lies outside every cell, so the grid is drawn without a
            // hover box.
            dc.DrawSelectingBox(cm.Com, new Point(int.MaxValue, int.MaxValue), cm.Or, false ,false);

            SizeD size = new SizeD();
            size.Width = e.MarginBounds.Width - e.MarginBounds.Left;
            size.Height = e.MarginBounds.Height - e.MarginBounds.Top - 30;


            List<Bitmap> bmp = new List<Bitmap>();

            double pages = Math.Ceiling(picMain.Image.Height / size.Height);


            for (int i = 0; i < pages; i++)
            {
                Bitmap b = new Bitmap(e.MarginBounds.Width - e.MarginBounds.Left, e.MarginBounds.Height - e.MarginBounds.Top);
                Graphics bg = Graphics.FromImage(b);
                bg.InterpolationMode = InterpolationMode.HighQualityBilinear;
                RectangleF destR = new RectangleF(0, 0, (float)size.Width, (float)size.Height);
                RectangleF srcR = new RectangleF(0, (int)(i * size.Height), picMain.Image.Width, (int)(size.Height));

                bg.DrawImage(picMain.Image, destR, srcR, GraphicsUnit.Pixel);
                bg.Dispose();

                bmp.Add(b);
            }


            if (cur_page < pages)
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                // Prints "page/total" centred at height 50 above the slice, for example "2/3".
                e.Graphics.DrawString((cur_page + 1).ToString() + "/" + pages.ToString(), new Font("Meiryo", 12, FontStyle.Bold), Brushes.Black, (float)size.Width, 50, sf);
                e.Graphics.DrawImage(bmp[cur_page], e.MarginBounds);

                //次のページへ進むかどうか
                cur_page++;
                // Setting HasMorePages makes PrintDocument call this handler again for the next
                // slice.
                e.HasMorePages = cur_page < pages;
            }
            else
            {
                e.HasMorePages = false;
            }
            bmp.ForEach(b => b.Dispose());
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }

        private void picMain_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the name check, then fills err through IsErr without using its result, so the
        /// dialog always opens, with any problem cells marked. A resize and redraw follow because
        /// the dialog may have changed cm.Com.
        /// </summary>
        private void btn_assign_Click(object sender, EventArgs e)
        {
            if (QNoNameComponentExist() == true)
            {
                return;
            }
            List<RowColumn> err = new List<RowColumn>();
            IsErr(err);

            Upd(rm.GetString("err_pin_assign_recheck"), 3, 0);
            frmPinAssign2 frm = new frmPinAssign2(cm.Com, err);
            frm.ShowDialog();

            Upd(rm.GetString("ready"), 3, 0);

            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        /// <summary>
        /// After a Yes, each output's comment is copied to every switch with the same name. The
        /// redraw runs whatever the answer.
        /// </summary>
        private void menu_sync_comment_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(rm.GetString("msg_relay_automatically_name"), rm.GetString("confirmation"),
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Dictionary<string, string> name_comment = new Dictionary<string, string>();


                NetListGenerator ng= new NetListGenerator(cm.Com);
                Dictionary<string, RowColumn> name_rc = ng.GetOutputComponentName();

                foreach (var item in name_rc)
                {
                    RowColumn rc = item.Value;

                    name_comment.Add(cm.Com[rc.row][rc.column].name, cm.Com[rc.row][rc.column].comment);
                }


                for (int i = 0; i < cm.Com.Count; i++)
                {
                    for (int j = 0; j < cm.Com[i].Count; j++)
                    {
                        if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch)
                        {
                            if (name_comment.ContainsKey(cm.Com[i][j].name) == true)
                            {
                                cm.Com[i][j].comment = name_comment[cm.Com[i][j].name];
                            }
                        }
                    }
                }
            }

            dc.Update(cm.Com, cm.Or);

        }

        private void btn_Theme_Click(object sender, EventArgs e)
        {
            // The theme button has no CheckOnClick in the designer, so its state is toggled here.
            btn_Theme.Checked = !btn_Theme.Checked;

            if (btn_Theme.Checked == true)
            {
                dc.cm.DarkTheme();
                panel1.BackColor = Color.FromArgb(32, 32, 32);
            }
            else
            {
                // A fresh ColorManager brings back the default colours.
                dc.cm = new ColorManager();
                panel1.BackColor = Color.DimGray;
            }


            dc.Update(cm.Com, cm.Or);
        }

        private void btn_summary_Click(object sender, EventArgs e)
        {
            sf.QSummaryShow = !sf.QSummaryShow;
            chkSummaryBtn();
        }

        /// <summary>
        /// Writes the settings to tmp.pre and asks the debug worker to stop. It does not wait for
        /// the worker to finish.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Seqduino.Utility.File.SavePrefrence(sf, System.Windows.Forms.Application.StartupPath + "\\tmp.pre");

            try
            {
                backgroundWorker1.CancelAsync();
            }
            catch
            {

            }

        }

        /// <summary>
        /// Redraws without the hover box and clears the position label.
        /// </summary>
        private void picMain_MouseLeave(object sender, EventArgs e)
        {
            dc.Update(cm.Com, cm.Or);
            lbl_rc.Text = "";
        }

        private void menu_copy_as_image_Click(object sender, EventArgs e)
        {
            // Copies the picture exactly as last drawn.
            Clipboard.SetImage(picMain.Image);
        }

        /// <summary>
        /// Starts or stops the live view. Stopping only requests cancellation. Starting first
        /// uploads a debug build and unchecks the button if that fails. Five buttons are disabled
        /// while the worker runs by flipping their Enabled state in each branch, so the two
        /// branches must alternate.
        /// </summary>
        private void btn_debug_Click(object sender, EventArgs e)
        {
            try
            {
                if (backgroundWorker1.IsBusy == true)
                {
                    backgroundWorker1.CancelAsync();
                    btn_new.Enabled = !btn_new.Enabled;
                    btn_open.Enabled = !btn_open.Enabled;
                    btn_Print.Enabled = !btn_Print.Enabled;
                    btn_config.Enabled = !btn_config.Enabled;
                    btn_run.Enabled = !btn_run.Enabled;
                }
                else
                {
                    if(UploadDrawing(true, this.sf.IsRUN_ERR_Mode_ON) == true)
                    {
                        btn_debug.Checked = false;
                        return;
                    }
                    // The selected combo item itself is passed to spWork as the worker argument.
                    backgroundWorker1.RunWorkerAsync(cmb_port.SelectedItem);
                    btn_new.Enabled = !btn_new.Enabled;
                    btn_open.Enabled = !btn_open.Enabled;
                    btn_Print.Enabled = !btn_Print.Enabled;
                    btn_config.Enabled = !btn_config.Enabled;
                    btn_run.Enabled = !btn_run.Enabled;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the worker thread. It opens the port at 115200 baud and, every 10 ms, sends
        /// whatever text has arrived to ReportSerialPortData through Invoke, which waits for the UI
        /// thread. Read errors are ignored. The loop stops once cancellation is requested, and then
        /// the port is closed.
        /// </summary>
        void spWork(object sender, DoWorkEventArgs e)
        {
            SerialPort sp = new SerialPort((string)e.Argument);
            sp.BaudRate = 115200;
            sp.Open();
            do
            {
                Thread.Sleep(10);
                try
                {
                    this.Invoke(new dReportSPData(ReportSerialPortData), sp.ReadExisting());
                }
                catch
                {

                }
            } while (((BackgroundWorker)sender).CancellationPending != true);
            e.Cancel = true;
            sp.Close();

        }
        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }




        /// <summary>
        /// Name and value pairs from the last debug frame that parsed; old_DebugVarList keeps a
        /// copy.
        /// </summary>
        List<(string, int)> DebugVarList = new List<(string, int)>();//REALNAME, VALUE
        List<(string, int)> old_DebugVarList = new List<(string, int)>();//REALNAME, VALUE
        List<ComponentTerminal> Simplified_components = new List<ComponentTerminal>();

        /// <summary>
        /// Only the last non-empty line of each chunk is used. It must split by commas into an
        /// even, non-zero number of parts, starting with "&amp;" and ending with "#". Example:
        /// "&amp;X1,1,Y1,0#" gives ("X1", 1) and ("Y1", 0). A chunk that ends in the middle of a
        /// frame fails these tests and is skipped.
        /// </summary>
        void ReportSerialPortData(string Data)
        {
            try
            {
                string[] tmp_splited = Data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                if (tmp_splited.Count() > 0)
                {


                    string[] splited = tmp_splited[tmp_splited.Count() - 1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (splited.Count() % 2 == 0 && splited.Count() != 0 && splited[0].StartsWith("&") == true && splited[splited.Count() - 1].EndsWith("#") == true)
                    {
                        DebugVarList.Clear();
                        // Strips the leading "&" from the first field and the trailing "#" from
                        // the last.
                        splited[0] = splited[0].Remove(0, 1);//まずはデリミタを削除
                        splited[splited.Count() - 1] = splited[splited.Count() - 1].Remove(splited[splited.Count() - 1].Count() - 1, 1);

                        //2行の配列になっているので
                        for (int i = 0; i < splited.Count() - 1; i += 2)
                        {
                            //バラバラになった[RowColumn, value]を統合して登録
                            DebugVarList.Add((splited[i], Convert.ToInt32(splited[i + 1])));
                        }

                        // Draws the live states using ng, the net list from the check run before
                        // upload.
                        dc.Update_Debug(cm.Com, cm.Or, DebugVarList, ng);

                        old_DebugVarList.Clear();
                        old_DebugVarList.AddRange(DebugVarList);
                        lbl_rc.Text = rm.GetString("Debugging");
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// When the worker ends, a plain redraw removes the live debug colouring.
        /// </summary>
        private void doneWork(object sender, RunWorkerCompletedEventArgs e)
        {
            dc.Update(cm.Com, cm.Or);
        }

        bool IsSamePreviousStates(List<(string, int)> a,List<(string, int)> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }

            for (int i=0;i<a.Count;i++)
            {
                var old_one = a[i];
                var new_one = b[i];

                //1つまでも違っていたら違う
                if(old_one.Item1 != new_one.Item1 || old_one.Item2 != new_one.Item2)
                {
                    return false;
                }

            }

            return true;
        }


        void Init_Coloring_Wire()
        {
            NetListGenerator ng = new NetListGenerator(cm.Com);
            ng.GetShortComponents(cm.Or);//ショートコンポーネントあり

            Simplified_components = ng.GetSimplifiedComponentList();



        }

        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A name ending in "png" exports the picture, drawn with no hover box; the project path
        /// and modified flag stay as they were. Any other name saves the project, binds the path,
        /// enables Save and puts the file name in the title.
        /// </summary>
        private void btn_save_as_Click(object sender, EventArgs e)
        {
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if(sfd.FileName.EndsWith("png")==true)
                {
                    dc.DrawSelectingBox(cm.Com, new Point(int.MaxValue, int.MaxValue), cm.Or, false, false);
                    picMain.Image.Save(sfd.FileName,ImageFormat.Png);
                }
                else
                {
                    Utility.File.Save(cm, sfd.FileName);
                    CURRENT_FILE_PATH = sfd.FileName;
                    btn_save.Enabled = true;
                    Text = "ELFI - Arduino PLC \t\t>> " + Path.GetFileNameWithoutExtension(sfd.FileName) + " <<";
                    cm.modified = false;
                    return;

                }


            }

        }

        /// <summary>
        /// Undo can change the grid size, so the picture is resized before the redraw.
        /// </summary>
        private void btn_undo_Click(object sender, EventArgs e)
        {
            cm.Undo();
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }

        private void btn_redo_Click(object sender, EventArgs e)
        {
            // As with undo, a resize comes before the redraw.
            cm.Redo();
            UpdatePictureSize();
            dc.Update(cm.Com, cm.Or);
        }
    }    
}
