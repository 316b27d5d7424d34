/*
 * Checks the Arduino sketch that ArduinoCodeMaker.GetCode builds from a diagram, the diagram
 * checks frmMain runs before showing source, and the upload and debug paths. Source and upload
 * text are read from the last frmViewSource in OpenForms, and Dispose closes them all after each
 * test so the next test sees only its own. Board gives each upload test the stub Arduino folder, a
 * fresh temp folder whose name contains a space, and a selected fake serial port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Seqduino;
using Seqduino.Core;
using Xunit;

namespace LadderEditor.Tests
{
    /// <summary>
    /// The checks, the sketch, the upload and debug mode.
    /// </summary>
    public class SketchTests : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after each test. ToList copies the forms first because closing one
        /// removes it from Application.OpenForms while that collection is being walked.
        /// </summary>
        public void Dispose()
        {
            foreach (var f in Application.OpenForms.OfType<frmViewSource>().ToList())
            {
                f.Close();
            }
        }

        /// <summary>
        /// Last throws when no frmViewSource is open.
        /// </summary>
        static string Shown()
        {
            return Application.OpenForms.OfType<frmViewSource>().Last().txt;
        }

        [Fact]
        public void A_contact_reads_its_pin_and_drives_the_output()
        {
            var cm = new ComponentManager(2, 2);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            Diagrams.Part(cm, 0, 1, Components.Output, "Y1", "13");
            // X2 is set to OUT yet is still expected to be read with digitalRead. Y1 appears in
            // two rows but must be declared once.
            Diagrams.Part(cm, 1, 0, Components.aSwitch, "X2", "4").portDirection = PortDirection.OUT;
            Diagrams.Part(cm, 1, 1, Components.Output, "Y1", "13");
            string code = ArduinoCodeMaker.GetCode(cm);
            Assert.Contains("#define X1 (digitalRead(2))", code);
            Assert.Contains("#define X2 (digitalRead(4))", code);
            Assert.Single(Regex.Matches(code, "int Y1 = 0;"));
            Assert.Contains("pinMode(2, INPUT);", code);
            Assert.Contains("Y1 = X1;", code);
            Assert.Contains("digitalWrite(13, Y1);", code);
        }

        [Fact]
        public void A_timers_contact_reads_its_done_flag()
        {
            var cm = new ComponentManager(2, 2);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            Diagrams.Part(cm, 0, 1, Components.timer, "T1", "None", "10");
            Diagrams.Part(cm, 1, 0, Components.aSwitch, "T1");
            Diagrams.Part(cm, 1, 1, Components.Output, "Y1", "13");
            string code = ArduinoCodeMaker.GetCode(cm);
            // A contact named after the timer reads __T1, while the timer compares its count _T1
            // with its preset, 10.
            Assert.Contains("Y1 = __T1;", code);
            Assert.Contains("if(_T1 == 10)", code);
        }

        [Fact]
        public void A_reset_clears_the_counter_it_names()
        {
            var cm = new ComponentManager(2, 2);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            Diagrams.Part(cm, 0, 1, Components.counter, "C1", "None", "3");
            Diagrams.Part(cm, 1, 0, Components.bSwitch, "X2", "3");
            Diagrams.Part(cm, 1, 1, Components.reset, "R1", "None", "C1");
            string code = ArduinoCodeMaker.GetCode(cm);
            // The b contact X2 is negated. The reset whose Time names C1 clears both of C1's
            // variables, and the counter compares _C1 with its preset, 3.
            Assert.Contains("R1 = !X2;", code);
            Assert.Contains("if(R1){ __C1 = 0;\n _C1 = 0;", code);
            Assert.Contains("if(_C1 == 3)", code);

            // A diagram with no counter and no reset leaves out the DoCount and ResetSW code.
            code = ArduinoCodeMaker.GetCode(Diagrams.OrRung());
            Assert.DoesNotContain("DoCount", code);
            Assert.DoesNotContain("ResetSW", code);
        }

        [Fact]
        public void A_count_that_is_not_a_number_is_refused()
        {
            var cm = new ComponentManager(1, 2);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            // 1s is not a number, so GetCode sets the ref flag and the returned text names T1.
            Diagrams.Part(cm, 0, 1, Components.timer, "T1", "None", "1s");
            bool err = false;
            string text = ArduinoCodeMaker.GetCode(cm, ref err);
            Assert.True(err);
            Assert.Contains("T1", text);
        }

        [Fact]
        public void View_source_shows_the_sketch()
        {
            var f = UI.Main();
            UI.Set(f, "cm", Diagrams.OrRung());
            UI.Call(f, "btn_view_source_Click", null, EventArgs.Empty);
            // The two contacts joined by the or become one bracketed || term.
            Assert.Contains("Y1 = ( X1 || X2 );", Shown());
        }

        [Fact]
        public void View_source_shows_each_checks_message_instead()
        {
            var f = UI.Main();
            var cm = Diagrams.OrRung();
            // Four faults, each shown instead of the sketch. The first is an unnamed part.
            cm.Com[1][0].name = "";
            UI.Set(f, "cm", cm);
            UI.Call(f, "btn_view_source_Click", null, EventArgs.Empty);
            Assert.StartsWith("These parts have no name", Shown());

            // With the or cleared, X2 at (1, 0) has an open end and is reported as (2, 1),
            // counting from 1.
            cm = Diagrams.OrRung();
            cm.Or.Clear();
            UI.Set(f, "cm", cm);
            UI.Call(f, "btn_view_source_Click", null, EventArgs.Empty);
            Assert.Contains("(2, 1)", Shown());
            Assert.StartsWith("These parts have a terminal that is not connected", Shown());

            // The reset R1 names no counter in its Time.
            cm = Diagrams.OrRung();
            Diagrams.Part(cm, 1, 1, Components.wire, "");
            Diagrams.Part(cm, 1, 2, Components.reset, "R1");
            UI.Set(f, "cm", cm);
            UI.Call(f, "btn_view_source_Click", null, EventArgs.Empty);
            Assert.StartsWith("These resets have no counter", Shown());

            // Y2 replaces the wire at (0, 1), so Y1 at (0, 2) stands after an output.
            cm = Diagrams.OrRung();
            Diagrams.Part(cm, 0, 1, Components.Output, "Y2", "12");
            UI.Set(f, "cm", cm);
            UI.Call(f, "btn_view_source_Click", null, EventArgs.Empty);
            Assert.StartsWith("A part stands after an output", Shown());
        }

        [Fact]
        public void A_contact_bridged_by_a_wire_between_two_ors_is_shorted()
        {
            var cm = new ComponentManager(2, 3);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            Diagrams.Part(cm, 0, 1, Components.aSwitch, "X2", "3");
            Diagrams.Part(cm, 0, 2, Components.Output, "Y1", "13");
            Diagrams.Part(cm, 1, 0, Components.aSwitch, "X3", "4");
            Diagrams.Part(cm, 1, 1, Components.wire, "");
            cm.AddOr(new RowColumn(0, 0), new RowColumn(1, 0));
            cm.AddOr(new RowColumn(0, 1), new RowColumn(1, 1));
            // The wire at (1, 1) joins both ends of X2 through the two ors, so X2 is reported as
            // (1, 2), counting from 1. X1 has X3 in parallel rather than a wire, so it is not
            // reported.
            string shorted = new NetListGenerator(cm.Com).GetShortComponents(cm.Or);
            Assert.Contains("(1, 2)", shorted);
            Assert.Contains("X2", shorted);
            Assert.DoesNotContain("X1", shorted);
        }

        [Fact]
        public void Pin_faults_are_a_missing_pin_and_two_names_on_one_pin()
        {
            var f = UI.Main();
            var cm = Diagrams.OrRung();
            UI.Set(f, "cm", cm);
            var err = new List<RowColumn>();
            // IsErr fills the list with faulty cells, and OrRung as built has none.
            Assert.False((bool)UI.Call(f, "IsErr", err));

            // Giving X2 pin 2, the same pin as X1, flags X2's cell.
            cm.Com[1][0].Actual_Arduino_Port = "2";
            Assert.True((bool)UI.Call(f, "IsErr", err));
            Assert.Equal(new RowColumn(1, 0), Assert.Single(err));

            err.Clear();
            // A pin of None flags the same cell.
            cm.Com[1][0].Actual_Arduino_Port = "None";
            Assert.True((bool)UI.Call(f, "IsErr", err));
            Assert.Equal(new RowColumn(1, 0), Assert.Single(err));
        }

        /// <summary>
        /// Gives the form the stub Arduino folder five levels above the test output, a fresh temp
        /// folder ending in / and /dev/ttyUSB_COM3 as the selected port, with the summary on.
        /// </summary>
        static frmMain Board(ComponentManager cm)
        {
            var f = UI.Main();
            UI.Set(f, "cm", cm);
            var sf = UI.Get<Seqduino.Utility.SettingFiles>(f, "sf");
            sf.ArduinoDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/"));
            sf.Tmpdir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + " sketches") + "/";
            sf.QSummaryShow = true;
            Directory.CreateDirectory(sf.Tmpdir);
            var port = UI.Get<ToolStripComboBox>(f, "cmb_port");
            port.Items.Add("/dev/ttyUSB_COM3");
            port.SelectedIndex = port.Items.Count - 1;
            return f;
        }

        [Fact]
        public void Run_writes_the_sketch_and_uploads_it_to_the_port()
        {
            var cm = new ComponentManager(4, 3);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            Diagrams.Part(cm, 0, 1, Components.wire, "");
            Diagrams.Part(cm, 0, 2, Components.Output, "Y1", "13");
            cm.AddOr(new RowColumn(2, 0), new RowColumn(3, 0));
            cm.AddOr(new RowColumn(0, 1), new RowColumn(1, 1));
            var f = Board(cm);
            var sf = UI.Get<Seqduino.Utility.SettingFiles>(f, "sf");
            cm.Com[0][0].Actual_Arduino_Port = "None";
            // With X1's pin back at None, the run stops on the pin fault and, answered Cancel,
            // writes no tmp.ino.
            UI.Answer(DialogResult.Cancel, () => UI.Call(f, "btn_run_Click", null, EventArgs.Empty));
            Assert.False(File.Exists(sf.Tmpdir + "tmp.ino"));

            cm.Com[0][0].Actual_Arduino_Port = "2";
            // With the pin restored, the run writes __stmp/__stmp.ino and tmp.ino under the temp
            // folder.
            UI.Answer(DialogResult.OK, () => UI.Call(f, "btn_run_Click", null, EventArgs.Empty));
            Assert.Contains("Y1 = X1;", File.ReadAllText(sf.Tmpdir + "__stmp/__stmp.ino"));
            Assert.True(File.Exists(sf.Tmpdir + "tmp.ino"));
            // Afterwards the grid has 2 rows and no ors, and the upload text names the port COM3.
            Assert.Equal(2, UI.Cm(f).Com.Count);
            Assert.Empty(UI.Cm(f).Or);
            Assert.Contains("Port: COM3", Shown());
            Assert.Contains("Uploading...", Shown());

            // A shell script named arduino.exe, made executable with chmod, writes 100000 w
            // characters to standard error before printing Uploading... Aimed at it with the
            // summary off, UploadDrawing returns false.
            File.WriteAllText(sf.Tmpdir + "arduino.exe", "#!/bin/sh\nhead -c 100000 /dev/zero | tr '\\0' w >&2\necho Uploading...\n");
            Process.Start("chmod", "+x \"" + sf.Tmpdir + "arduino.exe\"").WaitForExit();
            sf.ArduinoDir = sf.Tmpdir;
            sf.QSummaryShow = false;
            Assert.False((bool)UI.Call(f, "UploadDrawing", false, false, 1000));
        }

        [Fact]
        public void Debug_mode_uploads_the_debug_sketch_and_colours_what_the_board_reports()
        {
            var cm = new ComponentManager(2, 5);
            Diagrams.Part(cm, 0, 0, Components.aSwitch, "X0", "2");
            Diagrams.Part(cm, 0, 1, Components.aSwitch, "X1", "3");
            Diagrams.Part(cm, 0, 2, Components.wire, "");
            Diagrams.Part(cm, 0, 3, Components.wire, "");
            Diagrams.Part(cm, 0, 4, Components.Output, "Y0", "13");
            Diagrams.Part(cm, 1, 0, Components.aSwitch, "X2", "4");
            Diagrams.Part(cm, 1, 1, Components.wire, "");
            cm.AddOr(new RowColumn(0, 1), new RowColumn(1, 1));
            var f = Board(cm);
            var sf = UI.Get<Seqduino.Utility.SettingFiles>(f, "sf");
            string arduino = sf.ArduinoDir;
            sf.ArduinoDir = sf.Tmpdir;
            // Aimed at the temp folder, which has no Arduino program, the debug upload returns
            // true and its box is answered OK. Aimed back at the stubs it returns false, and
            // tmp.ino then holds the debug sketch.
            UI.Answer(DialogResult.OK, () => Assert.True((bool)UI.Call(f, "UploadDrawing", true, false, 1000)));
            sf.ArduinoDir = arduino;
            Assert.False((bool)UI.Call(f, "UploadDrawing", true, false, 1000));
            Assert.Contains("debug_print();", File.ReadAllText(sf.Tmpdir + "tmp.ino"));

            // The report is framed by & and # and lists name,value pairs: X0 0, X1 1, X2 0, Y0 1.
            UI.Call(f, "ReportSerialPortData", "&X0,0,X1,1,X2,0,Y0,1#\r\n");
            var image = (Bitmap)UI.Get<PictureBox>(f, "picMain").Image;
            // Red is expected on X1 at (0, 1), on the wire at (0, 3), on the wire at (1, 1) and at
            // the corner x 340, y 120 where the or meets. DeepSkyBlue is expected on X2 at (1, 0),
            // which reported 0.
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(40 + 150 + 60, 45).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(40 + 450 + 75, 60).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(40 + 150 + 75, 180).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(40 + 300, 120).ToArgb());
            Assert.Equal(Color.DeepSkyBlue.ToArgb(), image.GetPixel(40 + 30, 180).ToArgb());
            Assert.Equal("Debugging", UI.Get<ToolStripStatusLabel>(f, "lbl_rc").Text);
        }
    }
}
