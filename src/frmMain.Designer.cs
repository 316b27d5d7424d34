using Seqduino.Properties;

namespace Seqduino
{
    partial class frmMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btn_new = new System.Windows.Forms.ToolStripButton();
            this.btn_open = new System.Windows.Forms.ToolStripButton();
            this.btn_save = new System.Windows.Forms.ToolStripButton();
            this.btn_save_as = new System.Windows.Forms.ToolStripButton();
            this.btn_Print = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_undo = new System.Windows.Forms.ToolStripButton();
            this.btn_redo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_run = new System.Windows.Forms.ToolStripButton();
            this.btn_debug = new System.Windows.Forms.ToolStripButton();
            this.cmb_port = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_view_source = new System.Windows.Forms.ToolStripButton();
            this.btn_assign = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_pointer = new System.Windows.Forms.ToolStripButton();
            this.btn_a = new System.Windows.Forms.ToolStripButton();
            this.btn_b = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_out = new System.Windows.Forms.ToolStripButton();
            this.btn_timer = new System.Windows.Forms.ToolStripButton();
            this.btn_counter = new System.Windows.Forms.ToolStripButton();
            this.btn_reset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_wire = new System.Windows.Forms.ToolStripButton();
            this.btn_or = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_config = new System.Windows.Forms.ToolStripButton();
            this.btn_version = new System.Windows.Forms.ToolStripButton();
            this.btn_Theme = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbl_status = new System.Windows.Forms.ToolStripStatusLabel();
            this.pb_status = new System.Windows.Forms.ToolStripProgressBar();
            this.btn_summary = new System.Windows.Forms.ToolStripDropDownButton();
            this.lbl_rc = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_property = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_delete_component = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_delete_up_or = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_delete_down_or = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_add_row = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_add_row_below = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_delete_row = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_add_column = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_add_column_right = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_delete_column = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_sync_comment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_copy_as_image = new System.Windows.Forms.ToolStripMenuItem();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowItemReorder = true;
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_new,
            this.btn_open,
            this.btn_save,
            this.btn_save_as,
            this.btn_Print,
            this.toolStripSeparator8,
            this.btn_undo,
            this.btn_redo,
            this.toolStripSeparator1,
            this.btn_run,
            this.btn_debug,
            this.cmb_port,
            this.toolStripSeparator13,
            this.btn_view_source,
            this.btn_assign,
            this.toolStripSeparator2,
            this.btn_pointer,
            this.btn_a,
            this.btn_b,
            this.toolStripSeparator3,
            this.btn_out,
            this.btn_timer,
            this.btn_counter,
            this.btn_reset,
            this.toolStripSeparator4,
            this.btn_wire,
            this.btn_or,
            this.toolStripSeparator9,
            this.btn_delete,
            this.toolStripSeparator10,
            this.btn_config,
            this.btn_version,
            this.btn_Theme});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // btn_new
            // 
            resources.ApplyResources(this.btn_new, "btn_new");
            this.btn_new.BackColor = System.Drawing.Color.Transparent;
            this.btn_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_new.Name = "btn_new";
            this.btn_new.Click += new System.EventHandler(this.btn_new_Click);
            // 
            // btn_open
            // 
            resources.ApplyResources(this.btn_open, "btn_open");
            this.btn_open.BackColor = System.Drawing.Color.Transparent;
            this.btn_open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_open.Name = "btn_open";
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // btn_save
            // 
            resources.ApplyResources(this.btn_save, "btn_save");
            this.btn_save.BackColor = System.Drawing.Color.Transparent;
            this.btn_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_save.Name = "btn_save";
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_save_as
            // 
            resources.ApplyResources(this.btn_save_as, "btn_save_as");
            this.btn_save_as.BackColor = System.Drawing.Color.Transparent;
            this.btn_save_as.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_save_as.Name = "btn_save_as";
            this.btn_save_as.Click += new System.EventHandler(this.btn_save_as_Click);
            // 
            // btn_Print
            // 
            resources.ApplyResources(this.btn_Print, "btn_Print");
            this.btn_Print.BackColor = System.Drawing.Color.Transparent;
            this.btn_Print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // toolStripSeparator8
            // 
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // btn_undo
            // 
            resources.ApplyResources(this.btn_undo, "btn_undo");
            this.btn_undo.BackColor = System.Drawing.Color.Transparent;
            this.btn_undo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_undo.Name = "btn_undo";
            this.btn_undo.Click += new System.EventHandler(this.btn_undo_Click);
            // 
            // btn_redo
            // 
            resources.ApplyResources(this.btn_redo, "btn_redo");
            this.btn_redo.BackColor = System.Drawing.Color.Transparent;
            this.btn_redo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_redo.Name = "btn_redo";
            this.btn_redo.Click += new System.EventHandler(this.btn_redo_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // btn_run
            // 
            resources.ApplyResources(this.btn_run, "btn_run");
            this.btn_run.BackColor = System.Drawing.Color.Transparent;
            this.btn_run.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_run.Name = "btn_run";
            this.btn_run.Click += new System.EventHandler(this.btn_run_Click);
            // 
            // btn_debug
            // 
            resources.ApplyResources(this.btn_debug, "btn_debug");
            this.btn_debug.BackColor = System.Drawing.Color.Transparent;
            this.btn_debug.CheckOnClick = true;
            this.btn_debug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_debug.Name = "btn_debug";
            this.btn_debug.Click += new System.EventHandler(this.btn_debug_Click);
            // 
            // cmb_port
            // 
            resources.ApplyResources(this.cmb_port, "cmb_port");
            this.cmb_port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_port.DropDownWidth = 160;
            this.cmb_port.Name = "cmb_port";
            this.cmb_port.DropDown += new System.EventHandler(this.cmb_port_DropDown);
            // 
            // toolStripSeparator13
            // 
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // btn_view_source
            // 
            resources.ApplyResources(this.btn_view_source, "btn_view_source");
            this.btn_view_source.BackColor = System.Drawing.Color.Transparent;
            this.btn_view_source.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_view_source.Name = "btn_view_source";
            this.btn_view_source.Click += new System.EventHandler(this.btn_view_source_Click);
            // 
            // btn_assign
            // 
            resources.ApplyResources(this.btn_assign, "btn_assign");
            this.btn_assign.BackColor = System.Drawing.Color.Transparent;
            this.btn_assign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_assign.Name = "btn_assign";
            this.btn_assign.Click += new System.EventHandler(this.btn_assign_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // btn_pointer
            // 
            resources.ApplyResources(this.btn_pointer, "btn_pointer");
            this.btn_pointer.BackColor = System.Drawing.Color.Transparent;
            this.btn_pointer.CheckOnClick = true;
            this.btn_pointer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_pointer.Name = "btn_pointer";
            this.btn_pointer.Click += new System.EventHandler(this.btn_pointer_Click);
            // 
            // btn_a
            // 
            resources.ApplyResources(this.btn_a, "btn_a");
            this.btn_a.BackColor = System.Drawing.Color.Transparent;
            this.btn_a.CheckOnClick = true;
            this.btn_a.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_a.Name = "btn_a";
            this.btn_a.Click += new System.EventHandler(this.btn_a_Click);
            // 
            // btn_b
            // 
            resources.ApplyResources(this.btn_b, "btn_b");
            this.btn_b.BackColor = System.Drawing.Color.Transparent;
            this.btn_b.CheckOnClick = true;
            this.btn_b.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_b.Name = "btn_b";
            this.btn_b.Click += new System.EventHandler(this.btn_b_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // btn_out
            // 
            resources.ApplyResources(this.btn_out, "btn_out");
            this.btn_out.BackColor = System.Drawing.Color.Transparent;
            this.btn_out.CheckOnClick = true;
            this.btn_out.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_out.Name = "btn_out";
            this.btn_out.Click += new System.EventHandler(this.btn_out_Click);
            // 
            // btn_timer
            // 
            resources.ApplyResources(this.btn_timer, "btn_timer");
            this.btn_timer.BackColor = System.Drawing.Color.Transparent;
            this.btn_timer.CheckOnClick = true;
            this.btn_timer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_timer.Name = "btn_timer";
            this.btn_timer.Click += new System.EventHandler(this.btn_timer_Click);
            // 
            // btn_counter
            // 
            resources.ApplyResources(this.btn_counter, "btn_counter");
            this.btn_counter.BackColor = System.Drawing.Color.Transparent;
            this.btn_counter.CheckOnClick = true;
            this.btn_counter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_counter.Name = "btn_counter";
            this.btn_counter.Click += new System.EventHandler(this.btn_counter_Click);
            // 
            // btn_reset
            // 
            resources.ApplyResources(this.btn_reset, "btn_reset");
            this.btn_reset.BackColor = System.Drawing.Color.Transparent;
            this.btn_reset.CheckOnClick = true;
            this.btn_reset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // btn_wire
            // 
            resources.ApplyResources(this.btn_wire, "btn_wire");
            this.btn_wire.BackColor = System.Drawing.Color.Transparent;
            this.btn_wire.CheckOnClick = true;
            this.btn_wire.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_wire.Name = "btn_wire";
            this.btn_wire.Click += new System.EventHandler(this.btn_wire_Click);
            // 
            // btn_or
            // 
            resources.ApplyResources(this.btn_or, "btn_or");
            this.btn_or.BackColor = System.Drawing.Color.Transparent;
            this.btn_or.CheckOnClick = true;
            this.btn_or.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_or.Name = "btn_or";
            this.btn_or.Click += new System.EventHandler(this.btn_or_Click);
            // 
            // toolStripSeparator9
            // 
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // btn_delete
            // 
            resources.ApplyResources(this.btn_delete, "btn_delete");
            this.btn_delete.BackColor = System.Drawing.Color.Transparent;
            this.btn_delete.CheckOnClick = true;
            this.btn_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // toolStripSeparator10
            // 
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // btn_config
            // 
            resources.ApplyResources(this.btn_config, "btn_config");
            this.btn_config.BackColor = System.Drawing.Color.Transparent;
            this.btn_config.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_config.Name = "btn_config";
            this.btn_config.Click += new System.EventHandler(this.btn_config_Click);
            // 
            // btn_version
            // 
            resources.ApplyResources(this.btn_version, "btn_version");
            this.btn_version.BackColor = System.Drawing.Color.Transparent;
            this.btn_version.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.btn_version.Name = "btn_version";
            this.btn_version.Click += new System.EventHandler(this.btn_version_Click);
            // 
            // btn_Theme
            // 
            resources.ApplyResources(this.btn_Theme, "btn_Theme");
            this.btn_Theme.BackColor = System.Drawing.Color.LightGray;
            this.btn_Theme.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_Theme.Name = "btn_Theme";
            this.btn_Theme.Click += new System.EventHandler(this.btn_Theme_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.DimGray;
            this.panel1.Controls.Add(this.picMain);
            this.panel1.Name = "panel1";
            // 
            // picMain
            // 
            resources.ApplyResources(this.picMain, "picMain");
            this.picMain.Name = "picMain";
            this.picMain.TabStop = false;
            this.picMain.Click += new System.EventHandler(this.picMain_Click);
            this.picMain.DoubleClick += new System.EventHandler(this.picMain_DoubleClick);
            this.picMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMain_MouseDown);
            this.picMain.MouseLeave += new System.EventHandler(this.picMain_MouseLeave);
            this.picMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMain_MouseMove);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_status,
            this.pb_status,
            this.btn_summary,
            this.lbl_rc});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Name = "statusStrip1";
            // 
            // lbl_status
            // 
            this.lbl_status.ForeColor = System.Drawing.Color.White;
            this.lbl_status.Name = "lbl_status";
            resources.ApplyResources(this.lbl_status, "lbl_status");
            // 
            // pb_status
            // 
            this.pb_status.Name = "pb_status";
            resources.ApplyResources(this.pb_status, "pb_status");
            // 
            // btn_summary
            // 
            this.btn_summary.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btn_summary.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btn_summary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_summary.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btn_summary, "btn_summary");
            this.btn_summary.Name = "btn_summary";
            this.btn_summary.ShowDropDownArrow = false;
            this.btn_summary.Click += new System.EventHandler(this.btn_summary_Click);
            // 
            // lbl_rc
            // 
            this.lbl_rc.ForeColor = System.Drawing.Color.White;
            this.lbl_rc.Name = "lbl_rc";
            resources.ApplyResources(this.lbl_rc, "lbl_rc");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_property,
            this.menu_delete_component,
            this.toolStripSeparator5,
            this.menu_delete_up_or,
            this.menu_delete_down_or,
            this.toolStripSeparator6,
            this.menu_add_row,
            this.menu_add_row_below,
            this.menu_delete_row,
            this.toolStripSeparator7,
            this.menu_add_column,
            this.menu_add_column_right,
            this.menu_delete_column,
            this.toolStripSeparator11,
            this.menu_sync_comment,
            this.toolStripSeparator12,
            this.menu_copy_as_image});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // menu_property
            // 
            resources.ApplyResources(this.menu_property, "menu_property");
            this.menu_property.Name = "menu_property";
            this.menu_property.Click += new System.EventHandler(this.menu_property_Click);
            // 
            // menu_delete_component
            // 
            resources.ApplyResources(this.menu_delete_component, "menu_delete_component");
            this.menu_delete_component.Name = "menu_delete_component";
            this.menu_delete_component.Click += new System.EventHandler(this.menu_delete_component_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menu_delete_up_or
            // 
            resources.ApplyResources(this.menu_delete_up_or, "menu_delete_up_or");
            this.menu_delete_up_or.Name = "menu_delete_up_or";
            this.menu_delete_up_or.Click += new System.EventHandler(this.menu_delete_up_or_Click);
            // 
            // menu_delete_down_or
            // 
            resources.ApplyResources(this.menu_delete_down_or, "menu_delete_down_or");
            this.menu_delete_down_or.Name = "menu_delete_down_or";
            this.menu_delete_down_or.Click += new System.EventHandler(this.menu_delete_down_or_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // menu_add_row
            // 
            resources.ApplyResources(this.menu_add_row, "menu_add_row");
            this.menu_add_row.Name = "menu_add_row";
            this.menu_add_row.Click += new System.EventHandler(this.menu_add_row_Click);
            // 
            // menu_add_row_below
            // 
            resources.ApplyResources(this.menu_add_row_below, "menu_add_row_below");
            this.menu_add_row_below.Name = "menu_add_row_below";
            this.menu_add_row_below.Click += new System.EventHandler(this.menu_add_row_below_Click);
            // 
            // menu_delete_row
            // 
            resources.ApplyResources(this.menu_delete_row, "menu_delete_row");
            this.menu_delete_row.Name = "menu_delete_row";
            this.menu_delete_row.Click += new System.EventHandler(this.menu_delete_row_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // menu_add_column
            // 
            resources.ApplyResources(this.menu_add_column, "menu_add_column");
            this.menu_add_column.Name = "menu_add_column";
            this.menu_add_column.Click += new System.EventHandler(this.menu_add_column_Click);
            // 
            // menu_add_column_right
            // 
            resources.ApplyResources(this.menu_add_column_right, "menu_add_column_right");
            this.menu_add_column_right.Name = "menu_add_column_right";
            this.menu_add_column_right.Click += new System.EventHandler(this.menu_add_column_right_Click);
            // 
            // menu_delete_column
            // 
            resources.ApplyResources(this.menu_delete_column, "menu_delete_column");
            this.menu_delete_column.Name = "menu_delete_column";
            this.menu_delete_column.Click += new System.EventHandler(this.menu_delete_column_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // menu_sync_comment
            // 
            this.menu_sync_comment.Name = "menu_sync_comment";
            resources.ApplyResources(this.menu_sync_comment, "menu_sync_comment");
            this.menu_sync_comment.Click += new System.EventHandler(this.menu_sync_comment_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // menu_copy_as_image
            // 
            this.menu_copy_as_image.Name = "menu_copy_as_image";
            resources.ApplyResources(this.menu_copy_as_image, "menu_copy_as_image");
            this.menu_copy_as_image.Click += new System.EventHandler(this.menu_copy_as_image_Click);
            // 
            // ofd
            // 
            resources.ApplyResources(this.ofd, "ofd");
            // 
            // sfd
            // 
            resources.ApplyResources(this.sfd, "sfd");
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.GrayText;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btn_new;
        private System.Windows.Forms.ToolStripButton btn_open;
        private System.Windows.Forms.ToolStripButton btn_save;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btn_run;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btn_out;
        private System.Windows.Forms.ToolStripButton btn_timer;
        private System.Windows.Forms.ToolStripButton btn_b;
        private System.Windows.Forms.ToolStripButton btn_a;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btn_wire;
        private System.Windows.Forms.ToolStripButton btn_or;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripComboBox cmb_port;
        private System.Windows.Forms.PictureBox picMain;
        private System.Windows.Forms.ToolStripButton btn_assign;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menu_property;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menu_delete_up_or;
        private System.Windows.Forms.ToolStripMenuItem menu_delete_down_or;
        private System.Windows.Forms.ToolStripMenuItem menu_delete_component;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menu_add_row;
        private System.Windows.Forms.ToolStripMenuItem menu_delete_row;
        private System.Windows.Forms.ToolStripMenuItem menu_add_column;
        private System.Windows.Forms.ToolStripMenuItem menu_delete_column;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.ToolStripButton btn_pointer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btn_config;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton btn_version;
        private System.Windows.Forms.ToolStripButton btn_Print;
        private System.Windows.Forms.ToolStripMenuItem menu_add_row_below;
        private System.Windows.Forms.ToolStripMenuItem menu_add_column_right;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lbl_status;
        private System.Windows.Forms.ToolStripProgressBar pb_status;
        private System.Windows.Forms.ToolStripButton btn_delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btn_view_source;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem menu_sync_comment;
        private System.Windows.Forms.ToolStripButton btn_Theme;
        private System.Windows.Forms.ToolStripButton btn_counter;
        private System.Windows.Forms.ToolStripButton btn_reset;
        private System.Windows.Forms.ToolStripDropDownButton btn_summary;
        private System.Windows.Forms.ToolStripStatusLabel lbl_rc;
        private System.Windows.Forms.ToolStripButton btn_debug;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem menu_copy_as_image;
        private System.Windows.Forms.ToolStripButton btn_save_as;
        private System.Windows.Forms.ToolStripButton btn_undo;
        private System.Windows.Forms.ToolStripButton btn_redo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
    }
}
