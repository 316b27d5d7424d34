/*
 * Lets the user pick which counter a reset cell targets. The constructor scans the whole grid for
 * counters, lists each distinct named one once, and preselects the target the reset already holds.
 * Messages explain when there is no counter or when a counter is unnamed. OK writes the choice
 * back into the caller's grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seqduino
{
    /// <summary>
    /// リセットの対象カウンタを選ぶ
    /// OK stores the chosen counter's name in the reset's Time; only named counters are listed.
    /// </summary>
    public class frmReset : Form
    {
        List<List<Component>> cl;
        /// <summary>
        /// The reset cell being edited; its name becomes the title and its Time holds the target.
        /// </summary>
        RowColumn rc;

        public frmReset(ref List<List<Component>> c, RowColumn r)
        {
            InitializeComponent();

            cl = c;
            rc = r;

            // lan_jp holds this label under the key without the space.
            lbl_counter.Text = frmMain.rm.GetString("reset_ counter") ?? frmMain.rm.GetString("reset_counter");
            button1.Text = frmMain.rm.GetString("OK");
            button2.Text = frmMain.rm.GetString("Cancel");
            this.Text = cl[rc.row][rc.column].name;

            bool counter_exists = false;
            foreach (var row in cl)
            {
                foreach (var com in row)
                {
                    if (com.type != Components.counter)
                    {
                        continue;
                    }
                    counter_exists = true;

                    // An unnamed counter cannot be targeted, so it is left out and only raises a
                    // message.
                    if (com.name == "")
                    {
                        lbl_msg.Text = frmMain.rm.GetString("err_no_name_counter");
                    }
                    else if (!cmb_counter.Items.Contains(com.name))
                    {
                        cmb_counter.Items.Add(com.name);
                    }
                }
            }

            // Checked after the scan, so msg_no_counter shows only when the grid holds no counter
            // at all, named or not.
            if (!counter_exists)
            {
                lbl_msg.Text = frmMain.rm.GetString("msg_no_counter");
            }

            // A Time that is not a listed name leaves nothing selected.
            cmb_counter.SelectedItem = cl[rc.row][rc.column].Time;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With nothing selected, the reset keeps its old target.
            if (cmb_counter.SelectedItem != null)
            {
                cl[rc.row][rc.column].Time = cmb_counter.SelectedItem.ToString();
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
            this.lbl_counter = new System.Windows.Forms.Label();
            this.cmb_counter = new System.Windows.Forms.ComboBox();
            this.lbl_msg = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_counter
            // 
            this.lbl_counter.Location = new System.Drawing.Point(12, 15);
            this.lbl_counter.Name = "lbl_counter";
            this.lbl_counter.Size = new System.Drawing.Size(130, 23);
            this.lbl_counter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmb_counter
            // 
            this.cmb_counter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_counter.Location = new System.Drawing.Point(150, 15);
            this.cmb_counter.Name = "cmb_counter";
            this.cmb_counter.Size = new System.Drawing.Size(160, 23);
            // 
            // lbl_msg
            // 
            this.lbl_msg.ForeColor = System.Drawing.Color.DarkBlue;
            this.lbl_msg.Location = new System.Drawing.Point(12, 50);
            this.lbl_msg.Name = "lbl_msg";
            this.lbl_msg.Size = new System.Drawing.Size(298, 40);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(134, 100);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 27);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(230, 100);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 27);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmReset
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(324, 140);
            this.Controls.Add(this.lbl_counter);
            this.Controls.Add(this.cmb_counter);
            this.Controls.Add(this.lbl_msg);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmReset";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_counter;
        private System.Windows.Forms.ComboBox cmb_counter;
        private System.Windows.Forms.Label lbl_msg;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
