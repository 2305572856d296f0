/*
 * Button that gets its normal, down, over, down-over and disabled images from
 * WelvifenSkinRenderer, based on its rendering size, text and icons, and then takes the size of
 * the normal image. RenderButton runs on Refresh, on text change when enabled, and on first paint.
 * In the designer it also runs when the icon, skin width, rendering size or size changes. The
 * skipRender flag keeps it idle during construction and during its own resize. At run time
 * PreRendered makes it return early, and OnPaint then renders missing state images one by one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TalvaTia
{
    /// <summary>
    /// Button whose normal, down, over, down-over and disabled images are produced by
    /// WelvifenSkinRenderer from its size, text and icon, and which resizes itself to the rendered
    /// images.
    /// </summary>
    public class WelvifenRenderedButton : WelvifenButton
    {        
        /// <summary>
        /// A public field; RenderButton stores the down-over image here.
        /// </summary>
        [Browsable(false)]
        public Image ImageDownOver;
        private Image _imageIcon;
        private Image _imageIconDown;
        private Image _imageIconOver;
        private Image _imageIconDownOver;
        private Image _imageIconDisabled;
        /// <summary>
        /// A negative X counts as extra width in RenderedButtonWidth; the default (-1, -1) adds one
        /// pixel.
        /// </summary>
        private Point _imageIconPosition = new Point(-1, -1);
        private bool _preRendered;
        /// <summary>
        /// -1 sets no minimum, so Math.Max in RenderedButtonWidth picks the text-based width
        /// whenever the text is measured.
        /// </summary>
        private int _buttonSkinWidth = -1;
        private WelvifenSkinRenderer.WelvifenRenderingButtonSize _renderingSize;
        /// <summary>
        /// Starts true so any rendering triggered during construction does nothing until the
        /// constructor finishes.
        /// </summary>
        private bool skipRender = true;

        #region =========  Constructor  ===========
        private System.ComponentModel.IContainer components;

        public WelvifenRenderedButton()
        {
            this.InitializeComponent();
            // Clears any images the base button set up while skipRender still blocks rendering.
            base.Image = null;
            base.ImageDown = null;
            base.ImageOver = null;
            base.ImageDisabled = null;
            skipRender = false;
        }
        #endregion

        #region =========  Public interface  ===========
        [Browsable(false)]
        new public Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }
        [Browsable(false)]
        new public Image ImageDown
        {
            get { return GetImage(base.ImageDown); }
            set { base.ImageDown = value; }
        }
        [Browsable(false)]
        new public Image ImageOver
        {
            get { return GetImage(base.ImageOver); }
            set { base.ImageOver = value;  }
        }
        [Browsable(false)]
        new public Image ImageDisabled
        {
            get { return GetImage(base.ImageDisabled); }
            set { base.ImageDisabled = value;  }
        }

        public Point ImageIconPosition
        {
            get { return _imageIconPosition; }
            set { _imageIconPosition = value; DesignerRenderButton(); }
        }
        public Image ImageIcon
        {
            get { return _imageIcon; }
            set { _imageIcon = value; DesignerRenderButton(); }
        }
        public Image ImageIconDown
        {
            get
            {
                // If no override -> normal image
                if (_imageIconDown != null)
                    return _imageIconDown;
                else
                    return _imageIcon;
            }
            set { _imageIconDown = value; }
        }
        public Image ImageIconOver
        {
            get
            {
                // If no override -> normal image
                if (_imageIconOver != null)
                    return _imageIconOver;
                else
                    return _imageIcon;
            }
            set { _imageIconOver = value; }
        }
        public Image ImageIconDownOver
        {
            get
            {
                // If no override -> normal image
                if (_imageIconDownOver != null)
                    return _imageIconDownOver;
                else
                    return _imageIcon;
            }
            set { _imageIconDownOver = value; }
        }
        public Image ImageIconDisabled
        {
            get
            {
                // If no override -> normal image
                if (_imageIconDisabled != null)
                    return _imageIconDisabled;
                else
                    return _imageIcon;
            }
            set { _imageIconDisabled = value; }
        }

        /// <summary>
        /// When true at run time, RenderButton returns at once and keeps whatever images are
        /// already assigned. In the designer it has no effect.
        /// </summary>
        public bool PreRendered
        {
            get { return _preRendered; }
            set { _preRendered = value; }
        }
        public int ButtonSkinWidth
        {
            get { return _buttonSkinWidth; }
            set { _buttonSkinWidth = value; DesignerRenderButton(); }
        }

        public WelvifenSkinRenderer.WelvifenRenderingButtonSize RenderingSize
        {
            get { return _renderingSize; }
            set
            {
                // Re-renders in the designer only when the size really changes.
                if (_renderingSize != value)
                {
                    _renderingSize = value;
                    DesignerRenderButton();
                }
            }
        }

        #endregion

        #region ========== Public Implementation ==========
        /// <summary>
        /// In design mode the down, over and disabled getters return null whatever base holds, so
        /// code reading those properties there sees no image.
        /// </summary>
        private Image GetImage(Image img)
        {
            if (this.DesignMode)
                return null;
            return img;
        }
        private void ClearImage(Image img)
        {
            // Disposes the image; a null image is skipped.
            Bitmap bmp = (Bitmap)img;
            if (bmp != null)
            {
                bmp.Dispose();
            }
        }
        private void ClearImages()
        {
            // Each image is disposed first and then its property set to null, so RenderButton
            // starts from an empty set.
            ClearImage(this.Image);
            ClearImage(this.ImageDown);
            ClearImage(this.ImageOver);
            ClearImage(this.ImageDownOver);
            ClearImage(this.ImageDisabled);
            this.Image = null;
            this.ImageDown = null;
            this.ImageOver = null;
            this.ImageDownOver = null;
            this.ImageDisabled = null;
        }

        /// <summary>
        /// Re-renders only in the designer. At run time the property setters just store their
        /// value, and the images change at the next RenderButton.
        /// </summary>
        private void DesignerRenderButton()
        {
            if (DesignMode)
            {
                RenderButton();
            }
        }
        public override void Refresh()
        {
            // Images are rendered before the base repaint so that the repaint uses the new ones.
            RenderButton();
            base.Refresh();
        }

        /// <summary>
        /// Renders the button images and resizes the button to fit them.
        /// Rendering is skipped at runtime when PreRendered is set.
        /// </summary>
        public void RenderButton()
        {
            // Set while the constructor runs and while this method resizes the button, so the
            // OnResize it triggers cannot start a nested render.
            if (skipRender)
                return;

            // if
            // we are NOT designing (then it is sure we are running)
            // AND we are pre rendered
            if (!DesignMode && _preRendered)
            {
                return;
            }
            ClearImages();


            // Each state image is rendered separately from the current rendering size, text and
            // icons.
            Image = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Normal);
            ImageDown = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Down);
            ImageOver = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Over);
            ImageDownOver = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.DownOver);
            ImageDisabled = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Disabled);


            int newWidth = 0;
            int newHeight = 0;
            // If the normal image is null, reading its size throws. Every image is then cleared
            // and the size stays as it was.
            try
            {
                newWidth = this.Image.Width;
                newHeight = this.Image.Height;
            }
            catch (Exception)
            {
                ClearImages();
            }
            // A zero width or height also leaves the size alone; after the exception above, both
            // stay 0.
            if (newWidth != 0 && newHeight != 0)
            {
                // skipRender is raised around the resize so that OnResize does not render again. A
                // text change that renders a 90 x 24 image sets Width 90 and Height 24 once, with
                // no second pass.
                skipRender = true;
                this.Width = newWidth;
                this.Height = newHeight;
                skipRender = false;
            }
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Re-renders only in design mode; at run time a resize keeps the current images.
            DesignerRenderButton();
        }

        bool _renderButtonOnTextChange = true;
        public bool RenderButtonOnTextChange
        {
            get { return _renderButtonOnTextChange; }
            set { _renderButtonOnTextChange = value; }
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Render button automatically to fit the text
            if (this.RenderButtonOnTextChange)
                RenderButton();
        }

        private bool firstPaint = true;
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (firstPaint)
            {
                // The first paint renders the full set once, so a button configured at run time
                // shows images without an explicit Refresh.
                firstPaint = false;
                RenderButton();
            }

            // The checks read base rather than the properties, because the down, over and disabled
            // getters return null in design mode. Any state still empty, such as after a
            // pre-rendered early return, is rendered on its own here. The down-over image is not
            // filled in this way.
            if(base.Image == null)
                this.Image = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Normal);
            if(base.ImageDown == null)
                this.ImageDown = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Down);
            if(base.ImageOver == null)
                this.ImageOver = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Over);
            if(base.ImageDisabled == null)
                this.ImageDisabled = WelvifenSkinRenderer.RenderButtonImages(this, RenderingSize, WelvifenSkinRenderer.ImageType.Disabled);

            base.OnPaint(pe);
        }
        #endregion
        #region ========== measuring  ========
        public int RenderedButtonWidth
        {
            get
            {
                // Text length
                int textWidth = (int)WelvifenTools.getMeasureGraphics(this).MeasureString(this.Text, this.Font).Width;
                // Text width plus 16 pixels and the text offset, raised to ButtonSkinWidth if that
                // is larger. With 50-pixel text, offset 0 and skin width -1 this gives max(-1, 66)
                // = 66.
                int overridingWidth = Math.Max(this.ButtonSkinWidth, textWidth + 16 + this.TextLeftOffset);


                // Never less than the current width: with the 66 above and a current width of 40,
                // the result is 66.
                int extWidth = Math.Max(this.Width, overridingWidth);

                // Take icon into account
                Point iconPos = this.ImageIconPosition;
                if (iconPos.X < 0)
                {
                    // Subtracting a negative X adds its size: X = -1 turns 66 into 67, and X = -8
                    // would add 8.
                    extWidth -= this.ImageIconPosition.X;
                }

                return extWidth;
            }
        }

        #endregion 

        #region Component Designer generated code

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
        #endregion
    }
}
