using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;

namespace Velviza.Tests
{
    /// <summary>
    /// Finds and taps the controls of Field Layout's and FRS Mobile's screens as a user does, and waits on
    /// what the screens show while their events run.
    /// </summary>
    internal static class Screens
    {
        /// <summary>
        /// Answers each message box that shows, once, with the answer asked for then, and keeps its text (Mono's
        /// message box keeps it in msgbox_text); the tests' timers call it.
        /// </summary>
        internal static void AnswerMessageBoxes(List<string> messages, Func<DialogResult> answer)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.DialogResult = answer();
                }
            }
        }

        /// <summary>Runs the call and, once a screen of type T opens from it, places it and drives it.</summary>
        internal static void RunWhenShown<T>(Action call, Action<T> drive, Action<Form> place) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
                {
                    var screen = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (screen != null)
                    {
                        timer.Stop();
                        place(screen);
                        drive(screen);
                    }
                };
            timer.Start();
            call();
            timer.Dispose();
        }

        internal static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T;
                if (found != null && (match == null || match(found)))
                {
                    return found;
                }
                found = Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static void Tap(Control control, Point point)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
            // As a tap on the screen: button down, button up, and for a plain button its click.
            foreach (string name in control is ImageButton ? new[] { "OnMouseDown", "OnMouseUp", "OnClick" } : new[] { "OnMouseDown", "OnMouseUp" })
            {
                MethodInfo method = control.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { name == "OnClick" ? typeof(EventArgs) : typeof(MouseEventArgs) }, null);
                method.Invoke(control, new object[] { args });
            }
            Application.DoEvents();
        }

        internal static void Tap(Control control)
        {
            Tap(control, new Point(control.Width / 2, control.Height / 2));
        }

        internal static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        internal static void TapItem(ToolbarControl toolbar, int index)
        {
            var bounds = (List<Rectangle>)typeof(ToolbarControl).GetField("_bounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(toolbar);
            Rectangle r = bounds[index];
            Tap(toolbar, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        /// <summary>Taps a cell of a row, or of the header when row is -1.</summary>
        internal static void TapCell(AdvancedList list, int row, int cell)
        {
            Rectangle r;
            if (row < 0)
            {
                Cell header = list.Templates[list.HeaderRow.TemplateIndex][cell];
                r = new Rectangle(header.Location, header.Size);
                if (r.Width < 0)
                {
                    r.Width = list.Width - r.X;
                }
            }
            else
            {
                r = list.GetCellBounds(list.DataRows[row], cell);
            }
            Tap(list, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        internal static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }
    }
}
