/*
 * Shared helpers for the UI tests: showing controls on a form, pumping messages, solid bitmaps,
 * and reflective calls into non-public members. Tests run one at a time because they share the
 * message loop, the open forms and the screen cursor.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalvaTia.Tests
{
    /// <summary>Shows controls on a form and drives them through their own protected handlers.</summary>
    static class Ui
    {
        public static Form Show(params Control[] controls)
        {
            // Pinned to the corner, clear of the screen points the drag tests move the pointer to.
            Form form = new Form();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = Point.Empty;
            form.Controls.AddRange(controls);
            form.Show();
            // Pumps briefly so the new window handles its first messages before a test inspects
            // it.
            Pump(50);
            return form;
        }

        public static Bitmap Fill(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            return bmp;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // DoEvents runs at least once, even for 0 ms.
            do { Application.DoEvents(); Thread.Sleep(5); } while (DateTime.Now < end);
        }

        public static object Call(object target, string method, params object[] args)
        {
            // The method is matched by the exact runtime type of each argument, so no argument may
            // be null.
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, types, null)
                .Invoke(target, args);
        }

        public static object Get(object target, string property)
        {
            return target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Mouse(Control c, string handler, int x, int y, MouseButtons button = MouseButtons.Left, int delta = 0)
        {
            // Builds a one-click event and calls the named protected handler directly, with no
            // real input.
            Call(c, handler, new MouseEventArgs(button, 1, x, y, delta));
        }
    }
}
