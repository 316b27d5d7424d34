/*
 * Drives the main form through reflection, invoking its private event handlers and reading or
 * writing its fields as its own events would. Main builds the form and runs its load handler,
 * Click, Move and Key feed it synthetic mouse positions and keys, and Answer closes any modal
 * window those actions open.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Seqduino;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LadderEditor.Tests
{
    /// <summary>
    /// Reaches the forms' handlers and fields as their events do.
    /// </summary>
    static class UI
    {
        /// <summary>
        /// Includes non-public and static members so private handlers and fields are found.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, All).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception so tests see it rather than the reflection
                // wrapper.
                throw e.InnerException;
            }
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }

        /// <summary>
        /// The main window as Program starts it, after its Load handler.
        /// </summary>
        public static frmMain Main()
        {
            var f = new frmMain();
            Call(f, "frmMain_Load", f, EventArgs.Empty);
            return f;
        }

        public static ComponentManager Cm(frmMain f)
        {
            return Get<ComponentManager>(f, "cm");
        }

        public static void Key(frmMain f, Keys k)
        {
            Call(f, "ProcessCmdKey", new Message(), k);
        }

        public static MouseEventArgs At(int row, int column, MouseButtons b = MouseButtons.Left)
        {
            // Aims at the middle of a 150-by-120 cell after a 40-pixel left margin; row 1, column
            // 2 gives x = 40 + 300 + 75 = 415 and y = 120 + 60 = 180.
            return new MouseEventArgs(b, 1, 40 + column * 150 + 75, row * 120 + 60, 0);
        }

        public static void Move(frmMain f, MouseEventArgs e)
        {
            Call(f, "picMain_MouseMove", null, e);
        }

        public static void Click(frmMain f, int row, int column)
        {
            // Moves first so the move handler has seen the same point before the press.
            Move(f, At(row, column));
            Call(f, "picMain_MouseDown", null, At(row, column));
        }

        /// <summary>
        /// Runs a and answers the modal window it opens (a message box or a dialog) with r.
        /// </summary>
        public static void Answer(DialogResult r, Action a)
        {
            // A Windows Forms timer ticks on the UI thread while the modal window's loop blocks
            // a(); setting DialogResult closes that window, and ticks with no modal form do
            // nothing.
            using (var t = new Timer() { Interval = 200 })
            {
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.Modal)
                        {
                            f.DialogResult = r;
                            return;
                        }
                    }
                };
                t.Start();
                a();
            }
        }
    }
}
