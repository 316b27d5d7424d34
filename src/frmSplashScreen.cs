/*
 * Builds a fixed-size white dialog that shows the program's name, its version and a link text
 * taken from resources. The constructor can fill the labels only after InitializeComponent,
 * because that is where they are created. The OK button appears only when IsVersionInfo is true.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Seqduino
{
    /// <summary>
    /// バージョン情報
    /// Shows the program's name and version; IsVersionInfo shows the button that closes it.
    /// </summary>
    public class frmSplashScreen : Form
    {
        public frmSplashScreen(bool IsVersionInfo)
        {
            InitializeComponent();

            lbl_name.Text = Application.ProductName;
            lbl_version.Text = "Version " + Application.ProductVersion;
            // Each key in the invariant-culture resource set that starts with linkto overwrites
            // the link label. When several keys match, the last one enumerated wins, and when none
            // match the label stays empty.
            foreach (DictionaryEntry item in frmMain.rm.GetResourceSet(CultureInfo.InvariantCulture, true, true))
            {
                if (item.Key.ToString().StartsWith("linkto"))
                {
                    lbl_link.Text = item.Value.ToString();
                }
            }
            button1.Text = frmMain.rm.GetString("OK");
            button1.Visible = IsVersionInfo;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.lbl_name = new System.Windows.Forms.Label();
            this.lbl_version = new System.Windows.Forms.Label();
            this.lbl_link = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_name
            // 
            this.lbl_name.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 16F, System.Drawing.FontStyle.Bold);
            this.lbl_name.Location = new System.Drawing.Point(12, 15);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(356, 35);
            // 
            // lbl_version
            // 
            this.lbl_version.Location = new System.Drawing.Point(12, 55);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Size = new System.Drawing.Size(356, 23);
            // 
            // lbl_link
            // 
            this.lbl_link.Location = new System.Drawing.Point(12, 80);
            this.lbl_link.Name = "lbl_link";
            this.lbl_link.Size = new System.Drawing.Size(356, 23);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(288, 115);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 27);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmSplashScreen
            // 
            this.AcceptButton = this.button1;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(380, 155);
            this.Controls.Add(this.lbl_name);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.lbl_link);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSplashScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_name;
        private System.Windows.Forms.Label lbl_version;
        private System.Windows.Forms.Label lbl_link;
        private System.Windows.Forms.Button button1;
    }
}
