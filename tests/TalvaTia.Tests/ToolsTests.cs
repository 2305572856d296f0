/*
 * Checks the static layout and drawing helpers. These are alignment placement, hit testing, the
 * default font, shared text measuring, ellipsis trimming, the drop shadow, horizontal tiling, raw
 * pixel access and layered-window updates. It also checks that a button's bottom-aligned text
 * stays within its bounds. Most checks build small bitmaps with known colours and compare exact
 * pixel or alpha values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;

namespace TalvaTia.Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// Places a 30×10 item in a 100×40 area. Centred gives (100 − 30) / 2 = 35 across and (40 −
        /// 10) / 2 = 15 down. The far edges give 70 and 30.
        /// </summary>
        static Point Place(ContentAlignment align)
        {
            int left = -1, top = -1;
            WelvifenTools.AlignmentToPosition(ref left, ref top, align, 100, 40, 30, 10);
            return new Point(left, top);
        }

        /// <summary>
        /// The StringFormat overload returns an anchor point at 0, 50 or 100 across and 0, 20 or 40
        /// down. It pairs the point with the Near, Center or Far alignment that draws text from
        /// there.
        /// </summary>
        static string Anchor(ContentAlignment align)
        {
            int left = -1, top = -1;
            StringFormat format = new StringFormat();
            WelvifenTools.AlignmentToPosition(ref left, ref top, ref format, align, 100, 40, 30, 10);
            return left + "," + top + " " + format.Alignment + "/" + format.LineAlignment;
        }

        [Fact]
        public void J13_LayoutHelpers_PlaceTrimAndMeasure()
        {
            Assert.Equal(new[] { new Point(0, 0), new Point(35, 0), new Point(70, 0), new Point(0, 15), new Point(35, 15), new Point(70, 15), new Point(0, 30), new Point(35, 30), new Point(70, 30) },
                Array.ConvertAll(new[] { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter,
                    ContentAlignment.MiddleRight, ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight }, Place));
            Assert.Equal(new[] { "0,0 Near/Near", "50,0 Center/Near", "100,0 Far/Near", "0,20 Near/Center", "50,20 Center/Center", "100,20 Far/Center", "0,40 Near/Far", "50,40 Center/Far", "100,40 Far/Far" },
                Array.ConvertAll(new[] { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter,
                    ContentAlignment.MiddleRight, ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight }, Anchor));

            Rectangle rc = new Rectangle(10, 10, 20, 20);
            // For the rectangle from 10 to 30, points on the left edge (x 10) or the bottom edge
            // (y 30) count as outside.
            Assert.Equal(new[] { true, false, false }, new[] { WelvifenTools.OverRectangle(11, 29, rc), WelvifenTools.OverRectangle(10, 15, rc), WelvifenTools.OverRectangle(15, 30, rc) });

            Assert.Equal(new Font("Tahoma", 9f, GraphicsUnit.Point), WelvifenTools.DefaultTextBoxFont());

            Label label = new Label();
            using (Ui.Show(label))
            {
                Graphics g = WelvifenTools.getMeasureGraphics(label);
                // A different control yields the same Graphics instance, so measuring shares one
                // object.
                Assert.Same(g, WelvifenTools.getMeasureGraphics(new Label()));
                string text = "A string far too long to fit";
                Assert.Equal(text, WelvifenTools.TrimStringEllipsis(text, label, 1000));
                string trimmed = WelvifenTools.TrimStringEllipsis(text, label, 60);
                Assert.EndsWith("...", trimmed);
                Assert.StartsWith(trimmed.Substring(0, trimmed.Length - 3), text);
                // The kept prefix plus "..." fits within 60 px, with 2 px of slack for measuring.
                Assert.True(g.MeasureString(trimmed.Substring(0, trimmed.Length - 3), label.Font).Width + g.MeasureString("...", label.Font).Width <= 62);
                // Keeping one more character than the trimmed prefix would push past 60, so the
                // cut is as late as possible.
                Assert.True(g.MeasureString(text.Substring(0, trimmed.Length - 2), label.Font).Width + g.MeasureString("...", label.Font).Width > 60);
            }
        }

        [Fact]
        public void J13_ButtonText_AlignedToTheBottomShowsInsideTheButton()
        {
            WelvifenButton button = new WelvifenButton();
            button.SetBounds(0, 0, 80, 40);
            button.DrawBorder = false;
            button.BackColor = Color.White;
            button.ForeColor = Color.Black;
            button.Text = "Text";
            button.TextAlign = ContentAlignment.BottomCenter;
            using (Ui.Show(button))
            using (Bitmap bmp = new Bitmap(80, 40))
            {
                button.DrawToBitmap(bmp, new Rectangle(0, 0, 80, 40));
                // Finds the topmost and bottommost rows holding a dark pixel. With the border off,
                // only text pixels are dark.
                int top = 40, bottom = -1;
                for (int y = 0; y < 40; y++)
                    for (int x = 0; x < 80; x++)
                        if (bmp.GetPixel(x, y).R < 128) { top = Math.Min(top, y); bottom = y; }
                Assert.InRange(top, 20, 39);
                Assert.InRange(bottom, 30, 39);
            }
        }

        [Fact]
        public void J14_DrawingHelpers_ShadowTilesAndPixels()
        {
            Bitmap canvas = new Bitmap(30, 30, PixelFormat.Format32bppArgb);
            Bitmap image = new Bitmap(10, 10, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.Red);
            using (Graphics g = Graphics.FromImage(canvas))
                WelvifenTools.DrawShadowedBitmap(g, image, new Rectangle(5, 5, 10, 10), new Rectangle(0, 0, 10, 10));
            Func<int, int, int> alpha = (x, y) => canvas.GetPixel(x, y).A;
            // Shadow alpha: a faint band of 15 to the left of and above the image, opaque over the
            // image, then 120, 60, 30 and 15 past its right and bottom edges, and 0 after that.
            Assert.Equal(new[] { 15, 15, 255, 120, 60, 30, 15, 0 }, new[] { alpha(4, 8), alpha(8, 4), alpha(14, 14), alpha(15, 10), alpha(16, 10), alpha(17, 10), alpha(18, 10), alpha(19, 10) });
            Assert.Equal(new[] { 120, 60, 30, 15 }, new[] { alpha(10, 15), alpha(10, 16), alpha(10, 17), alpha(10, 18) });

            Bitmap tile = new Bitmap(8, 2, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(tile))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 0, 4, 2);
            }
            Bitmap strip = new Bitmap(30, 2, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(strip))
                WelvifenTools.DrawHorizontallyTiledImage(g, 2, 22, tile);
            // The 8 px tile is red on the left half and blue on the right. Filling starts at x 2
            // and x 22 stays empty. x 14 is 12 px in, giving blue, and x 18 is 16 px in, which is
            // red again.
            Assert.Equal(new[] { 0, Color.Red.ToArgb(), Color.Blue.ToArgb(), Color.Red.ToArgb(), Color.Red.ToArgb(), 0 },
                Array.ConvertAll(new[] { 1, 2, 14, 18, 21, 22 }, x => strip.GetPixel(x, 0).ToArgb()));

            BitmapData data = null;
            byte[] pixels = null;
            WelvifenTools.RetreivePixels(ref image, ref data, ref pixels);
            // Bytes come in the 32-bit ARGB memory order blue, green, red, alpha. Setting
            // pixels[3] and releasing writes the change back to the image.
            Assert.Equal(new byte[] { 0, 0, 255, 255 }, new[] { pixels[0], pixels[1], pixels[2], pixels[3] });
            pixels[3] = 0;
            WelvifenTools.ReleasePixels(ref image, ref data, pixels);
            Assert.Equal(0, image.GetPixel(0, 0).A);
        }

        [Fact]
        public void J15_UpdateLayeredWindowFromBitmap_TakesOnlyArgbBitmaps()
        {
            Form form = new Form();
            form.Show();
            using (form)
            {
                WelvifenTools.UpdateLayeredWindowFromBitmap(form, new Bitmap(20, 20, PixelFormat.Format32bppArgb));
                WelvifenTools.UpdateLayeredWindowFromBitmap(form, new Bitmap(20, 20, PixelFormat.Format32bppArgb), 128);
                // A 24-bit RGB bitmap is rejected with an ApplicationException.
                Assert.Throws<ApplicationException>(() => WelvifenTools.UpdateLayeredWindowFromBitmap(form, new Bitmap(20, 20, PixelFormat.Format24bppRgb)));
            }
        }
    }
}
