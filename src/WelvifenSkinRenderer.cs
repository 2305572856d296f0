/*
 * Builds the bitmaps drawn by skinned buttons, trackbars, text boxes, panels and selection strips,
 * by joining pieces taken from the project's resources. For a button, RenderButtonImages settles
 * on a skin size, possibly from the control's height, and fetches that state's background and the
 * control's icon. Tiny and Tab sizes tile a left, middle and right strip wide enough for the text;
 * Small, Big and Huge use one fixed image. The icon is then stamped on. The other public methods
 * join a left cap, a tiled middle and a right cap into a new transparent 32-bit ARGB bitmap, sized
 * from the control or from the width passed in.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using TalvaTia.Properties;

namespace TalvaTia
{
    public class WelvifenSkinRenderer
    {
        #region Public Enumerators

        /// <summary>
        /// Tiny and Tab are drawn as stretchable three-part strips, while Small, Big and Huge each
        /// use one fixed image. ByHeight lets RenderButtonImages choose among Tiny, Small, Big and
        /// Huge from the control's height.
        /// </summary>
        public enum WelvifenRenderingButtonSize
        {
            Tiny,
            Small,
            Big,
            Huge,
            ByHeight,
            Tab
        }

        /// <summary>
        /// Button state; it selects both the background pieces and the icon property that are used.
        /// </summary>
        public enum ImageType
        {
            Normal,
            Down,
            Over,
            DownOver,
            Disabled
        }
        #endregion

        #region All Buttons Render

        /// <summary>
        /// Returns null for any control that is not one of the three skinned button types, and also
        /// when a needed piece is missing. For Tiny and Tab the result is a new bitmap. For the
        /// fixed sizes it is whatever CopyBitmapTo32bits returns for the resource, with the icon
        /// drawn on it.
        /// </summary>
        public static Bitmap RenderButtonImages(Control ctrl, WelvifenRenderingButtonSize size, ImageType imageType)
        {
            if (!(ctrl is WelvifenRenderedButton) && !(ctrl is WelvifenRenderedSpeedButton) && !(ctrl is WelvifenTransparentButton))
                return null;

            // s holds the resolved size; only ByHeight is replaced, and every other value passes
            // through unchanged.
            WelvifenRenderingButtonSize s = size;
            if (size == WelvifenRenderingButtonSize.ByHeight)
            {
                // Each threshold is the height of the next larger skin, so a control gets the
                // largest skin that still fits it. For example, with a small skin 22 pixels tall
                // and a big one 30 pixels tall, a 25-pixel control gets Small. ByHeight never
                // resolves to Tab.
                if (ctrl.Height < Resources.btn_small_up.Height) s = WelvifenRenderingButtonSize.Tiny;
                else if (ctrl.Height < Resources.btn_big_up.Height) s = WelvifenRenderingButtonSize.Small;
                else if (ctrl.Height < Resources.btn_huge_up.Height) s = WelvifenRenderingButtonSize.Big;
                else s = WelvifenRenderingButtonSize.Huge;
            }

            // -1 is only a starting value; every branch below replaces it with the button's
            // ButtonSkinWidth.
            int skinWidth = -1;
            Point iconPosition = new Point();
            Bitmap icon = null;
            Bitmap ret = null;

            // The three branches read the same members from each button type. An icon property
            // whose image is not a Bitmap becomes null through the cast, and the button is then
            // drawn without an icon.
            if (ctrl is WelvifenRenderedSpeedButton)
            {
                WelvifenRenderedSpeedButton btn = ctrl as WelvifenRenderedSpeedButton;
                skinWidth = btn.ButtonSkinWidth;
                iconPosition = btn.ImageIconPosition;
                switch (imageType)
                {
                    case ImageType.Normal: icon = CopyBitmapTo32bits(btn.ImageIcon as Bitmap); break;
                    case ImageType.Down: icon = CopyBitmapTo32bits(btn.ImageIconDown as Bitmap); break;
                    case ImageType.Over: icon = CopyBitmapTo32bits(btn.ImageIconOver as Bitmap); break;
                    case ImageType.DownOver: icon = CopyBitmapTo32bits(btn.ImageIconDownOver as Bitmap); break;
                    case ImageType.Disabled: icon = CopyBitmapTo32bits(btn.ImageIconDisabled as Bitmap); break;
                }
            }
            else
                if (ctrl is WelvifenRenderedButton)
                {
                    WelvifenRenderedButton btn = ctrl as WelvifenRenderedButton;
                    skinWidth = btn.ButtonSkinWidth;
                    iconPosition = btn.ImageIconPosition;
                    switch (imageType)
                    {
                        case ImageType.Normal: icon = CopyBitmapTo32bits(btn.ImageIcon as Bitmap); break;
                        case ImageType.Down: icon = CopyBitmapTo32bits(btn.ImageIconDown as Bitmap); break;
                        case ImageType.Over: icon = CopyBitmapTo32bits(btn.ImageIconOver as Bitmap); break;
                        case ImageType.DownOver: icon = CopyBitmapTo32bits(btn.ImageIconDownOver as Bitmap); break;
                        case ImageType.Disabled: icon = CopyBitmapTo32bits(btn.ImageIconDisabled as Bitmap); break;
                    }
                }
                else
                {
                    WelvifenTransparentButton btn = ctrl as WelvifenTransparentButton;
                    skinWidth = btn.ButtonSkinWidth;
                    iconPosition = btn.ImageIconPosition;
                    switch (imageType)
                    {
                        case ImageType.Normal: icon = CopyBitmapTo32bits(btn.ImageIcon as Bitmap); break;
                        case ImageType.Down: icon = CopyBitmapTo32bits(btn.ImageIconDown as Bitmap); break;
                        case ImageType.Over: icon = CopyBitmapTo32bits(btn.ImageIconOver as Bitmap); break;
                        case ImageType.DownOver: icon = CopyBitmapTo32bits(btn.ImageIconDownOver as Bitmap); break;
                        case ImageType.Disabled: icon = CopyBitmapTo32bits(btn.ImageIconDisabled as Bitmap); break;
                    }
                }

            // retImage holds the background before the icon is added; only the Tiny and Tab path
            // builds it from three pieces.
            Bitmap retImage = null;
            switch (s)
            {
                case WelvifenRenderingButtonSize.Tiny:
                case WelvifenRenderingButtonSize.Tab:
                    Bitmap tinyimageLeft = null;
                    Bitmap tinyimageMid = null;
                    Bitmap tinyimageRight = null;
                    if (s == WelvifenRenderingButtonSize.Tiny)
                    {
                        switch (imageType)
                        {
                            case ImageType.Normal:
                                tinyimageLeft = CopyBitmapTo32bits(Resources.btn_tiny_left_up);
                                tinyimageMid = CopyBitmapTo32bits(Resources.btn_tiny_mid_up);
                                tinyimageRight = CopyBitmapTo32bits(Resources.btn_tiny_right_up);
                                break;
                            case ImageType.Disabled:
                                tinyimageLeft = CopyBitmapTo32bits(Resources.btn_tiny_left_disabled);
                                tinyimageMid = CopyBitmapTo32bits(Resources.btn_tiny_mid_disabled);
                                tinyimageRight = CopyBitmapTo32bits(Resources.btn_tiny_right_disabled);
                                break;
                            case ImageType.Down:
                                tinyimageLeft = CopyBitmapTo32bits(Resources.btn_tiny_left_down);
                                tinyimageMid = CopyBitmapTo32bits(Resources.btn_tiny_mid_down);
                                tinyimageRight = CopyBitmapTo32bits(Resources.btn_tiny_right_down);
                                break;
                            case ImageType.Over:
                                tinyimageLeft = CopyBitmapTo32bits(Resources.btn_tiny_left_over);
                                tinyimageMid = CopyBitmapTo32bits(Resources.btn_tiny_mid_over);
                                tinyimageRight = CopyBitmapTo32bits(Resources.btn_tiny_right_over);
                                break;
                            case ImageType.DownOver:
                                tinyimageLeft = CopyBitmapTo32bits(Resources.btn_tiny_left_down_over);
                                tinyimageMid = CopyBitmapTo32bits(Resources.btn_tiny_mid_down_over);
                                tinyimageRight = CopyBitmapTo32bits(Resources.btn_tiny_right_down_over);
                                break;
                        }
                    }
                    else
                    {
                        // Tabs have just two looks: Normal and Over use the off pieces, while
                        // Down, DownOver and Disabled use the on pieces.
                        if (imageType == ImageType.Normal || imageType == WelvifenSkinRenderer.ImageType.Over)
                        {
                            tinyimageLeft = CopyBitmapTo32bits(Resources.tab_small_off_left);
                            tinyimageMid = CopyBitmapTo32bits(Resources.tab_small_off_mid);
                            tinyimageRight = CopyBitmapTo32bits(Resources.tab_small_off_right);
                        }
                        else
                        {
                            tinyimageLeft = CopyBitmapTo32bits(Resources.tab_small_on_left);
                            tinyimageMid = CopyBitmapTo32bits(Resources.tab_small_on_mid);
                            tinyimageRight = CopyBitmapTo32bits(Resources.tab_small_on_right);
                        }
                    }
                    // The strip is sized to the text first. The icon is then drawn under the
                    // resizeable rule, which also places an icon that lies outside the skin.
                    retImage = RenderResizeableButton(ctrl, tinyimageLeft, tinyimageMid, tinyimageRight, icon, iconPosition, skinWidth);
                    ret = DrawIconOnResizeable(retImage, icon, iconPosition);
                    break;
                case WelvifenRenderingButtonSize.Small: {
                        switch (imageType)
                        {
                            case ImageType.Normal: retImage = CopyBitmapTo32bits(Resources.btn_small_up); break;
                            case ImageType.Down: retImage = CopyBitmapTo32bits(Resources.btn_small_down); break;
                            case ImageType.Over: retImage = CopyBitmapTo32bits(Resources.btn_small_over); break;
                            case ImageType.DownOver: retImage = CopyBitmapTo32bits(Resources.btn_small_down_over); break;
                            case ImageType.Disabled: retImage = CopyBitmapTo32bits(Resources.btn_small_disabled); break;
                        }
                        // A fixed image keeps its own size whatever the control's size, and an
                        // icon that does not fit inside it is left off.
                        ret = DrawIcon(retImage, icon, iconPosition);
                    }
                    break;
                case WelvifenRenderingButtonSize.Big: {
                        switch (imageType)
                        {
                            case ImageType.Normal: retImage = CopyBitmapTo32bits(Resources.btn_big_up); break;
                            case ImageType.Down: retImage = CopyBitmapTo32bits(Resources.btn_big_down); break;
                            case ImageType.Over: retImage = CopyBitmapTo32bits(Resources.btn_big_over); break;
                            case ImageType.DownOver: retImage = CopyBitmapTo32bits(Resources.btn_big_down_over); break;
                            case ImageType.Disabled: retImage = CopyBitmapTo32bits(Resources.btn_big_disabled); break;
                        }
                        ret = DrawIcon(retImage, icon, iconPosition);
                    }
                    break;
                case WelvifenRenderingButtonSize.Huge: {
                        switch (imageType)
                        {
                            case ImageType.Normal: retImage = CopyBitmapTo32bits(Resources.btn_huge_up); break;
                            case ImageType.Down: retImage = CopyBitmapTo32bits(Resources.btn_huge_down); break;
                            case ImageType.Over: retImage = CopyBitmapTo32bits(Resources.btn_huge_over); break;
                            case ImageType.DownOver: retImage = CopyBitmapTo32bits(Resources.btn_huge_down_over); break;
                            case ImageType.Disabled: retImage = CopyBitmapTo32bits(Resources.btn_huge_disabled); break;
                        }
                        ret = DrawIcon(retImage, icon, iconPosition);
                    }
                    break;
            }

            return ret;
        }

        

        /// <summary>
        /// Gives the text offset of whichever of the three button types the control is, and 0 for
        /// any other control; getTextTopOffset below follows the same rule.
        /// </summary>
        private static int getTextLeftOffset(Control ctrl)
        {
            int offset = 0;
            if (ctrl is WelvifenRenderedButton)
                offset = (ctrl as WelvifenRenderedButton).TextLeftOffset;
            else if (ctrl is WelvifenRenderedSpeedButton)
                offset = (ctrl as WelvifenRenderedSpeedButton).TextLeftOffset;
            else if (ctrl is WelvifenTransparentButton)
                offset = (ctrl as WelvifenTransparentButton).TextLeftOffset;
            return offset;
        }

        private static int getTextTopOffset(Control ctrl)
        {
            int offset = 0;
            if (ctrl is WelvifenRenderedButton)
                offset = (ctrl as WelvifenRenderedButton).TextTopOffset;
            else if (ctrl is WelvifenRenderedSpeedButton)
                offset = (ctrl as WelvifenRenderedSpeedButton).TextTopOffset;
            else if (ctrl is WelvifenTransparentButton)
                offset = (ctrl as WelvifenTransparentButton).TextTopOffset;
            return offset;
        }

        /// <summary>
        /// Width is the largest of three values: the preferred skin width, the two caps together,
        /// and the measured text plus the left offset plus both caps. Height is the tallest of the
        /// three pieces. Example: with 6-pixel caps, text measuring 40.8 plus an offset of 4 gives
        /// 44 + 12 = 56, so a preferred width of 80 wins. Returns null if any piece is missing.
        /// </summary>
        private static Bitmap RenderResizeableButton(Control ctrl, Bitmap bmpLeft, Bitmap bmpMid, Bitmap bmpRight, Bitmap ico, Point pos, int prefferedWidth)
        {
            if (bmpLeft == null || bmpMid == null || bmpRight == null) return null;
            // Keeps both caps whole even when the preferred width is smaller, including its
            // starting value of -1.
            int minWidth = Math.Max(prefferedWidth, bmpLeft.Width + bmpRight.Width);

            Graphics g = WelvifenTools.getMeasureGraphics(ctrl);
            SizeF sizeNeeded = g.MeasureString(ctrl.Text, ctrl.Font);
            // The configured offsets are added so the strip leaves room for the text where it is
            // offset.
            sizeNeeded.Width += getTextLeftOffset(ctrl);
            sizeNeeded.Height += getTextTopOffset(ctrl);

            int incLeft = 0;
            int incTop = 0;

            int maxHeight = Math.Max(Math.Max(bmpRight.Height, bmpMid.Height), bmpLeft.Height);
            int width = Math.Max(minWidth, (int) sizeNeeded.Width + bmpLeft.Width + bmpRight.Width);
            int height = maxHeight;

            int w = width;
            int h = height;

            // (-1, -1) means centered and counts as fitting. Any other position must keep the
            // whole icon inside the strip.
            bool iconFlag = ico != null;
            bool iconOnFlag = iconFlag && ((pos.X == -1 && pos.Y == -1) ||
                                           (pos.X >= 0 && pos.X <= w - ico.Width && pos.Y >= 0 && pos.Y <= h - ico.Height));

            // An icon outside the strip enlarges the bitmap to hold it, and a negative coordinate
            // shifts the skin right or down by that amount. Example: a 16x16 icon at (-4, 2) on a
            // 100x20 strip gives incx -4 and incy 0, producing a 104x20 bitmap with the skin drawn
            // from x 4.
            if (iconFlag && !iconOnFlag)
            {
                int incx = Math.Min(pos.X, incLeft);
                int incy = Math.Min(pos.Y, incTop);
                int newW = Math.Max(w, pos.X + ico.Width) - incx;
                int newH = Math.Max(h, pos.Y + ico.Height) - incy;
                incLeft = -incx;
                incTop = -incy;
                w = newW;
                h = newH;
            }

            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);

            Graphics graphics = Graphics.FromImage(bmp);
            // Starts fully transparent, so any area the pieces do not cover, such as room added
            // for an icon, stays see-through.
            graphics.Clear(Color.FromArgb(0, 0, 0, 0));

            // incLeft and incTop stay 0 unless an outside icon moved the skin.
            int x = incLeft;
            int y = incTop;
            int W = bmpLeft.Width;
            int H = bmpLeft.Height;
            graphics.DrawImage(bmpLeft, new Rectangle(x, y, W, H), new Rectangle(0, 0, W, H), GraphicsUnit.Pixel);

            x = incLeft + W;
            // From here W is the x where the right cap starts, which is where the tiled middle
            // ends.
            W = w - bmpRight.Width;

            int partWidth = bmpMid.Width;
            int partHeight = bmpMid.Height;

            Rectangle recDest = new Rectangle(incLeft, incTop, partWidth, partHeight);
            // Middle tiles repeat from the left cap to the right cap. Only the last tile's target
            // width is cut to the space left, while its source rectangle stays a full tile.
            for (int i = x; i < W; i += partWidth)
            {
                recDest.X = i;
                if (W - i < partWidth) recDest.Width = W - i;
                graphics.DrawImage(bmpMid, recDest, new Rectangle(0, 0, partWidth, partHeight), GraphicsUnit.Pixel);
            }

            // The right cap is placed against the bitmap's right edge, without the incLeft shift
            // applied to the left cap.
            x = w - bmpRight.Width;
            W = bmpRight.Width;
            H = bmpRight.Height;

            graphics.DrawImage(bmpRight, new Rectangle(x, y, W, H), new Rectangle(0, 0, W, H), GraphicsUnit.Pixel);
            graphics.Dispose();

            return bmp;
        }

        private static Bitmap DrawIcon(Bitmap bmp,Bitmap ico,Point pos)
        {
            return doDrawIcon(bmp, ico, pos, false);
        }

        private static Bitmap DrawIconOnResizeable(Bitmap bmp, Bitmap ico, Point pos)
        {
            return doDrawIcon(bmp, ico, pos, true);
        }

        /// <summary>
        /// Returns bmp unchanged when there is no icon or the icon is wider or taller than bmp, and
        /// returns null only when bmp is null. The icon is drawn into bmp itself, which is also the
        /// value returned.
        /// </summary>
        private static Bitmap doDrawIcon(Bitmap bmp, Bitmap ico, Point pos, bool resizeable)
        {
            if (bmp == null) return null;
            if (ico == null) return bmp;
            if (ico.Width > bmp.Width || ico.Height > bmp.Height) return bmp;

            // (-1, -1) asks for centering; for example, a 16-pixel icon on a 56-pixel image lands
            // at x = (56 - 16) / 2 = 20.
            if (pos.X == -1 && pos.Y == -1)
            {
                pos.X = (bmp.Width - ico.Width) / 2;
                pos.Y = (bmp.Height - ico.Height) / 2;
            }

            // An icon lying fully inside is drawn through GDI+, so its alpha blends over the
            // background.
            if (pos.X >= 0 && pos.X <= bmp.Width - ico.Width && pos.Y >= 0 && pos.Y <= bmp.Height - ico.Height)
            {
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(ico, new Rectangle(pos, ico.Size), new Rectangle(0, 0, ico.Width, ico.Height), GraphicsUnit.Pixel);
                g.Dispose();
            }
            else
                if (resizeable)
                {
                    int incx = Math.Min(pos.X, 0);
                    int incy = Math.Min(pos.Y, 0);
                    Point incPos = new Point(pos.X - incx, pos.Y - incy);
                    DrawAlphaBitmap(ref bmp, incPos, ico);
                }
            return bmp;
        }

        /// <summary>
        /// Copies the source pixels byte for byte into the destination at pos, replacing colour and
        /// alpha instead of blending them. Both byte indexes are computed as (x + y * width) * 4,
        /// so each row is taken as exactly width * 4 bytes of four-byte pixels.
        /// </summary>
        public static void DrawAlphaBitmap(ref Bitmap bmpDest,Point pos,Bitmap bmpSrc)
        {
            BitmapData bmpDestData = null, bmpSrcData = null;
            byte[] bmpDestArray = null, bmpSrcArray = null;

            WelvifenTools.RetreivePixels(ref bmpDest, ref bmpDestData, ref bmpDestArray);
            WelvifenTools.RetreivePixels(ref bmpSrc, ref bmpSrcData, ref bmpSrcArray);

            //actual drawing
            for (int j = 0; j < bmpSrc.Height; j++)
            {
                for (int i = 0; i < bmpSrc.Width; i++)
                {
                    int destX = i + pos.X;
                    int destY = j + pos.Y;
                    int srcID = ( i + j * bmpSrc.Width)*4;
                    int destID = (destX + destY * bmpDest.Width) * 4;
                    // The first index outside either array ends the method at once through the
                    // catch.
                    try
                    {
                        bmpDestArray[destID + 0] = bmpSrcArray[srcID + 0];
                        bmpDestArray[destID + 1] = bmpSrcArray[srcID + 1];
                        bmpDestArray[destID + 2] = bmpSrcArray[srcID + 2];
                        bmpDestArray[destID + 3] = bmpSrcArray[srcID + 3];
                   }
                    catch (Exception) {return;}
                }
            }

            WelvifenTools.ReleasePixels(ref bmpDest, ref bmpDestData, bmpDestArray);
            WelvifenTools.ReleasePixels(ref bmpSrc, ref bmpSrcData, bmpSrcArray);
        }

        /// <summary>
        /// Returns null for null input. A bitmap already in 32bpp ARGB comes back as the same
        /// instance, not a copy, so later drawing on the result changes the bitmap passed in. Any
        /// other format is redrawn pixel for pixel into a new 32bpp ARGB bitmap, which gives it an
        /// alpha channel.
        /// </summary>
        private static Bitmap CopyBitmapTo32bits(Bitmap bmpSrc)
        {
            if (bmpSrc == null) return null;
            if (bmpSrc.PixelFormat == PixelFormat.Format32bppArgb)
                return bmpSrc;

            Bitmap ret = new Bitmap(bmpSrc.Width, bmpSrc.Height, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(ret);
            Rectangle rec = new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height);
            g.DrawImage(bmpSrc, rec, rec, GraphicsUnit.Pixel);
            g.Dispose();
            return ret;
        }
        #endregion

        #region Special Controls
        /// <summary>
        /// The bar is 16 pixels narrower than the trackbar and at least 1 pixel wide, since a
        /// Bitmap cannot have zero width. Its height is that of the middle piece.
        /// </summary>
        public static Bitmap RenderTrackbarBar(WelvifenTrackBar trackBar)
        {
            Bitmap bmpLeft = Resources.trackbar_left;
            Bitmap bmpMid = Resources.trackbar_mid;
            Bitmap bmpRight = Resources.trackbar_right;

            int width = trackBar.Width - 16;
            if (width < 1) width = 1;

            Bitmap bmp = new Bitmap(width, bmpMid.Height, PixelFormat.Format32bppArgb);

            Graphics graphics = Graphics.FromImage(bmp);
            graphics.Clear(Color.FromArgb(0, 0, 0, 0));

            int x = 0;
            int w = bmpLeft.Width;
            int h = bmpLeft.Height;

            graphics.DrawImage(bmpLeft, new Rectangle(x, 0, w, h), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);

            //middle
            x = bmpLeft.Width;
            // The second value handed to the tiler is the x where the right cap begins, not a
            // width.
            w = width - bmpRight.Width;

            WelvifenTools.DrawHorizontallyTiledImage(graphics, x, w, bmpMid);

            //right
            x = width - bmpRight.Width;
            w = bmpRight.Width;
            h = bmpRight.Height;

            graphics.DrawImage(bmpRight, new Rectangle(x, 0, w, h), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
            graphics.Dispose();

            return bmp;
        }

        /// <summary>
        /// CutLeftEdge and CutRightEdge each leave out the matching cap, and the tiled middle then
        /// runs to that edge of the bitmap.
        /// </summary>
        public static Bitmap RenderTextBox(WelvifenRenderedTextBox textBox)
        {
            Bitmap bmpLeft = Resources.edit_textbox_left;
            Bitmap bmpMid = Resources.edit_textbox_middle;
            Bitmap bmpRight = Resources.edit_textbox_right;

            // Width follows the text box and height the middle piece, so no piece is stretched
            // vertically.
            int width = textBox.Width;

            Bitmap bmp = new Bitmap(width, bmpMid.Height, PixelFormat.Format32bppArgb);

            Graphics graphics = Graphics.FromImage(bmp);
            graphics.Clear(Color.FromArgb(0, 0, 0, 0));

            int x;
            int w;
            int h;

            if (!textBox.CutLeftEdge)
            {
                w = bmpLeft.Width;
                h = bmpLeft.Height;
                graphics.DrawImage(bmpLeft, new Rectangle(0, 0, w, h), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
            }

            x = textBox.CutLeftEdge ? 0 : bmpLeft.Width;
            w = textBox.CutRightEdge ? textBox.Width : textBox.Width - bmpRight.Width;

            WelvifenTools.DrawHorizontallyTiledImage(graphics, x, w, bmpMid);

            if (!textBox.CutRightEdge)
            {
                x = textBox.Width - bmpRight.Width;
                w = bmpRight.Width;
                h = bmpRight.Height;
                graphics.DrawImage(bmpRight, new Rectangle(x, 0, w, h), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
            }

            graphics.Dispose();

            return bmp;
        }

        /// <summary>
        /// Unlike the other strips, this one fills the panel's full height: each piece is stretched
        /// vertically from its own height to panel.Height.
        /// </summary>
        public static Bitmap RenderPanel(Control panel)
        {
            Bitmap bmpLeft = Resources.info_cloud_left_trans;
            Bitmap bmpMid = Resources.info_cloud_mid_trans;
            Bitmap bmpRight = Resources.info_cloud_right_trans;

            Bitmap bmp = new Bitmap(panel.Width, panel.Height, PixelFormat.Format32bppArgb);

            Graphics graphics = Graphics.FromImage(bmp);
            graphics.Clear(Color.FromArgb(0, 0, 0, 0));

            int x;
            int w = bmpLeft.Width;
            int h = bmpLeft.Height;
            // The left cap keeps its own width but takes the panel's height.
            graphics.DrawImage(bmpLeft, new Rectangle(0, 0, w, panel.Height), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);

            x = bmpLeft.Width;
            w = panel.Width - bmpRight.Width;
            h = panel.Height;
            int partWidth = bmpMid.Width;
            int partHeight = bmpMid.Height;

            Rectangle recDest = new Rectangle(0, 0, partWidth, h);
            // The last tile takes only the remaining width from its source, so it is cropped
            // rather than squeezed.
            for (int i = x; i < w; i += partWidth)
            {
                recDest.X = i;
                if (w - i < partWidth) recDest.Width = w - i;
                graphics.DrawImage(bmpMid, recDest, new Rectangle(0, 0, recDest.Width, partHeight), GraphicsUnit.Pixel);
            }
            x = panel.Width - bmpRight.Width;
            w = bmpRight.Width;
            h = bmpRight.Height;
            graphics.DrawImage(bmpRight, new Rectangle(x, 0, w, panel.Height), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
            graphics.Dispose();

            return bmp;
        }

        /// <summary>
        /// Builds a selection strip of the given width, which must be positive for the Bitmap
        /// constructor, and as tall as the middle piece. The left cap is drawn at its own size from
        /// x 0, and the right cap ends at the given width.
        /// </summary>
        public static Bitmap RenderH54SelectedArea(int width)
        {
            Bitmap bmpLeft = Resources.selected_area_left;
            Bitmap bmpMid = Resources.selected_area_mid;
            Bitmap bmpRight = Resources.selected_area_right;

            Bitmap bmp = new Bitmap(width, bmpMid.Height, PixelFormat.Format32bppArgb);

            Graphics graphics = Graphics.FromImage(bmp);
            graphics.Clear(Color.FromArgb(0, 0, 0, 0));

            int x;
            int w = bmpLeft.Width;
            int h = bmpLeft.Height;

            graphics.DrawImage(bmpLeft, new Rectangle(0, 0, w, h), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);

            x = bmpLeft.Width;
            w = width - bmpRight.Width;

            WelvifenTools.DrawHorizontallyTiledImage(graphics, x, w, bmpMid);

            x = width - bmpRight.Width;
            w = bmpRight.Width;
            h = bmpRight.Height;

            graphics.DrawImage(bmpRight, new Rectangle(x, 0, w, h), new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
            graphics.Dispose();

            return bmp;
        }

        #endregion
    }
}
