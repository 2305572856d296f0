/*
 * Runs the Demo program's entry point inside a test and checks that its window holds at least one
 * control of each listed Welvifen type. A timer on the message loop finds the window while Main
 * runs, gathers the type names in its control tree, and closes the window so that Main can return.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TalvaTia.Tests
{
    public class DemoTests
    {
        /// <summary>
        /// Walks the control tree depth first, and the set keeps each type name once.
        /// </summary>
        static void Collect(Control parent, HashSet<string> names)
        {
            foreach (Control c in parent.Controls)
            {
                names.Add(c.GetType().Name);
                Collect(c, names);
            }
        }

        [Fact]
        public void J16_Demo_OpensOneFormWithEachControlAndCloses()
        {
            HashSet<string> names = new HashSet<string>();
            Timer timer = new Timer();
            timer.Interval = 500;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                foreach (Form form in Application.OpenForms)
                    if (form.Text == "TalvaTia demo")
                    {
                        Collect(form, names);
                        form.Close();
                        break;
                    }
            };
            timer.Start();
            // Invoke blocks until Main returns. Assert.Subset passes when every listed name was
            // collected, and other types may also be present.
            Assembly.Load("Demo").GetType("Demo.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            Assert.Subset(names, new HashSet<string> { "WelvifenRenderedButton", "WelvifenCaptionLabel", "WelvifenRenderedSpeedButton", "WelvifenTransparentButton",
                "WelvifenButton", "WelvifenSpeedButton", "WelvifenPictureBoxButton", "WelvifenComboBox", "WelvifenTrackBar", "WelvifenVolumeBar",
                "WelvifenPanel", "WelvifenTransparentRegion", "WelvifenScrollablePanel", "WelvifenVScrollBar" });
        }
    }
}
