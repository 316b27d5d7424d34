/*
 * Edits the settings object passed in. The constructor loads its values into the controls and
 * fills the board list with every ArduinoCommander.Boards value. OK copies each control back into
 * that same object, so the caller sees the change, and then saves it. Cancel closes and leaves the
 * object untouched.
 */
using System;
using System.Windows.Forms;
using Seqduino.Core;
using Seqduino.Utility;

namespace Seqduino
{
    /// <summary>
    /// 設定画面
    /// OK writes the shown settings into sf and saves it to tmp.pre beside the exe; what is not
    /// shown here is kept as it was.
    /// </summary>
    public class frmPreference : Form
    {
        /// <summary>
        /// Shared with the caller; OK edits it in place.
        /// </summary>
        SettingFiles sf;

        public frmPreference(SettingFiles _sf)
        {
            InitializeComponent();

            sf = _sf;

            this.Text = frmMain.rm.GetString("Preference");
            lbl_arduino_dir.Text = frmMain.rm.GetString("Arduino_dir");
            lbl_tmp_dir.Text = frmMain.rm.GetString("tmp_dir");
            chk_capital.Text = frmMain.rm.GetString("Capital_ComponentName_automatically");
            chk_allow_name.Text = frmMain.rm.GetString("Allow_ComponentName_automatically");
            chk_run_err.Text = frmMain.rm.GetString("Run_ERR_SUPPORT");
            lbl_run_err_tips.Text = frmMain.rm.GetString("Run_ERR_SUPPORT_TIPS");
            lbl_board.Text = frmMain.rm.GetString("lbl_board_as_PLC");
            button1.Text = frmMain.rm.GetString("OK");
            button2.Text = frmMain.rm.GetString("Cancel");

            // Each enum value is added boxed, so setting SelectedItem to sf.Boards below matches
            // by value, and the cast on OK recovers it.
            foreach (ArduinoCommander.Boards b in Enum.GetValues(typeof(ArduinoCommander.Boards)))
            {
                cmb_board.Items.Add(b);
            }

            txt_arduino_dir.Text = sf.ArduinoDir;
            txt_tmp_dir.Text = sf.Tmpdir;
            chk_capital.Checked = sf.IsCAPTIALNAME;
            chk_allow_name.Checked = sf.IsCAPTIALYMXNAME;
            chk_run_err.Checked = sf.IsRUN_ERR_Mode_ON;
            // This must come after the list is filled, or no item could be selected.
            cmb_board.SelectedItem = sf.Boards;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            sf.ArduinoDir = txt_arduino_dir.Text;
            sf.Tmpdir = txt_tmp_dir.Text;
            sf.IsCAPTIALNAME = chk_capital.Checked;
            sf.IsCAPTIALYMXNAME = chk_allow_name.Checked;
            sf.IsRUN_ERR_Mode_ON = chk_run_err.Checked;
            sf.Boards = (ArduinoCommander.Boards)cmb_board.SelectedItem;

            // The fields are written before the save, so sf already holds the new values even if
            // saving throws.
            Utility.File.SavePrefrence(sf, Application.StartupPath + "\\tmp.pre");
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing to sf.
            this.Close();
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.lbl_arduino_dir = new System.Windows.Forms.Label();
            this.txt_arduino_dir = new System.Windows.Forms.TextBox();
            this.lbl_tmp_dir = new System.Windows.Forms.Label();
            this.txt_tmp_dir = new System.Windows.Forms.TextBox();
            this.chk_capital = new System.Windows.Forms.CheckBox();
            this.chk_allow_name = new System.Windows.Forms.CheckBox();
            this.chk_run_err = new System.Windows.Forms.CheckBox();
            this.lbl_run_err_tips = new System.Windows.Forms.Label();
            this.lbl_board = new System.Windows.Forms.Label();
            this.cmb_board = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_arduino_dir
            // 
            this.lbl_arduino_dir.Location = new System.Drawing.Point(12, 15);
            this.lbl_arduino_dir.Name = "lbl_arduino_dir";
            this.lbl_arduino_dir.Size = new System.Drawing.Size(150, 23);
            this.lbl_arduino_dir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_arduino_dir
            // 
            this.txt_arduino_dir.Location = new System.Drawing.Point(170, 15);
            this.txt_arduino_dir.Name = "txt_arduino_dir";
            this.txt_arduino_dir.Size = new System.Drawing.Size(330, 23);
            // 
            // lbl_tmp_dir
            // 
            this.lbl_tmp_dir.Location = new System.Drawing.Point(12, 45);
            this.lbl_tmp_dir.Name = "lbl_tmp_dir";
            this.lbl_tmp_dir.Size = new System.Drawing.Size(150, 23);
            this.lbl_tmp_dir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_tmp_dir
            // 
            this.txt_tmp_dir.Location = new System.Drawing.Point(170, 45);
            this.txt_tmp_dir.Name = "txt_tmp_dir";
            this.txt_tmp_dir.Size = new System.Drawing.Size(330, 23);
            // 
            // chk_capital
            // 
            this.chk_capital.Location = new System.Drawing.Point(170, 80);
            this.chk_capital.Name = "chk_capital";
            this.chk_capital.Size = new System.Drawing.Size(330, 24);
            // 
            // chk_allow_name
            // 
            this.chk_allow_name.Location = new System.Drawing.Point(170, 110);
            this.chk_allow_name.Name = "chk_allow_name";
            this.chk_allow_name.Size = new System.Drawing.Size(330, 24);
            // 
            // chk_run_err
            // 
            this.chk_run_err.Location = new System.Drawing.Point(170, 140);
            this.chk_run_err.Name = "chk_run_err";
            this.chk_run_err.Size = new System.Drawing.Size(330, 24);
            // 
            // lbl_run_err_tips
            // 
            this.lbl_run_err_tips.ForeColor = System.Drawing.Color.DarkBlue;
            this.lbl_run_err_tips.Location = new System.Drawing.Point(186, 166);
            this.lbl_run_err_tips.Name = "lbl_run_err_tips";
            this.lbl_run_err_tips.Size = new System.Drawing.Size(314, 40);
            // 
            // lbl_board
            // 
            this.lbl_board.Location = new System.Drawing.Point(12, 215);
            this.lbl_board.Name = "lbl_board";
            this.lbl_board.Size = new System.Drawing.Size(150, 23);
            this.lbl_board.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmb_board
            // 
            this.cmb_board.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_board.Location = new System.Drawing.Point(170, 215);
            this.cmb_board.Name = "cmb_board";
            this.cmb_board.Size = new System.Drawing.Size(250, 23);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(324, 255);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 27);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(420, 255);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 27);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmPreference
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(514, 295);
            this.Controls.Add(this.lbl_arduino_dir);
            this.Controls.Add(this.txt_arduino_dir);
            this.Controls.Add(this.lbl_tmp_dir);
            this.Controls.Add(this.txt_tmp_dir);
            this.Controls.Add(this.chk_capital);
            this.Controls.Add(this.chk_allow_name);
            this.Controls.Add(this.chk_run_err);
            this.Controls.Add(this.lbl_run_err_tips);
            this.Controls.Add(this.lbl_board);
            this.Controls.Add(this.cmb_board);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmPreference";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_arduino_dir;
        private System.Windows.Forms.TextBox txt_arduino_dir;
        private System.Windows.Forms.Label lbl_tmp_dir;
        private System.Windows.Forms.TextBox txt_tmp_dir;
        private System.Windows.Forms.CheckBox chk_capital;
        private System.Windows.Forms.CheckBox chk_allow_name;
        private System.Windows.Forms.CheckBox chk_run_err;
        private System.Windows.Forms.Label lbl_run_err_tips;
        private System.Windows.Forms.Label lbl_board;
        private System.Windows.Forms.ComboBox cmb_board;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
