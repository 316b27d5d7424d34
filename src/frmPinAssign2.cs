/*
 * Builds a dialog with one row for each distinct name among the aSwitch, bSwitch and Output cells;
 * each row holds labels and a drop-down of ports. The rows and the pins dictionary are filled in
 * one pass over the grid in row order, so a name's first cell sets both the row's position and the
 * preselected port. OK applies the choices to the grid's cells in place, and Cancel closes without
 * writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seqduino.Core;

namespace Seqduino
{
    /// <summary>
    /// ピン割り当て
    /// One line for each name of the contacts and outputs, with its kind and its pin; the names of
    /// the cells in err are marked. OK writes each chosen pin into every cell of that name.
    /// </summary>
    public class frmPinAssign2 : Form
    {
        /// <summary>
        /// This is the caller's own list, so changes made on OK reach the caller's cells.
        /// </summary>
        List<List<Component>> cl;
        /// <summary>
        /// Keyed by component name; each key's combo box serves every cell that has that name.
        /// </summary>
        Dictionary<string, ComboBox> pins = new Dictionary<string, ComboBox>();

        public frmPinAssign2(List<List<Component>> c, List<RowColumn> err)
        {
            InitializeComponent();

            cl = c;

            this.Text = frmMain.rm.GetString("pin_assign");
            lbl_name.Text = frmMain.rm.GetString("name");
            lbl_type.Text = frmMain.rm.GetString("component_type");
            lbl_port.Text = frmMain.rm.GetString("assign_arduino_port");
            button1.Text = frmMain.rm.GetString("OK");
            button2.Text = frmMain.rm.GetString("Cancel");

            // A cell in err marks its whole name, since all cells of one name share a single row.
            List<string> err_names = new List<string>();
            foreach (RowColumn r in err)
            {
                err_names.Add(cl[r.row][r.column].name);
            }

            int y = 0;
            foreach (var row in cl)
            {
                foreach (var com in row)
                {
                    // Later cells whose name is already listed are skipped, so duplicate names
                    // produce one row.
                    if (!IsPinComponent(com) || pins.ContainsKey(com.name))
                    {
                        continue;
                    }

                    ComboBox cmb = new ComboBox() { Name = "cmb_" + com.name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(250, y), Size = new System.Drawing.Size(100, 23) };
                    cmb.Items.Add("None");
                    cmb.Items.AddRange(ArduinoBoards.GetActualPort(ArduinoBoards.Uno).ToArray());
                    // A port that is not in the list leaves nothing selected, and OK then leaves
                    // that name's cells as they were.
                    cmb.SelectedItem = com.Actual_Arduino_Port;
                    pins.Add(com.name, cmb);

                    pnl_list.Controls.Add(new Label() { Text = com.name, Location = new Point(10, y), Size = new System.Drawing.Size(110, 23), TextAlign = ContentAlignment.MiddleLeft });
                    pnl_list.Controls.Add(new Label() { Text = com.type.ToString(), Location = new Point(130, y), Size = new System.Drawing.Size(110, 23), TextAlign = ContentAlignment.MiddleLeft });
                    pnl_list.Controls.Add(cmb);
                    if (err_names.Contains(com.name))
                    {
                        pnl_list.Controls.Add(new Label() { Name = "err_" + com.name, Text = frmMain.rm.GetString("err_pin_assign"), ForeColor = Color.Red, Location = new Point(360, y), Size = new System.Drawing.Size(150, 23), TextAlign = ContentAlignment.MiddleLeft });
                    }
                    // Rows are 28 pixels apart: 23-pixel controls plus a 5-pixel gap.
                    y += 28;
                }
            }
        }

        private static bool IsPinComponent(Component c)
        {
            return c.type == Components.aSwitch || c.type == Components.bSwitch || c.type == Components.Output;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            foreach (var row in cl)
            {
                foreach (var com in row)
                {
                    // Choosing "None" writes the string "None"; only an empty selection keeps the
                    // old port.
                    if (IsPinComponent(com) && pins[com.name].SelectedItem != null)
                    {
                        com.Actual_Arduino_Port = pins[com.name].SelectedItem.ToString();
                    }
                }
            }
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.lbl_name = new System.Windows.Forms.Label();
            this.lbl_type = new System.Windows.Forms.Label();
            this.lbl_port = new System.Windows.Forms.Label();
            this.pnl_list = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_name
            // 
            this.lbl_name.Location = new System.Drawing.Point(22, 10);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(110, 23);
            // 
            // lbl_type
            // 
            this.lbl_type.Location = new System.Drawing.Point(142, 10);
            this.lbl_type.Name = "lbl_type";
            this.lbl_type.Size = new System.Drawing.Size(110, 23);
            // 
            // lbl_port
            // 
            this.lbl_port.Location = new System.Drawing.Point(262, 10);
            this.lbl_port.Name = "lbl_port";
            this.lbl_port.Size = new System.Drawing.Size(150, 23);
            // 
            // pnl_list
            // 
            this.pnl_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_list.AutoScroll = true;
            this.pnl_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_list.Location = new System.Drawing.Point(12, 38);
            this.pnl_list.Name = "pnl_list";
            this.pnl_list.Size = new System.Drawing.Size(536, 300);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(372, 350);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 27);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(468, 350);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 27);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmPinAssign2
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(560, 390);
            this.Controls.Add(this.lbl_name);
            this.Controls.Add(this.lbl_type);
            this.Controls.Add(this.lbl_port);
            this.Controls.Add(this.pnl_list);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Name = "frmPinAssign2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_name;
        private System.Windows.Forms.Label lbl_type;
        private System.Windows.Forms.Label lbl_port;
        private System.Windows.Forms.Panel pnl_list;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
