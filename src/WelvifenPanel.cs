/*
 * Panel that paints its own background from two optional images: a top strip drawn from the top
 * edge and a client image filling the area below it. BackImageStyle places both images at the left
 * padding, centered, or across the full width; in the full-width case the top strip is tiled
 * rather than stretched. Outside the designer, background erasing is skipped and OnPaint clears
 * with BackColor itself; in design mode the base panel paints instead.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace TalvaTia
{
    public class WelvifenPanel : System.Windows.Forms.Panel 
    {
        public enum ImageStyle { Left, Center, Client };

        private System.ComponentModel.IContainer components;
        private Image _backgroundImageTop, _backgroundImageClient;
        /// <summary>
        /// Center is the default placement for both images.
        /// </summary>
        private ImageStyle _backImageStyle = ImageStyle.Center;

        public WelvifenPanel()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
        }

        public Image BackgroundImageTop
        {
            get { return this._backgroundImageTop; }
            set { _backgroundImageTop = value; Invalidate(); }
        }

        public Image BackgroundImageClient
        {
            get { return this._backgroundImageClient; }
            set { _backgroundImageClient = value; Invalidate(); }
        }
        public ImageStyle BackImageStyle
        {
            get { return _backImageStyle; }
            // Unlike the image setters, this does not invalidate, so a new style appears at the
            // next repaint.
            set { _backImageStyle = value; }
        }

        protected override void WndProc(ref Message m)
        {
            // Skipping WM_ERASEBKGND at run time leaves all background work to OnPaint's Clear and
            // avoids a separate erase pass that could flicker.
            if ((m.Msg == 0x0014)) // WM_ERASEBKGND
            {
                if (!DesignMode)
                    return;
            }
            base.WndProc(ref m);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (this.DesignMode)
            {
                base.OnPaint(pe);
                return;
            }

            Graphics g = pe.Graphics;

            g.Clear(this.BackColor);
            if (this.BackgroundImageClient != null)
            {
                int posX = 0;

                int width = this.ClientRectangle.Width;

                // The client image starts below the top strip: a 20-pixel-high top image moves it
                // down to y = 20 and makes it 20 pixels shorter.
                int offsetY = (this.BackgroundImageTop == null) ? 0 : this.BackgroundImageTop.Height;
                switch (this._backImageStyle)
                {
                    case ImageStyle.Left:
                        posX = this.Padding.Left;
                        width = this.BackgroundImageClient.Width;
                        break;
                    case ImageStyle.Center:
                        // Centering can give a negative x. A 300-pixel panel and a 100-pixel image
                        // give (300 - 100) / 2 = 100; a 400-pixel image gives -50 and spills past
                        // both sides.
                        posX = (this.ClientRectangle.Width - this.BackgroundImageClient.Width) / 2;
                        width = this.BackgroundImageClient.Width;
                        break;
                    // Client style keeps x at 0 and the full client width, so the image is
                    // stretched across the panel.
                    default:
                        break;
                }


                Rectangle destinationRectangle = new Rectangle(posX, offsetY, width, this.ClientRectangle.Height - offsetY);

                g.DrawImage(
                    this.BackgroundImageClient,
                    destinationRectangle);
            }

            // The top strip is always drawn at its own height from y = 0; only its x and width
            // depend on the style.
            if (this.BackgroundImageTop != null)
            {
                bool tile = false;

                int posX = 0;

                int width = this.ClientRectangle.Width;
                #region switch (this._backImageStyle)
                switch (this._backImageStyle)
                {
                    case ImageStyle.Client:
                        tile = true;
                        break;
                    case ImageStyle.Left:
                        posX = this.Padding.Left;
                        width = this.BackgroundImageTop.Width;
                        break;
                    case ImageStyle.Center:
                        posX = (this.ClientRectangle.Width - this.BackgroundImageTop.Width) / 2;
                        width = this.BackgroundImageTop.Width;
                        break;
                    default:
                        break;
                }
                #endregion

                // Client style tiles the strip across the full client width instead of stretching
                // it. The other styles draw it once at its own width.
                if (tile)
                {
                    // draw tiled
                    WelvifenTools.DrawHorizontallyTiledImage(g, width, BackgroundImageTop);
                }
                else
                {
                    Rectangle destinationRectangle = new Rectangle(posX, 0, width, this.BackgroundImageTop.Height);
                    g.DrawImage(this.BackgroundImageTop, destinationRectangle);
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
