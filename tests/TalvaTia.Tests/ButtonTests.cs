/*
 * Checks the button family's hit testing on opaque pixels and its state images. It also checks
 * forwarding from a WelvifenPictureBoxButton to the WelvifenSpeedButton beneath it, and the
 * caption label's sizing and hit-test answer. Drawn output is checked by rendering the control
 * into a bitmap and reading single pixels.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TalvaTia.Tests
{
    public class ButtonTests
    {
        // Opaque on the right half only.
        static Bitmap RightHalf(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.FillRectangle(new SolidBrush(color), width / 2, 0, width / 2, height);
            return bmp;
        }

        /// <summary>
        /// Renders the whole control with DrawToBitmap and returns one pixel, so the state image
        /// actually drawn can be checked.
        /// </summary>
        static Color PixelOnScreen(Control c, int x, int y)
        {
            using (Bitmap bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return bmp.GetPixel(x, y);
            }
        }

        [Fact]
        public void J01_Button_TracksOpaquePixelsAndDrawsItsStateImages()
        {
            WelvifenButton button = new WelvifenButton();
            button.SetBounds(0, 0, 40, 20);
            button.DrawBorder = false;
            button.Image = RightHalf(40, 20, Color.Blue);
            button.ImageOver = Ui.Fill(40, 20, Color.Green);
            button.ImageDisabled = Ui.Fill(40, 20, Color.Gray);
            int downs = 0;
            button.MouseDown += (s, e) => downs++;
            using (Ui.Show(button))
            {
                // (5, 5) is on the transparent left half, so the pointer neither changes the state
                // nor raises MouseDown.
                Ui.Mouse(button, "OnMouseMove", 5, 5, MouseButtons.None);
                Ui.Mouse(button, "OnMouseDown", 5, 5);
                Assert.Equal(0, downs);
                Assert.Equal(WelvifenButtonState.Normal, Ui.Get(button, "state"));

                // On the opaque right half the state becomes Over. The whole ImageOver is drawn,
                // so even pixel (5, 5) shows green.
                Ui.Mouse(button, "OnMouseMove", 30, 5, MouseButtons.None);
                Assert.Equal(WelvifenButtonState.Over, Ui.Get(button, "state"));
                Assert.Equal(Color.Green.ToArgb(), PixelOnScreen(button, 5, 5).ToArgb());

                Ui.Mouse(button, "OnMouseDown", 30, 5);
                Assert.Equal(1, downs);
                Assert.Equal(WelvifenButtonState.Down, Ui.Get(button, "state"));
                // Down holds while the pointer crosses transparent pixels.
                Ui.Mouse(button, "OnMouseMove", 5, 5);
                Assert.Equal(WelvifenButtonState.Down, Ui.Get(button, "state"));

                // A disabled button draws ImageDisabled. Once that is null, the normal Image is
                // drawn instead, blue on its right half.
                button.Enabled = false;
                Assert.Equal(Color.Gray.ToArgb(), PixelOnScreen(button, 5, 5).ToArgb());
                button.ImageDisabled = null;
                Assert.Equal(Color.Blue.ToArgb(), PixelOnScreen(button, 30, 5).ToArgb());
            }
        }

        [Fact]
        public void J02_PictureBoxButton_PassesTransparentPixelsToTheSpeedButtonBeneath()
        {
            WelvifenSpeedButton speed = new WelvifenSpeedButton();
            speed.SetBounds(0, 0, 40, 20);
            speed.Image = Ui.Fill(40, 20, Color.Red);
            WelvifenPictureBoxButton top = new WelvifenPictureBoxButton();
            top.SetBounds(0, 0, 40, 20);
            top.Image = RightHalf(40, 20, Color.Blue);
            top.BackgroundControl = speed;
            speed.Controls.Add(top);
            int speedDowns = 0, speedUps = 0, topDowns = 0;
            speed.MouseDown += (s, e) => speedDowns++;
            speed.MouseUp += (s, e) => speedUps++;
            top.MouseDown += (s, e) => topDowns++;
            Label foreground = new Label();
            using (Ui.Show(speed, foreground))
            {
                // Events on the top button's transparent pixel (5, 5) move the speed button
                // through Over and Down and raise its MouseDown and MouseUp. The top button raises
                // none of them.
                Ui.Mouse(top, "OnMouseMove", 5, 5, MouseButtons.None);
                Assert.Equal(WelvifenButtonState.Over, Ui.Get(speed, "state"));
                Ui.Mouse(top, "OnMouseDown", 5, 5);
                Assert.Equal(WelvifenButtonState.Down, Ui.Get(speed, "state"));
                Ui.Mouse(top, "OnMouseUp", 5, 5);
                Assert.Equal(new[] { 1, 1, 0 }, new[] { speedDowns, speedUps, topDowns });

                // Over an opaque pixel the picture box button reacts and the speed button is left.
                Ui.Mouse(top, "OnMouseMove", 30, 5, MouseButtons.None);
                Assert.Equal(WelvifenButtonState.Normal, Ui.Get(speed, "state"));
                Ui.Mouse(top, "OnMouseDown", 30, 5);
                Assert.Equal(new[] { 1, 1, 1 }, new[] { speedDowns, speedUps, topDowns });

                // When the top button paints, it invalidates its ForegroundControl.
                bool invalidated = false;
                foreground.Invalidated += (s, e) => invalidated = true;
                top.ForegroundControl = foreground;
                top.DrawToBitmap(new Bitmap(40, 20), new Rectangle(0, 0, 40, 20));
                Assert.True(invalidated);
            }
        }

        [Fact]
        public void J03_CaptionLabel_SizesToItsTextAndLetsHitsFallThrough()
        {
            WelvifenCaptionLabel caption = new WelvifenCaptionLabel();
            int entered = 0;
            caption.TextEntered += (s, e) => entered++;
            using (Ui.Show(caption))
            {
                caption.AutoSize = true;
                caption.Text = "A caption of some length";
                // The AutoSize width is the measured text width truncated to an int, plus 1.
                using (Graphics g = Graphics.FromHwnd(caption.Handle))
                    Assert.Equal((int)g.MeasureString(caption.Text, caption.Font).Width + 1, caption.Width);
                // Empty text gives a width of 10. Three Text assignments, the last one repeating
                // "", raise TextEntered three times.
                caption.Text = "";
                Assert.Equal(10, caption.Width);
                caption.Text = "";
                Assert.Equal(3, entered);

                // 0x84 is WM_NCHITTEST. The handler answers -1, HTTRANSPARENT, so clicks go to the
                // window beneath.
                object[] args = { Message.Create(caption.Handle, 0x84, System.IntPtr.Zero, System.IntPtr.Zero) };
                typeof(WelvifenCaptionLabel).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(caption, args);
                Assert.Equal(new System.IntPtr(-1), ((Message)args[0]).Result);
            }
        }
    }
}
