/*
 * Checks the images the skin renderer builds for rendered buttons, track bars, text boxes, panels
 * and selected areas. It compares sizes and the gray value at sample pixels against expected
 * colours. The button tests show the controls first, then set the size, text and icon, and read
 * the images the renderer returns. They use PreRendered where a change of text or height must
 * leave the button's images as they are.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;
using Size = TalvaTia.WelvifenSkinRenderer.WelvifenRenderingButtonSize;
using Type = TalvaTia.WelvifenSkinRenderer.ImageType;

namespace TalvaTia.Tests
{
    public class SkinTests
    {
        /// <summary>
        /// Expected ARGB values at sample pixels: normal, pressed and disabled button faces, the
        /// end-cap pieces, and the middle fill.
        /// </summary>
        static readonly int Normal = Color.FromArgb(0xA0, 0xA0, 0xA0).ToArgb();
        static readonly int Down = Color.FromArgb(0x70, 0x70, 0x70).ToArgb();
        static readonly int Disabled = Color.FromArgb(0xD8, 0xD8, 0xD8).ToArgb();
        static readonly int Cap = Color.FromArgb(0xC8, 0xC8, 0xC8).ToArgb();
        static readonly int Middle = Color.FromArgb(0xE0, 0xE0, 0xE0).ToArgb();

        /// <summary>
        /// A solid red 16×16 icon, so its pixels stand apart from the gray skin.
        /// </summary>
        static Bitmap Icon()
        {
            Bitmap icon = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(icon))
                g.Clear(Color.Red);
            return icon;
        }

        /// <summary>
        /// The width the tests expect at Tiny size: the caption measured with the shared measuring
        /// Graphics, truncated to an integer, plus 8.
        /// </summary>
        static int TinyWidth(Control c)
        {
            return (int)WelvifenTools.getMeasureGraphics(c).MeasureString(c.Text, c.Font).Width + 8;
        }

        /// <summary>
        /// Each state image has the Tiny height of 20 and the caption-based width, and the button
        /// is resized to match.
        /// </summary>
        [Fact]
        public void J04_RenderedButton_RendersItsImagesFromTheSkinAndResizes()
        {
            WelvifenRenderedButton button = new WelvifenRenderedButton();
            using (Ui.Show(button))
            {
                button.RenderingSize = Size.Tiny;
                button.Text = "OK";
                Image[] images = { button.Image, button.ImageDown, button.ImageOver, button.ImageDownOver, button.ImageDisabled };
                foreach (Image image in images)
                    Assert.Equal(new System.Drawing.Size(TinyWidth(button), 20), image.Size);
                Assert.Equal(new System.Drawing.Size(TinyWidth(button), 20), button.Size);
                Assert.Equal(Normal, ((Bitmap)button.Image).GetPixel(0, 0).ToArgb());
                Assert.Equal(Down, ((Bitmap)button.ImageDown).GetPixel(0, 0).ToArgb());
                // The default icon position (-1, -1) widens the measured width by one pixel.
                Assert.Equal(TinyWidth(button) + 8 + 1, button.RenderedButtonWidth);

                // A Refresh re-renders for a new size; PreRendered keeps the images at run time.
                button.RenderingSize = Size.Big;
                // After Refresh the Big size gives 100×32. With PreRendered set, a longer caption
                // no longer changes the image size.
                button.Refresh();
                Assert.Equal(new System.Drawing.Size(100, 32), button.Size);
                button.PreRendered = true;
                button.Text = "A much longer caption";
                Assert.Equal(new System.Drawing.Size(100, 32), button.Image.Size);
            }
        }

        /// <summary>
        /// The speed and transparent buttons both render at Small size.
        /// </summary>
        [Fact]
        public void J05_RenderButtonImages_ForEachRenderedButtonKindWithACentredIcon()
        {
            WelvifenRenderedSpeedButton speed = new WelvifenRenderedSpeedButton();
            WelvifenTransparentButton transparent = new WelvifenTransparentButton();
            using (Ui.Show(speed, transparent))
            {
                transparent.Text = "Go";
                speed.ImageIcon = Icon();
                transparent.ImageIcon = Icon();
                foreach (Control c in new Control[] { speed, transparent })
                {
                    Bitmap small = WelvifenSkinRenderer.RenderButtonImages(c, Size.Small, Type.Normal);
                    Assert.Equal(new System.Drawing.Size(80, 24), small.Size);
                    // The 16×16 icon is centred on the 80×24 face: (80 − 16) / 2 = 32 and (24 −
                    // 16) / 2 = 4. So (32, 4) is icon and (31, 4) is skin.
                    Assert.Equal(Color.Red.ToArgb(), small.GetPixel(32, 4).ToArgb());
                    Assert.Equal(Normal, small.GetPixel(31, 4).ToArgb());
                }
                Assert.Equal(TinyWidth(transparent), WelvifenSkinRenderer.RenderButtonImages(transparent, Size.Tiny, Type.Over).Width);
                // A plain WelvifenButton gets no image.
                Assert.Null(WelvifenSkinRenderer.RenderButtonImages(new WelvifenButton(), Size.Small, Type.Normal));
            }
        }

        [Fact]
        public void RenderButtonImages_PicksTheSkinBySizeTabStateAndHeight()
        {
            WelvifenRenderedButton button = new WelvifenRenderedButton();
            using (Ui.Show(button))
            {
                // For Tab size the Over state reads as the normal face and Disabled reads as the
                // pressed face. The Huge disabled image is 120×48.
                Assert.Equal(Normal, WelvifenSkinRenderer.RenderButtonImages(button, Size.Tab, Type.Over).GetPixel(0, 0).ToArgb());
                Assert.Equal(Down, WelvifenSkinRenderer.RenderButtonImages(button, Size.Tab, Type.Disabled).GetPixel(0, 0).ToArgb());
                Bitmap hugeDisabled = WelvifenSkinRenderer.RenderButtonImages(button, Size.Huge, Type.Disabled);
                Assert.Equal(new System.Drawing.Size(120, 48), hugeDisabled.Size);
                Assert.Equal(Disabled, hugeDisabled.GetPixel(0, 0).ToArgb());
                // ByHeight takes the largest skin no taller than the control.
                button.PreRendered = true;
                // Expected widths by height: 23 is below Small's 24, so Tiny is used. 31 is below
                // Big's 32, so Small's 80 is used. 32 and 48 match Big (100) and Huge (120).
                int[] heights = { 23, 31, 32, 48 };
                int[] widths = { TinyWidth(button), 80, 100, 120 };
                for (int i = 0; i < heights.Length; i++)
                {
                    button.Height = heights[i];
                    Assert.Equal(widths[i], WelvifenSkinRenderer.RenderButtonImages(button, Size.ByHeight, Type.Normal).Width);
                }
            }
        }

        [Fact]
        public void RenderButtonImages_GrowsTheCanvasForAnIconOutsideIt()
        {
            WelvifenRenderedButton button = new WelvifenRenderedButton();
            using (Ui.Show(button))
            {
                button.PreRendered = true;
                button.Text = "Go";
                button.ImageIcon = Icon();
                // The icon starts 4 px left of the face and 2 px down.
                button.ImageIconPosition = new Point(-4, 2);
                // Read from a drawn copy, as a button paints it.
                Bitmap bmp = new Bitmap(WelvifenSkinRenderer.RenderButtonImages(button, Size.Tiny, Type.Normal));
                // The canvas grows 4 px and the skin shifts right. The first columns are
                // transparent and the skin starts by x 4. The icon now spans (0, 2) to (15, 17).
                Assert.Equal(new System.Drawing.Size(TinyWidth(button) + 4, 20), bmp.Size);
                Assert.Equal(0, bmp.GetPixel(1, 0).A);
                Assert.Equal(Normal, bmp.GetPixel(4, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 2).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(15, 17).ToArgb());
            }
        }

        [Fact]
        public void J06_SkinRenderer_BuildsBarsBoxesPanelsAndAreasFromThePieces()
        {
            WelvifenTrackBar track = new WelvifenTrackBar();
            track.Width = 100;
            WelvifenRenderedTextBox textBox = new WelvifenRenderedTextBox();
            textBox.Width = 50;
            Panel panel = new Panel();
            panel.Size = new System.Drawing.Size(100, 150);

            // A 100 px track gives an 84×6 bar, with caps at both ends and the middle fill between
            // them.
            Bitmap bar = WelvifenSkinRenderer.RenderTrackbarBar(track);
            Assert.Equal(new System.Drawing.Size(84, 6), bar.Size);
            Assert.Equal(new[] { Cap, Middle, Cap }, new[] { bar.GetPixel(0, 0).ToArgb(), bar.GetPixel(40, 0).ToArgb(), bar.GetPixel(83, 0).ToArgb() });

            Bitmap box = WelvifenSkinRenderer.RenderTextBox(textBox);
            Assert.Equal(new System.Drawing.Size(50, 35), box.Size);
            Assert.Equal(new[] { Cap, Cap }, new[] { box.GetPixel(0, 0).ToArgb(), box.GetPixel(49, 0).ToArgb() });
            // Cutting both edges replaces the end caps of the 50×35 box with middle fill.
            textBox.CutLeftEdge = true;
            textBox.CutRightEdge = true;
            box = WelvifenSkinRenderer.RenderTextBox(textBox);
            Assert.Equal(new[] { Middle, Middle }, new[] { box.GetPixel(0, 0).ToArgb(), box.GetPixel(49, 0).ToArgb() });

            Bitmap cloud = WelvifenSkinRenderer.RenderPanel(panel);
            Assert.Equal(new System.Drawing.Size(100, 150), cloud.Size);
            Assert.Equal(new[] { Cap, Middle, Cap }, new[] { cloud.GetPixel(0, 0).ToArgb(), cloud.GetPixel(50, 0).ToArgb(), cloud.GetPixel(99, 0).ToArgb() });

            // For width 100 the area is 100×54. On its bottom row the caps end at x 5 and start
            // again at x 94, with middle fill from x 6.
            Bitmap area = WelvifenSkinRenderer.RenderH54SelectedArea(100);
            Assert.Equal(new System.Drawing.Size(100, 54), area.Size);
            Assert.Equal(new[] { Cap, Middle, Cap }, new[] { area.GetPixel(5, 53).ToArgb(), area.GetPixel(6, 53).ToArgb(), area.GetPixel(94, 53).ToArgb() });

            // DrawAlphaBitmap replaces the pixels, alpha included, instead of blending.
            Bitmap dest = new Bitmap(10, 10, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(dest))
                g.Clear(Color.Blue);
            // The fully transparent 4×4 source covers x 2 to 5 and y 3 to 6. Those pixels become
            // alpha 0, while (1, 3) and (6, 6) stay opaque blue.
            WelvifenSkinRenderer.DrawAlphaBitmap(ref dest, new Point(2, 3), new Bitmap(4, 4, PixelFormat.Format32bppArgb));
            Assert.Equal(new[] { 255, 0, 0, 255 }, new int[] { dest.GetPixel(1, 3).A, dest.GetPixel(2, 3).A, dest.GetPixel(5, 6).A, dest.GetPixel(6, 6).A });
        }
    }
}
