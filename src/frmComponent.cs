/*
 * Dialog that edits one cell of a grid of Component objects in place. The constructor picks a
 * Japanese or English string table from the UI culture, fills the combo boxes, copies the cell's
 * values into the controls, and enables only the controls that suit the selected type; Load then
 * applies the localized labels. OK validates the name and count, writes the controls back into the
 * shared Component, and pushes the comment to every linked component with the same name. Cancel
 * closes without writing. When linking is on, comments also flow the other way: another cell with
 * the same name can supply the comment shown here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Seqduino
{
    public class frmComponent : Form
    {

      
        /// <summary>
        /// The caller's grid, indexed [row][column]. Edits are written straight into its Component
        /// objects, so the caller sees them after the dialog closes.
        /// </summary>
        List<List<Component>> cl;


        /// <summary>
        /// The cell being edited. GetComment also uses it to skip this cell when it looks for a
        /// shared comment.
        /// </summary>
        RowColumn rc;
        bool IsCapital;
        bool IsAllowName;
        /// <summary>
        /// Static, so each new dialog replaces the table for every instance; it must be set before
        /// makeItem and ReadComponentProperty run, because selecting a type already calls into
        /// UIEnabledDisabled, which reads it.
        /// </summary>
        public static System.Resources.ResourceManager rm;

        public frmComponent(ref List<List<Component>> c, RowColumn r,bool _IsCapital,bool _IsAllowName)
        {
            InitializeComponent();

            if (System.Globalization.CultureInfo.CurrentUICulture.Name == "ja-JP")
            {

                rm = new System.Resources.ResourceManager(
                      "Seqduino.Properties.lan_jp",
                      System.Reflection.Assembly.GetExecutingAssembly());
            }
            else
            {
                rm = new System.Resources.ResourceManager(
                        "Seqduino.Properties.lan_en",
                        System.Reflection.Assembly.GetExecutingAssembly());
            }

            cl = c;
            rc = r;


            makeItem();
            // Setting the type combo here fires SelectedIndexChanged and so UIEnabledDisabled.
            // Setting txt_Name fires TextChanged while IsCapital and IsAllowName are still false,
            // so the loaded name is neither filtered nor upper-cased.
            ReadComponentProperty();
            UIEnabledDisabled();
        // These come after ReadComponentProperty and replace the designer default of a checked
        // link box with the stored values.
        chk_comment.Checked = cl[r.row][r.column].IsCommentLinked;
        chk_usingpullup.Checked = cl[r.row][r.column].QinputPullUp;
        txt_comment.Text = cl[r.row][r.column].comment;

            // With linking on, a non-empty comment from another cell with the same name replaces
            // the comment just loaded.
            chkChecked(chk_comment.Checked, chk_comment.Enabled);
            
            IsCapital = _IsCapital;
            IsAllowName = _IsAllowName;
        }


        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            //名前
            if (CheckName(txt_Name.Text) == false)
            {
                MessageBox.Show(rm.GetString("err_name"));
                return;
            }

            //カウンタ台数
            if (CheckTimer(txt_timer.Text) == false && txt_timer.Enabled == true)
            {
                MessageBox.Show(rm.GetString("err_timer_count"));
                return;
            }

            var c = cl[rc.row][rc.column];
            c.name = txt_Name.Text;
            c.display_name = txt_Name.Text;
            c.Time = txt_timer.Text;
            c.comment = txt_comment.Text;
            c.QinputPullUp = chk_usingpullup.Checked;
            c.IsCommentLinked = chk_comment.Checked;

            // An empty port selection is stored as "None". An empty direction matches no enum
            // name, so GetPortDirection falls back to IN.
            string st = cmb_arduinoport.SelectedItem == null ? "None" : cmb_arduinoport.SelectedItem.ToString();
            string dir = cmb_direction.SelectedItem == null ? "" : cmb_direction.SelectedItem.ToString();

            c.Actual_Arduino_Port = st;
            c.portDirection = GetPortDirection(dir);
            c.type = GetComponent(cmb_type.SelectedItem.ToString());

            // Runs after this cell's name and IsCommentLinked have been updated, so this cell is
            // included in the comment copy.
            LinkComment();
            this.Close();
        }

   

        private void frmComponent_Load(object sender, EventArgs e)
        {
            lbl_name.Text = rm.GetString("name");
            lbl_type.Text = rm.GetString("component_type");
            lbl_timer.Text = rm.GetString("timer_count");
            lbl_comment.Text = rm.GetString("comment");
            lbl_io_dir.Text = rm.GetString("Input_Output_Direction");
            lbl_port.Text = rm.GetString("assign_arduino_port");

            this.lbl_name.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_type.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_timer.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_comment.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_io_dir.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_port.TextAlign = ContentAlignment.MiddleRight;

            this.gpBox1.Text = rm.GetString("common");
            this.button1.Text = rm.GetString("OK");
            this.button2.Text = rm.GetString("Cancel");

            this.chk_comment.Text = rm.GetString("sync_comment");

            this.lbl_msg.Text = rm.GetString("msg_assign_relay") + "\r\n"+"\r\n"
                + rm.GetString("msg_sync_comment") +"\r\n"+ "\r\n"
                + rm.GetString("msg_pullup");

            this.chk_usingpullup.Text = rm.GetString("isUsingInternalPullUp");

            // Needed again because lbl_timer was just reset to the timer caption; for a counter
            // this restores the counter caption.
            UIEnabledDisabled();
        }

        /// <summary>
        /// An empty name is accepted. Otherwise the first character must be an ASCII letter other
        /// than a or A, and every character must be an ASCII letter or digit. For example "X1"
        /// passes, "A1" fails on its first letter and "x_1" fails on the underscore.
        /// </summary>
        private bool CheckName(string name)
        {
            bool isMatch_case1 = System.Text.RegularExpressions.Regex.IsMatch(name, "^[b-zB-Z]");
            var matches = System.Text.RegularExpressions.Regex.Matches(name, "[a-zA-Z\\d]");
            int length_match_case2 = matches.Count;

            if (name == "")
            {
                return true;
            }

            if (isMatch_case1 == true && length_match_case2 == name.Length)
            {
                return true;
            }

            return false;
        }
    


        /// <summary>
        /// X,Y,Mの時の
        /// </summary>
        private bool AllowYMXName(string name)
        {
            if (name == "")
                return false;

            // 先頭文字が X , Y , M であるか
            char sign = name.ToUpper()[0];
            if (sign == 'Y' || sign == 'M' || sign == 'X')
            {
                // 残りの文字列が数値であるか
                if (name.Length >= 2)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(name.Substring(1), "^[0-9]+$"))
                        return true;
                }
                else {
                    return true;
                }
            }

            return false;
        }

        private bool CheckTimer(string cnt)
        {
            // This passes when every character is an ASCII digit, so "10" passes and "1.5" or a
            // full-width "１０" fails. An empty string also passes, because 0 matches equals length 0.
            var matches = System.Text.RegularExpressions.Regex.Matches(cnt, @"[0-9]");
            int length_match_timer = matches.Count;
            if (length_match_timer == cnt.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// The loop casts 0 to Count-1 to the enum, so it finds only members whose values lie in
        /// that range. Text that matches no member name gives IN.
        /// </summary>
        private PortDirection GetPortDirection(string txt)
        {
            for (int h = 0; h < Enum.GetValues(typeof(PortDirection)).Length; h++)
            {
                PortDirection ee = (PortDirection)h;
                if (ee.ToString() == txt) return ee;
            }

            return PortDirection.IN;
        }

        /// <summary>
        /// Same lookup as GetPortDirection, with wire as the fallback for unmatched text.
        /// </summary>
        private Components GetComponent(string txt)
        {
            for (int h = 0; h < Enum.GetValues(typeof(Components)).Length; h++)
            {
                Components ee = (Components)h;
                if (ee.ToString() == txt) return ee;
            }
            return Components.wire;
        }

        /// <summary>
        /// The type list offers only seven of the Components members. The port list holds "None",
        /// then "0" to "13", then "A0" to "A5", which is 21 entries in all.
        /// </summary>
        private void makeItem()
        {
            for (int i = 0; i < Enum.GetValues(typeof(PortDirection)).Length; i++)
            {
                cmb_direction.Items.Add(((PortDirection)i).ToString());
            }

            for (int i = 0; i < Enum.GetValues(typeof(Components)).Length; i++)
            {
                var r = (Components)i;

                // 共通で使う項目
                if (r == Components.None || r == Components.aSwitch || r == Components.bSwitch || r == Components.Output || r == Components.timer || r == Components.wire || r == Components.counter)
                {
                    cmb_type.Items.Add(r.ToString());
                }
            }

            cmb_arduinoport.Items.Add("None");
            for (int i = 0; i < 14; i++)
            {
                cmb_arduinoport.Items.Add(i.ToString());
            }

            for (int i = 0; i < 6; i++)
            {
                cmb_arduinoport.Items.Add("A" + i.ToString());
            }

        }


        private void ReadComponentProperty()
        {
            Component c = cl[rc.row][rc.column];
            this.Text = c.display_name;
            this.txt_Name.Text = c.display_name;
            this.txt_comment.Text = c.comment;

            // The type, direction and port combos are drop-down lists, so the stored values are
            // matched against the item strings added by makeItem.
            this.cmb_type.SelectedItem = c.type.ToString();
            this.cmb_direction.SelectedItem = c.portDirection.ToString();
            this.cmb_arduinoport.SelectedItem = c.Actual_Arduino_Port.ToString();

            this.txt_timer.Text = c.Time;

 
        }

        /// <summary>
        /// Returns early while no type is selected. None and wire lock every field. Timer and
        /// counter allow name, direction and count. Output allows name and port. Every other type
        /// in the list (aSwitch, bSwitch) allows name, direction, port and pull-up.
        /// </summary>
        private void UIEnabledDisabled()
        {
            if (cmb_type.SelectedItem == null) return;

            if (cmb_type.SelectedItem.ToString() == Components.None.ToString())
            {
                chk_usingpullup.Enabled = false;
                cmb_direction.Enabled = false;
                txt_Name.Enabled = false;
                cmb_arduinoport.Enabled = false;
                txt_timer.Enabled = false;
            }
            else if (cmb_type.SelectedItem.ToString() == Components.timer.ToString() || cmb_type.SelectedItem.ToString() == Components.counter.ToString())
            {
                chk_usingpullup.Enabled = false;
                cmb_direction.Enabled = true;
                txt_Name.Enabled = true;
                cmb_arduinoport.Enabled = false;
                txt_timer.Enabled = true;

                if (cmb_type.SelectedItem.ToString() == Components.timer.ToString()) { lbl_timer.Text = rm.GetString("timer_count"); }
                if (cmb_type.SelectedItem.ToString() == Components.counter.ToString()) { lbl_timer.Text = rm.GetString("counter_count"); }
            }
            else if (cmb_type.SelectedItem.ToString() == Components.wire.ToString())
            {
                chk_usingpullup.Enabled = false;
                cmb_direction.Enabled = false;
                txt_Name.Enabled = false;
                cmb_arduinoport.Enabled = false;
                txt_timer.Enabled = false;
            }
            else if (cmb_type.SelectedItem.ToString() == Components.Output.ToString())
            {
                chk_usingpullup.Enabled = false;
                cmb_direction.Enabled = false;
                txt_Name.Enabled = true;
                cmb_arduinoport.Enabled = true;
                txt_timer.Enabled = false;

            }
            else
            {
                chk_usingpullup.Enabled = true;
                cmb_direction.Enabled = true;
                txt_Name.Enabled = true;
                cmb_arduinoport.Enabled = true;
                txt_timer.Enabled = false;

            }


            chk_comment_link();
        }


       


        private void chk_comment_link(){

            // Output and timer cannot take part in comment linking; every other type can.
            if (cmb_type.SelectedItem.ToString() == Components.Output.ToString() || cmb_type.SelectedItem.ToString() == Components.timer.ToString() )
            {
                chk_comment.Enabled = false;
                return;
            }

            chk_comment.Enabled = true;
        }

        private void chkChecked(bool isChk,bool enabled)
        {
            // Both values are evaluated by the non-short-circuit &, which gives the same result as
            // && here. An empty result leaves the typed comment unchanged.
            if (isChk & enabled )
            {
                string com = GetComment(txt_Name.Text);
                if( com != "") 
                    txt_comment.Text = com;
            }
        }


        /// <summary>
        /// Matches on the exact name text, case-sensitively, and only overwrites components whose
        /// own IsCommentLinked flag is set.
        /// </summary>
        private void LinkComment()
        {
            for (int i = 0; i < cl.Count; i++)
            {
                for (int c = 0; c < cl[i].Count; c++)
                {
                    if (txt_Name.Text == cl[i][c].name && cl[i][c].IsCommentLinked == true)
                    {

                        cl[i][c].comment = txt_comment.Text; //コメント
                    }
                }
            }
        }
        /// <summary>
        /// Scans row by row and returns the first non-empty comment on a same-named component other
        /// than the edited cell. It returns "" when there is none.
        /// </summary>
        private string GetComment( string name)
        {
            for (int i = 0; i < cl.Count; i++)
            {
                for (int c = 0; c < cl[i].Count; c++)
                {
                    if (name == cl[i][c].name)
                    {

                        if (rc.row != i | rc.column != c)
                        {
                            if (cl[i][c].comment != "")
                                return cl[i][c].comment;
                        }
                    }
                }
            }

            return "";
        }


        private void cmb_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIEnabledDisabled();
        }

        private void chk_comment_CheckedChanged(object sender, EventArgs e)
        {
            chkChecked(chk_comment.Checked, chk_comment.Enabled);
        }

        private void txt_Name_Leave(object sender, EventArgs e)
        {
            chkChecked(chk_comment.Checked, chk_comment.Enabled);
        }


        private void txt_Name_TextChanged(object sender, EventArgs e)
        {
            // Returning on empty text also ends the chain of trimming below.
            if (txt_Name.Text.Length == 0) return;

            if (IsAllowName && !AllowYMXName(txt_Name.Text))
            {
                // Setting Text fires this handler again, so characters are trimmed one at a time
                // until the name is valid or empty. For example "Y1a" becomes "Y1", while "Q12"
                // shrinks to "Q1", then "Q", then "".
                txt_Name.Text = txt_Name.Text.Remove(txt_Name.Text.Length - 1, 1);
            }

            if (IsCapital)
            {
                txt_Name.Text = txt_Name.Text.ToUpper();
                // Replacing Text moves the caret to the start, so it is put back at the end to let
                // typing continue.
                txt_Name.SelectionStart = txt_Name.Text.Length;
                txt_Name.ScrollToCaret();
            }

        }

        private void txt_Name_KeyDown(object sender, KeyEventArgs e)
        {
 
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComponent));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.gpBox1 = new System.Windows.Forms.GroupBox();
            this.chk_comment = new System.Windows.Forms.CheckBox();
            this.lbl_comment = new System.Windows.Forms.Label();
            this.txt_comment = new System.Windows.Forms.TextBox();
            this.lbl_type = new System.Windows.Forms.Label();
            this.cmb_type = new System.Windows.Forms.ComboBox();
            this.lbl_name = new System.Windows.Forms.Label();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.cmb_arduinoport = new System.Windows.Forms.ComboBox();
            this.lbl_port = new System.Windows.Forms.Label();
            this.lbl_io_dir = new System.Windows.Forms.Label();
            this.cmb_direction = new System.Windows.Forms.ComboBox();
            this.lbl_timer = new System.Windows.Forms.Label();
            this.txt_timer = new System.Windows.Forms.TextBox();
            this.lbl_msg = new System.Windows.Forms.Label();
            this.chk_usingpullup = new System.Windows.Forms.CheckBox();
            this.gpBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // gpBox1
            // 
            this.gpBox1.Controls.Add(this.chk_comment);
            this.gpBox1.Controls.Add(this.lbl_comment);
            this.gpBox1.Controls.Add(this.txt_comment);
            this.gpBox1.Controls.Add(this.lbl_type);
            this.gpBox1.Controls.Add(this.cmb_type);
            this.gpBox1.Controls.Add(this.lbl_name);
            this.gpBox1.Controls.Add(this.txt_Name);
            resources.ApplyResources(this.gpBox1, "gpBox1");
            this.gpBox1.Name = "gpBox1";
            this.gpBox1.TabStop = false;
            // 
            // chk_comment
            // 
            resources.ApplyResources(this.chk_comment, "chk_comment");
            this.chk_comment.Checked = true;
            this.chk_comment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_comment.Name = "chk_comment";
            this.chk_comment.UseVisualStyleBackColor = true;
            this.chk_comment.CheckedChanged += new System.EventHandler(this.chk_comment_CheckedChanged);
            // 
            // lbl_comment
            // 
            resources.ApplyResources(this.lbl_comment, "lbl_comment");
            this.lbl_comment.Name = "lbl_comment";
            // 
            // txt_comment
            // 
            resources.ApplyResources(this.txt_comment, "txt_comment");
            this.txt_comment.Name = "txt_comment";
            // 
            // lbl_type
            // 
            resources.ApplyResources(this.lbl_type, "lbl_type");
            this.lbl_type.Name = "lbl_type";
            // 
            // cmb_type
            // 
            this.cmb_type.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmb_type.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmb_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmb_type, "cmb_type");
            this.cmb_type.FormattingEnabled = true;
            this.cmb_type.Name = "cmb_type";
            this.cmb_type.SelectedIndexChanged += new System.EventHandler(this.cmb_type_SelectedIndexChanged);
            // 
            // lbl_name
            // 
            resources.ApplyResources(this.lbl_name, "lbl_name");
            this.lbl_name.Name = "lbl_name";
            // 
            // txt_Name
            // 
            resources.ApplyResources(this.txt_Name, "txt_Name");
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.TextChanged += new System.EventHandler(this.txt_Name_TextChanged);
            this.txt_Name.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Name_KeyDown);
            this.txt_Name.Leave += new System.EventHandler(this.txt_Name_Leave);
            // 
            // cmb_arduinoport
            // 
            this.cmb_arduinoport.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmb_arduinoport.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmb_arduinoport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmb_arduinoport, "cmb_arduinoport");
            this.cmb_arduinoport.FormattingEnabled = true;
            this.cmb_arduinoport.Name = "cmb_arduinoport";
            // 
            // lbl_port
            // 
            resources.ApplyResources(this.lbl_port, "lbl_port");
            this.lbl_port.Name = "lbl_port";
            // 
            // lbl_io_dir
            // 
            resources.ApplyResources(this.lbl_io_dir, "lbl_io_dir");
            this.lbl_io_dir.Name = "lbl_io_dir";
            // 
            // cmb_direction
            // 
            this.cmb_direction.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmb_direction.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmb_direction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmb_direction, "cmb_direction");
            this.cmb_direction.FormattingEnabled = true;
            this.cmb_direction.Name = "cmb_direction";
            // 
            // lbl_timer
            // 
            resources.ApplyResources(this.lbl_timer, "lbl_timer");
            this.lbl_timer.Name = "lbl_timer";
            // 
            // txt_timer
            // 
            resources.ApplyResources(this.txt_timer, "txt_timer");
            this.txt_timer.Name = "txt_timer";
            // 
            // lbl_msg
            // 
            resources.ApplyResources(this.lbl_msg, "lbl_msg");
            this.lbl_msg.ForeColor = System.Drawing.Color.DarkBlue;
            this.lbl_msg.Name = "lbl_msg";
            // 
            // chk_usingpullup
            // 
            resources.ApplyResources(this.chk_usingpullup, "chk_usingpullup");
            this.chk_usingpullup.Name = "chk_usingpullup";
            this.chk_usingpullup.UseVisualStyleBackColor = true;
            // 
            // frmComponent
            // 
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chk_usingpullup);
            this.Controls.Add(this.lbl_msg);
            this.Controls.Add(this.lbl_timer);
            this.Controls.Add(this.txt_timer);
            this.Controls.Add(this.cmb_arduinoport);
            this.Controls.Add(this.lbl_port);
            this.Controls.Add(this.lbl_io_dir);
            this.Controls.Add(this.cmb_direction);
            this.Controls.Add(this.gpBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.MaximizeBox = false;
            this.Name = "frmComponent";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmComponent_Load);
            this.gpBox1.ResumeLayout(false);
            this.gpBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Fields for the designer-built controls. The code above refers to them by these names.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox gpBox1;
        private System.Windows.Forms.Label lbl_name;
        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.Label lbl_type;
        private System.Windows.Forms.ComboBox cmb_type;
        private System.Windows.Forms.ComboBox cmb_arduinoport;
        private System.Windows.Forms.Label lbl_port;
        private System.Windows.Forms.Label lbl_io_dir;
        private System.Windows.Forms.ComboBox cmb_direction;
        private System.Windows.Forms.Label lbl_timer;
        private System.Windows.Forms.TextBox txt_timer;
        private System.Windows.Forms.Label lbl_comment;
        private System.Windows.Forms.TextBox txt_comment;
        private System.Windows.Forms.Label lbl_msg;
        private System.Windows.Forms.CheckBox chk_comment;
        private System.Windows.Forms.CheckBox chk_usingpullup;

    }
}
