/*
 * Sends key presses through TabHelper to a focused TextBox on a real form and checks that KeyDown
 * saw them in order. Pump runs the message loop until a condition holds or five seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Velviza.FRS.Base;
using Xunit;

namespace Velviza.Tests.Base
{
    public class TabHelperTests
    {
        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                // DoEvents processes the pending window messages; without it, neither focus nor
                // key events would arrive while the loop waits.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Needs an X display (xvfb-run): the keys go into it through XTest.
        /// </summary>
        [Fact]
        public void PressedKeysReachTheFocusedControl()
        {
            var keys = new List<Keys>();
            using (var form = new Form {StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(200, 100)})
            {
                var box = new TextBox();
                box.KeyDown += (s, e) => keys.Add(e.KeyCode);
                form.Controls.Add(box);
                form.Show();
                form.Activate();
                box.Focus();
                // Focus has to be confirmed before any key is sent, because the keys go to
                // whichever control has focus.
                Pump(() => box.Focused);

                TabHelper.PressDownKey();
                TabHelper.PressUpKey();
                TabHelper.PressEnterKey();
                TabHelper.PressBackSpace();
                // Pump's timeout does not fail the test by itself; missing or reordered keys are
                // caught by the assertion after the form is disposed.
                Pump(() => keys.Count >= 4);
            }
            Assert.Equal(new[] {Keys.Down, Keys.Up, Keys.Enter, Keys.Back}, keys.ToArray());
        }
    }
}
