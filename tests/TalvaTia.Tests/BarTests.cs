/*
 * Drives WelvifenTrackBar and WelvifenVolumeBar through their protected mouse handlers with xUnit,
 * collecting the raised events as strings. The tests check the resulting values, the order of
 * events, and pixels drawn with DrawToBitmap. Drags set the real Cursor.Position between the down
 * and up calls. The assertions then show the value moving by the cursor's screen distance, at 2 px
 * per unit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TalvaTia.Tests
{
    public class BarTests
    {
        // Width 228 gives 200 px between the first and the last tick; a 20 px knob sits at
        // X = 4 + Value * 2 for the range 0..100.
        static WelvifenTrackBar TrackBar(List<string> events)
        {
            WelvifenTrackBar bar = new WelvifenTrackBar();
            bar.Width = 228;
            bar.ImageKnobNorm = Ui.Fill(20, 20, Color.Black);
            bar.LargeChange = 10;
            bar.Scroll += (s, e) => events.Add("scroll " + bar.Value);
            bar.ValueChanged += (s, e) => events.Add("changed " + bar.Value);
            bar.ScrollingBegin += (s, e) => events.Add("begin");
            bar.ScrollingEnd += (s, e) => events.Add("end");
            return bar;
        }

        [Fact]
        public void J10_TrackBar_MovesByWheelClickAndDrag()
        {
            List<string> events = new List<string>();
            WelvifenTrackBar bar = TrackBar(events);
            using (Ui.Show(bar))
            {
                // With no ImageBar given, the bar builds one of 212 x 6 for the 228 px width.
                Assert.Equal(new Size(212, 6), bar.ImageBar.Size);
                // A wheel delta of -120 takes Value from its default 50 to 53.
                Ui.Mouse(bar, "OnMouseWheel", 100, 16, MouseButtons.None, -120);
                Assert.Equal(53, bar.Value);
                // The knob sits at 4 + 53 * 2 = 110, so a click at X = 20 lies left of it and
                // Value drops by LargeChange to 43. The click at X = 200, right of the knob now at
                // 90, raises it back to 53.
                Ui.Mouse(bar, "OnMouseDown", 20, 16);
                Ui.Mouse(bar, "OnMouseUp", 20, 16);
                Assert.Equal(43, bar.Value);
                Ui.Mouse(bar, "OnMouseDown", 200, 16);
                Ui.Mouse(bar, "OnMouseUp", 200, 16);
                Assert.Equal(53, bar.Value);

                // The knob follows the pointer while the button is held.
                Cursor.Position = new Point(300, 300);
                // X = 4 + 106 + 10 = 120 is the middle of the 20 px knob at Value 53. A 40 px
                // cursor move is 20 units, giving 73.
                Ui.Mouse(bar, "OnMouseDown", 4 + 106 + 10, 16);
                Cursor.Position = new Point(340, 300);
                Ui.Pump(100);
                Ui.Mouse(bar, "OnMouseUp", 150, 16);
                Assert.Equal(73, bar.Value);
                Ui.Pump(400);
                // The wheel raises Scroll before ScrollingBegin and then ValueChanged; each click
                // raises Scroll and then ValueChanged. ScrollingEnd is the last event once the
                // drag is over.
                Assert.Equal(new[] { "scroll 53", "begin", "changed 53", "scroll 43", "changed 43", "scroll 53", "changed 53" },
                    events.GetRange(0, 7).ToArray());
                Assert.Equal("end", events[events.Count - 1]);
            }
        }

        [Fact]
        public void TrackBar_ClampsSnapsToTheLockingValueAndKeepsAGivenBar()
        {
            List<string> events = new List<string>();
            WelvifenTrackBar bar = TrackBar(events);
            using (Ui.Show(bar))
            {
                // Value is clamped to the range 0..100 in both directions.
                bar.Value = 150;
                Assert.Equal(100, bar.Value);
                bar.Value = -5;
                Assert.Equal(0, bar.Value);

                bar.LockingValue = 50;
                Cursor.Position = new Point(300, 300);
                // At Value 0 the knob's middle is at 4 + 10. Dragging 92 px is 46 units, and with
                // LockingValue 50 the value ends on 50.
                Ui.Mouse(bar, "OnMouseDown", 4 + 10, 16);
                Cursor.Position = new Point(300 + 92, 300);
                Ui.Pump(100);
                Ui.Mouse(bar, "OnMouseUp", 100, 16);
                Assert.Equal(50, bar.Value);

                // The drag counts from Minimum, and a bound moved past Value takes Value along.
                bar.LockingValue = -1;
                // With the range 20..120 there are still 100 units over 200 px. The knob at 70 has
                // its middle at 4 + (70 - 20) * 2 + 10 = 114, and a 40 px drag adds 20 units to
                // reach 90.
                bar.Minimum = 20;
                bar.Maximum = 120;
                bar.Value = 70;
                Cursor.Position = new Point(300, 300);
                Ui.Pump(50);
                Ui.Mouse(bar, "OnMouseDown", 4 + 100 + 10, 16);
                Cursor.Position = new Point(340, 300);
                Ui.Pump(100);
                Ui.Mouse(bar, "OnMouseUp", 100, 16);
                Assert.Equal(90, bar.Value);
                // Lowering Maximum to 60 pulls Value down to 60; raising Minimum to 80 pushes it
                // up to 80.
                bar.Maximum = 60;
                Assert.Equal(60, bar.Value);
                bar.Maximum = 120;
                bar.Minimum = 80;
                Assert.Equal(80, bar.Value);

                Bitmap given = Ui.Fill(50, 4, Color.Red);
                // An ImageBar set by the caller survives a resize and a layout pass instead of
                // being rebuilt.
                bar.ImageBar = given;
                bar.Width = 300;
                bar.PerformLayout();
                Assert.Same(given, bar.ImageBar);
            }
        }

        [Fact]
        public void TrackBar_DrawsTicksBelowTheKnob()
        {
            WelvifenTrackBar bar = TrackBar(new List<string>());
            bar.ImageTick = Ui.Fill(1, 3, Color.Red);
            bar.TickFrequency = 10;
            using (Ui.Show(bar))
            using (Bitmap bmp = new Bitmap(bar.Width, bar.Height))
            {
                bar.DrawToBitmap(bmp, new Rectangle(0, 0, bar.Width, bar.Height));
                int red = Color.Red.ToArgb();
                // Ticks are 1 px wide at Y = 27. The first is at 14, the knob's half width past
                // the 4 px margin, then one every 10 units or 20 px, up to 214 for Value 100. X =
                // 15 stays free.
                Assert.Equal(new[] { red, red, red }, new[] { bmp.GetPixel(14, 27).ToArgb(), bmp.GetPixel(34, 27).ToArgb(), bmp.GetPixel(214, 27).ToArgb() });
                Assert.NotEqual(red, bmp.GetPixel(15, 27).ToArgb());

                // A frequency beyond the range leaves the first tick alone.
                bar.TickFrequency = 200;
                // With a frequency of 200 against a range of 100, only the tick at 14 remains.
                bar.DrawToBitmap(bmp, new Rectangle(0, 0, bar.Width, bar.Height));
                Assert.Equal(new[] { true, false }, new[] { bmp.GetPixel(14, 27).ToArgb() == red, bmp.GetPixel(34, 27).ToArgb() == red });
            }
        }

        [Fact]
        public void TrackBar_WithoutAKnobImageIgnoresThePointer()
        {
            WelvifenTrackBar bar = new WelvifenTrackBar();
            bar.Width = 228;
            using (Ui.Show(bar))
            {
                Ui.Mouse(bar, "OnMouseMove", 100, 16, MouseButtons.None);
                Ui.Mouse(bar, "OnMouseDown", 20, 16);
                Ui.Mouse(bar, "OnMouseUp", 20, 16);
                // Without a knob image, the move, click and release are ignored, and Value stays
                // at its default 50.
                Assert.Equal(50, bar.Value);
            }
        }

        [Fact]
        public void J11_VolumeBar_MutesAndSetsTheVolumeFromThePointer()
        {
            WelvifenVolumeBar volume = new WelvifenVolumeBar();
            volume.Size = new Size(150, 40);
            volume.ImageMuteOff = Ui.Fill(16, 16, Color.Green);
            volume.ImageMuteOn = Ui.Fill(16, 16, Color.Red);
            volume.ImageEmpty = Ui.Fill(102, 20, Color.Gray);
            volume.ImageFull = Ui.Fill(102, 20, Color.Orange);
            volume.ImageKnob = Ui.Fill(8, 8, Color.Black);
            List<string> events = new List<string>();
            volume.MuteChanged += (s, e) => events.Add("mute " + volume.Mute);
            volume.VolumeChanged += (s, e) => events.Add("volume " + volume.Value);
            using (Ui.Show(volume))
            {
                // The click at (5, 10) raises only MuteChanged, turning mute on. The one at (76,
                // 18) sets the volume to 150, with VolumeChanged raised twice.
                Ui.Mouse(volume, "OnMouseDown", 5, 10);
                Ui.Mouse(volume, "OnMouseUp", 5, 10);
                Ui.Mouse(volume, "OnMouseDown", 76, 18);
                Ui.Mouse(volume, "OnMouseUp", 76, 18);
                Assert.Equal(new[] { "mute True", "volume 150", "volume 150" }, events.ToArray());

                // Knob drag, past the end of the track.
                Ui.Mouse(volume, "OnMouseDown", 75, 24);
                Ui.Mouse(volume, "OnMouseMove", 200, 24);
                // While dragging, the volume is clamped to 0..255 at both ends.
                Assert.Equal(255, volume.Value);
                Ui.Mouse(volume, "OnMouseMove", 0, 24);
                Ui.Mouse(volume, "OnMouseUp", 0, 24);
                Assert.Equal(0, volume.Value);

                // Setting Value directly clamps it to 255 as well.
                volume.Value = 300;
                Assert.Equal(255, volume.Value);
            }
        }
    }
}
