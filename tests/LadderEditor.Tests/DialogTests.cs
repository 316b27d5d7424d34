/*
 * Drives the property, reset, pin-assignment, preference and version dialogs by setting their
 * controls by name and invoking their OK handlers. Each test then checks what landed in the
 * diagram grid or in the saved settings. Every test builds its own ComponentManager, so no diagram
 * is shared between tests, and inputs the dialogs should refuse are wrapped in UI.Answer with an
 * OK reply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seqduino;
using Seqduino.Core;
using Seqduino.Utility;
using Xunit;

namespace LadderEditor.Tests
{
    /// <summary>
    /// The dialogs, through their own handlers.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so UI.Main is called once before each one.
        /// </summary>
        public DialogTests()
        {
            UI.Main();
        }

        /// <summary>
        /// The grid is passed by ref, so the dialog writes into the same rows the test reads
        /// afterwards. The capital and xym flags go straight to the dialog's two name options.
        /// </summary>
        static frmComponent Properties(ComponentManager cm, int row, int column, bool capital = false, bool xym = false)
        {
            return new frmComponent(ref cm.Com, new RowColumn(row, column), capital, xym);
        }

        [Fact]
        public void Properties_store_an_a_contacts_name_pin_comment_and_pull_up()
        {
            var cm = new ComponentManager(2, 2);
            cm.AddComponents(new RowColumn(0, 0), Components.aSwitch, true);
            var frm = Properties(cm, 0, 0);
            UI.Get<TextBox>(frm, "txt_Name").Text = "X1";
            UI.Get<ComboBox>(frm, "cmb_arduinoport").SelectedItem = "2";
            UI.Get<TextBox>(frm, "txt_comment").Text = "start";
            UI.Get<CheckBox>(frm, "chk_usingpullup").Checked = true;
            // Unchecking chk_comment is expected to come back as IsCommentLinked false.
            UI.Get<CheckBox>(frm, "chk_comment").Checked = false;
            // button1_Click is the OK handler, and the stored values are read only after it runs.
            UI.Call(frm, "button1_Click", null, EventArgs.Empty);

            var c = cm.Com[0][0];
            Assert.Equal(Components.aSwitch, c.type);
            Assert.Equal("X1", c.name);
            Assert.Equal("2", c.Actual_Arduino_Port);
            Assert.Equal("start", c.comment);
            Assert.True(c.QinputPullUp);
            Assert.False(c.IsCommentLinked);
        }

        [Fact]
        public void Properties_refuse_a_bad_name_or_count()
        {
            var cm = new ComponentManager(1, 1);
            Diagrams.Part(cm, 0, 0, Components.timer, "T1", "None", "10");
            var frm = Properties(cm, 0, 0);
            UI.Get<TextBox>(frm, "txt_Name").Text = "A1";
            // Both attempts are refused: first A1 as a timer's name, then the count 1.5. Because
            // both are refused, the stored name T1 and count 10 stay unchanged.
            UI.Answer(DialogResult.OK, () => UI.Call(frm, "button1_Click", null, EventArgs.Empty));
            UI.Get<TextBox>(frm, "txt_Name").Text = "T2";
            UI.Get<TextBox>(frm, "txt_timer").Text = "1.5";
            UI.Answer(DialogResult.OK, () => UI.Call(frm, "button1_Click", null, EventArgs.Empty));
            Assert.Equal("T1", cm.Com[0][0].name);
            Assert.Equal("10", cm.Com[0][0].Time);
        }

        [Fact]
        public void Properties_follow_the_name_options()
        {
            var cm = new ComponentManager(1, 1);
            cm.AddComponents(new RowColumn(0, 0), Components.aSwitch, true);
            // With both name options on, typing y1 is expected to read back as Y1, while Q is not
            // accepted and empties the box.
            var name = UI.Get<TextBox>(Properties(cm, 0, 0, true, true), "txt_Name");
            name.Text = "y1";
            Assert.Equal("Y1", name.Text);
            name.Text = "Q";
            Assert.Equal("", name.Text);
        }

        [Fact]
        public void Reset_stores_the_counter_it_clears()
        {
            var cm = new ComponentManager(2, 2);
            Diagrams.Part(cm, 0, 1, Components.counter, "C1", "None", "3");
            Diagrams.Part(cm, 1, 1, Components.reset, "R1");
            // Choosing C1 stores the counter's name in the reset's Time field, the same field that
            // holds a timer's or counter's count.
            var frm = new frmReset(ref cm.Com, new RowColumn(1, 1));
            UI.Get<ComboBox>(frm, "cmb_counter").SelectedItem = "C1";
            UI.Call(frm, "button1_Click", null, EventArgs.Empty);
            Assert.Equal("C1", cm.Com[1][1].Time);
        }

        [Fact]
        public void Reset_offers_no_unnamed_counter_and_says_when_there_is_none()
        {
            var cm = new ComponentManager(2, 2);
            Diagrams.Part(cm, 1, 1, Components.reset, "R1");
            var frm = new frmReset(ref cm.Com, new RowColumn(1, 1));
            // When the grid has no counter at all, the label says so.
            Assert.Equal("The diagram has no counter.", UI.Get<Label>(frm, "lbl_msg").Text);

            // A counter placed without a name is left out of the list and the label explains why.
            // OK then leaves the reset's Time empty.
            cm.AddComponents(new RowColumn(0, 1), Components.counter, true);
            frm = new frmReset(ref cm.Com, new RowColumn(1, 1));
            Assert.Empty(UI.Get<ComboBox>(frm, "cmb_counter").Items);
            Assert.StartsWith("A counter without a name", UI.Get<Label>(frm, "lbl_msg").Text);
            UI.Call(frm, "button1_Click", null, EventArgs.Empty);
            Assert.Equal("", cm.Com[1][1].Time);
        }

        [Fact]
        public void Pin_assignment_marks_faults_and_writes_the_pin_into_every_cell_of_the_name()
        {
            var cm = new ComponentManager(2, 2);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1");
            Diagrams.Part(cm, 1, 0, Components.bSwitch, "X1");
            Diagrams.Part(cm, 0, 1, Components.Output, "Y1", "13");
            // The form receives the grid and the list of faulty cells. X1, whose cell (1, 0) is in
            // the list, gets an err_ label, while Y1, which has a pin and is not listed, gets
            // none.
            var frm = new frmPinAssign2(cm.Com, new List<RowColumn>() { new RowColumn(1, 0) });
            Assert.Equal("Pin assignment error", frm.Controls.Find("err_X1", true)[0].Text);
            Assert.Empty(frm.Controls.Find("err_Y1", true));

            ((ComboBox)frm.Controls.Find("cmb_X1", true)[0]).SelectedItem = "A0";
            // Choosing A0 once for the name X1 writes it into both X1 cells, the a contact and the
            // b contact alike, and leaves Y1's pin 13 alone.
            UI.Call(frm, "button1_Click", null, EventArgs.Empty);
            Assert.Equal("A0", cm.Com[0][0].Actual_Arduino_Port);
            Assert.Equal("A0", cm.Com[1][0].Actual_Arduino_Port);
            Assert.Equal("13", cm.Com[0][1].Actual_Arduino_Port);
        }

        [Fact]
        public void Preference_saves_the_settings_that_the_main_window_reads_back()
        {
            // The save is expected to write tmp.pre beside the program. The finally block deletes
            // it so that other tests do not start with it.
            string path = Application.StartupPath + "\\tmp.pre";
            try
            {
                // QSummaryShow is set only on the settings passed in, so reading it back as true
                // shows that it carried through the save.
                var frm = new frmPreference(new SettingFiles() { QSummaryShow = true });
                UI.Get<TextBox>(frm, "txt_arduino_dir").Text = "/opt/arduino/";
                UI.Get<TextBox>(frm, "txt_tmp_dir").Text = "/tmp/";
                UI.Get<CheckBox>(frm, "chk_capital").Checked = true;
                UI.Get<CheckBox>(frm, "chk_run_err").Checked = true;
                UI.Get<ComboBox>(frm, "cmb_board").SelectedItem = ArduinoCommander.Boards.Arduino_Nano;
                UI.Call(frm, "button1_Click", null, EventArgs.Empty);

                // The settings are read from the main window after UI.Main is called again.
                // IsCAPTIALYMXNAME was never checked, so it must read false.
                var sf = UI.Get<SettingFiles>(UI.Main(), "sf");
                Assert.Equal("/opt/arduino/", sf.ArduinoDir);
                Assert.Equal("/tmp/", sf.Tmpdir);
                Assert.True(sf.IsCAPTIALNAME);
                Assert.False(sf.IsCAPTIALYMXNAME);
                Assert.True(sf.IsRUN_ERR_Mode_ON);
                Assert.True(sf.QSummaryShow);
                Assert.Equal(ArduinoCommander.Boards.Arduino_Nano, sf.Boards);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void Version_shows_the_programs_version()
        {
            // Passing true also shows the OK button. The version label is "Version " followed by
            // the program's version.
            var frm = new frmSplashScreen(true);
            Assert.Equal("Version 1.0.0", UI.Get<Label>(frm, "lbl_version").Text);
        }
    }
}
