/*
 * Tests the panel, transparent-region and scroll-bar controls by showing them through Ui. The
 * tests read rendered pixels, protected creation parameters and the positions that scrolling
 * produces. Mouse input goes straight into the controls' protected handlers. The thumb-drag step
 * moves the real screen cursor, so it depends on Ui.Show pinning the form at the screen corner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TalvaTia.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Renders the whole control off screen and returns the ARGB value at each probe point.
        /// Every point must lie inside the control's size.
        /// </summary>
        static int[] Pixels(Control c, params Point[] points)
        {
            using (Bitmap bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return Array.ConvertAll(points, p => bmp.GetPixel(p.X, p.Y).ToArgb());
            }
        }

        /// <summary>
        /// The probes sit left of the 5 px padding, inside the 40 px banner, right of the banner,
        /// at the left middle, at the bottom middle and at the right middle. The default style
        /// shows blue only at the bottom middle and Left only at the left middle. Client turns the
        /// whole top row red and all three lower probes blue.
        /// </summary>
        [Fact]
        public void J08_Panel_DrawsTheClientImageBelowTheBannerByStyle()
        {
            WelvifenPanel panel = new WelvifenPanel();
            panel.Size = new Size(100, 100);
            panel.BackColor = Color.White;
            panel.Padding = new Padding(5, 0, 0, 0);
            panel.BackgroundImageTop = Ui.Fill(40, 10, Color.Red);
            panel.BackgroundImageClient = Ui.Fill(20, 20, Color.Blue);
            int white = Color.White.ToArgb(), red = Color.Red.ToArgb(), blue = Color.Blue.ToArgb();
            using (Ui.Show(panel))
            {
                Point[] probe = { new Point(2, 5), new Point(35, 5), new Point(90, 5), new Point(10, 50), new Point(50, 95), new Point(90, 50) };
                Assert.Equal(new[] { white, red, white, white, blue, white }, Pixels(panel, probe));
                panel.BackImageStyle = WelvifenPanel.ImageStyle.Left;
                Assert.Equal(new[] { white, red, white, blue, white, white }, Pixels(panel, probe));
                panel.BackImageStyle = WelvifenPanel.ImageStyle.Client;
                Assert.Equal(new[] { red, red, red, blue, blue, blue }, Pixels(panel, probe));
            }
        }

        /// <summary>
        /// A minimal site whose DesignMode is true. Assigning it makes the component report design
        /// mode, and it offers no container or services.
        /// </summary>
        class DesignSite : ISite
        {
            public IComponent Component { get; set; }
            public IContainer Container { get { return null; } }
            public bool DesignMode { get { return true; } }
            public string Name { get; set; }
            public object GetService(Type serviceType) { return null; }
        }

        /// <summary>
        /// CreateParams is protected, so it is read through reflection. Bit 0x20 is the Win32
        /// WS_EX_TRANSPARENT extended style. It is set at run time and cleared once the design site
        /// is attached.
        /// </summary>
        [Fact]
        public void J09_TransparentRegion_IsCreatedTransparentOutsideTheDesigner()
        {
            WelvifenTransparentRegion region = new WelvifenTransparentRegion();
            Assert.Equal(0x20, ((CreateParams)Ui.Get(region, "CreateParams")).ExStyle & 0x20);
            region.Site = new DesignSite();
            Assert.Equal(0, ((CreateParams)Ui.Get(region, "CreateParams")).ExStyle & 0x20);
        }

        /// <summary>
        /// Setting PanelScroller links both ways, so panel.VScrollBar returns the bar. Value 120
        /// moves the panel's Top to -120.
        /// </summary>
        [Fact]
        public void J12_ScrollBar_ScrollsTheLinkedPanel()
        {
            Panel container = new Panel();
            container.Size = new Size(200, 300);
            WelvifenScrollablePanel panel = new WelvifenScrollablePanel();
            panel.Size = new Size(200, 1000);
            Label child = new Label();
            child.Top = 500;
            panel.Controls.Add(child);
            WelvifenVScrollBar bar = new WelvifenVScrollBar();
            bar.Maximum = 1000;
            bar.LargeChange = 300;
            container.Controls.Add(panel);
            container.Controls.Add(bar);
            using (Ui.Show(container))
            {
                bar.PanelScroller = panel;
                Assert.Same(bar, panel.VScrollBar);
                bar.Value = 120;
                Assert.Equal(-120, panel.Top);
                bar.Value = 0;

                // One wheel notch (delta -120) moves the panel by 3. A click near the bottom end
                // at y 292 then adds a single step, giving -4.
                Ui.Mouse(bar, "OnMouseWheel", 7, 100, MouseButtons.None, -120);
                Assert.Equal(-3, panel.Top);
                Ui.Mouse(bar, "OnMouseDown", 7, 292);
                Ui.Mouse(bar, "OnMouseUp", 7, 292);
                Assert.Equal(-4, panel.Top);
                // A press at y 270, below the thumb, pages by LargeChange: 4 + 300 gives -304.
                Ui.Mouse(bar, "OnMouseDown", 7, 270);
                Assert.Equal(-304, panel.Top);
                // Two more pages would reach 904, but the value stops at 700, which is Maximum
                // 1000 minus LargeChange 300.
                Ui.Mouse(bar, "OnMouseDown", 7, 270);
                Ui.Mouse(bar, "OnMouseDown", 7, 270);
                Assert.Equal(700, bar.Value);
                Assert.Equal(-700, panel.Top);

                panel.Top = 0;
                bar.Value = 0;
                // In this mode the panel stays put and its children move instead. Child Top 500
                // minus 120 gives 380, and Value 0 restores 500.
                panel.VScrollMode = WelvifenPanelVScrollMode.ChildControlsOnly;
                bar.Value = 120;
                Assert.Equal(new[] { 0, 380 }, new[] { panel.Top, child.Top });
                bar.Value = 0;
                Assert.Equal(500, child.Top);

                // Giving the panel a new bar links that bar back to the panel and clears the old
                // bar's link.
                WelvifenVScrollBar bar2 = new WelvifenVScrollBar();
                panel.VScrollBar = bar2;
                Assert.Same(panel, bar2.PanelScroller);
                Assert.Null(bar.PanelScroller);
            }
        }

        /// <summary>
        /// Covers clamping, press-and-hold repeat, thumb dragging through the screen cursor, moves
        /// that raise no events, and paging.
        /// </summary>
        [Fact]
        public void ScrollBar_RepeatsWhileHeldDragsTheThumbAndClamps()
        {
            Panel container = new Panel();
            container.Size = new Size(200, 300);
            WelvifenVScrollBar bar = new WelvifenVScrollBar();
            bar.Maximum = 1000;
            bar.LargeChange = 300;
            container.Controls.Add(bar);
            System.Collections.Generic.List<string> events = new System.Collections.Generic.List<string>();
            bar.Scroll += (s, e) => events.Add("scroll " + bar.Value);
            bar.ScrollingBegin += (s, e) => events.Add("begin");
            bar.ScrollingEnd += (s, e) => events.Add("end");
            using (Ui.Show(container))
            {
                // -5 clamps to 0 with one scroll event. 2000 clamps to 700 and is framed by begin
                // and end. The pump handles queued messages before the sequence is checked.
                bar.Value = -5;
                bar.Value = 2000;
                Ui.Pump(400);
                Assert.Equal(new[] { "scroll 0", "begin", "scroll 700", "end" }, events.ToArray());

                bar.Value = 0;
                // The button is held past the hover time before the pointer moves. The range is
                // loose because the number of repeats depends on timing.
                Ui.Mouse(bar, "OnMouseDown", 7, 292);
                Ui.Pump(SystemInformation.MouseHoverTime + 50);
                Ui.Mouse(bar, "OnMouseMove", 7, 292);
                Ui.Pump(200);
                Ui.Mouse(bar, "OnMouseUp", 7, 292);
                Assert.InRange(bar.Value, 3, 20);

                // Thumb drag: 100 px of the 192 px of travel is 365 of the 700 values.
                bar.Value = 0;
                // The handlers get y 50 both times; only the screen cursor moves, by 100 px. 100 /
                // 192 × 700 = 364.6, which gives 365.
                Cursor.Position = new Point(300, 300);
                Ui.Mouse(bar, "OnMouseDown", 7, 50);
                Cursor.Position = new Point(300, 400);
                Ui.Pump(200);
                Ui.Mouse(bar, "OnMouseUp", 7, 50);
                Assert.Equal(365, bar.Value);

                events.Clear();
                // With 800 as the second argument the value lands at 500, which is 800 minus
                // LargeChange 300, and no handler runs.
                bar.SetValueWithoutScrollingEvent(650, 800);
                Assert.Equal(500, bar.Value);
                Assert.Empty(events);

                // The thumb is the LargeChange share of the track, so a press below it pages.
                bar.Maximum = 100;
                bar.LargeChange = 20;
                bar.Value = 0;
                // At Value 0 the thumb covers the top fifth of the track, so y 200 falls below it
                // and pages by 20.
                Ui.Mouse(bar, "OnMouseDown", 7, 200);
                Ui.Mouse(bar, "OnMouseUp", 7, 200);
                Assert.Equal(20, bar.Value);
            }
        }
    }
}
