using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaLix.Tests
{
    /// <summary>
    /// Drives Windows Forms from the tests the way a user would: finds the dialog that opened,
    /// fills and closes it, clicks and pumps messages. Dialogs are closed by a timer of the test's
    /// own thread, which runs inside ShowDialog's message loop.
    /// </summary>
    internal static class Ui
    {
        /// <summary>Runs <paramref name="act"/> on the first shown form that matches, once.</summary>
        public static void WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            DateTime giveUp = DateTime.Now.AddSeconds(20);
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null && DateTime.Now < giveUp)
                    return;
                timer.Stop();
                timer.Dispose();
                if (form != null)
                    act(form);
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with the button of that caption; keeps its text.</summary>
        public static void AnswerMessageBox(string button, Action<string> text = null)
        {
            WhenOpen(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                text?.Invoke(MessageText(f));
                Find<Button>(f).First(b => b.Text == button).PerformClick();
            });
        }

        /// <summary>The message a message box shows (Mono keeps it in a field of the form).</summary>
        public static string MessageText(Form messageBox)
        {
            return string.Join("|", messageBox.GetType()
                .GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string))
                .Select(f => (string)f.GetValue(messageBox)));
        }

        public static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in Find<T>(child))
                    yield return inner;
            }
        }

        public static Button Button(Control root, string text)
        {
            return Find<Button>(root).Single(b => b.Text == text);
        }

        /// <summary>A shown form holding the controls.</summary>
        public static Form Host(params Control[] controls)
        {
            Form form = new Form { Width = 700, Height = 500 };
            form.Controls.AddRange(controls);
            form.Show();
            Pump(50);
            return form;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        /// <summary>Paints the control into a new white bitmap as a WM_PAINT would (its OnPaint).</summary>
        public static System.Drawing.Bitmap Paint(Control control)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(control.Width, control.Height);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.Clear(System.Drawing.Color.White);
                PaintEventArgs args = new PaintEventArgs(graphics, control.ClientRectangle);
                typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            }
            return bitmap;
        }

        /// <summary>Types text into a control as the keyboard would: key down, character, key up.</summary>
        public static void Type(Control control, string text)
        {
            MethodInfo wndProc = control.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char c in text)
            {
                int virtualKey = char.IsLetterOrDigit(c) ? char.ToUpperInvariant(c) : c == '-' ? 0xBD : c == ',' ? 0xBC : 0xBE;
                IntPtr key = (IntPtr)virtualKey;
                foreach (Message message in new[]
                {
                    Message.Create(control.Handle, 0x0100, key, IntPtr.Zero),
                    Message.Create(control.Handle, 0x0102, (IntPtr)c, IntPtr.Zero),
                    Message.Create(control.Handle, 0x0101, key, IntPtr.Zero)
                })
                    wndProc.Invoke(control, new object[] { message });
                Application.DoEvents();
            }
        }

        /// <summary>Raises a mouse event of a control as the user's mouse would (OnMouseUp, OnMouseEnter …).</summary>
        public static void Mouse(Control control, string handler, int x = 1, int y = 1)
        {
            MethodInfo method = typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            object args = method.GetParameters()[0].ParameterType == typeof(MouseEventArgs)
                ? new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)
                : EventArgs.Empty;
            method.Invoke(control, new[] { args });
        }
    }
}
