/*
 * Gives a PictureBox the same pixel-tested, three-state image button behaviour and text drawing,
 * and lets it sit over another control. Mouse actions that fall on transparent pixels or outside
 * the image are passed to BackgroundControl when that is a WelvifenSpeedButton. Each paint
 * invalidates ForegroundControl. A press or release on an opaque pixel changes the state and runs
 * the base handler; elsewhere it is only forwarded. In the designer the plain PictureBox paint is
 * used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Drawing2D;

namespace TalvaTia
{
    public class WelvifenPictureBoxButton : PictureBox
    {
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
        }
		#endregion

		private bool _over = false;
        private bool _drawBorder = true;

		private WelvifenButtonState _state = WelvifenButtonState.Normal;
        /// <summary>
        /// Control beneath this one that receives the forwarded mouse actions through
        /// InvokeBackgroundControlEvent.
        /// </summary>
        private Control _backgroundControl;
        /// <summary>
        /// Control drawn above this one; it is invalidated at the end of every paint outside the
        /// designer, so it redraws over the new image.
        /// </summary>
        private Control _foregroundControl;
        private int _textLeftOffset = 0;
        private int _textTopOffset = 0;
        private WelvifenButton _neighborButton = null;
        private ContentAlignment _imageAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// TextAlign defaults to MiddleLeft here, unlike WelvifenButton.
        /// </summary>
        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;

		public WelvifenPictureBoxButton():
			base()
		{
            // A transparent back color lets the parent show around the image's opaque pixels.
            BackColor = Color.Transparent;
            if (InitialImage == null)
            {
                InitialImage.Dispose();
                InitialImage = null;
            }
            if (ErrorImage == null)
            {
                ErrorImage.Dispose();
                ErrorImage = null;
            }

            InitializeComponent();
		}

        /// <summary>
        /// Private here, unlike WelvifenButton, so subclasses cannot set the state; each change
        /// repaints through SetState.
        /// </summary>
        private WelvifenButtonState state
        {
            get
            {
                return _state;
            }
            set
            {
                SetState(value);
            }
        }

        private void SetState(WelvifenButtonState newState)
        {
            if (_state != newState)
            {
                _state = newState;
                Invalidate();
            }
        }

        public bool DrawBorder
        {
            get
            {
                return _drawBorder;
            }
            set
            {
                _drawBorder = value;
            }
        }
        public Control BackgroundControl
        {
            get
            {
                return _backgroundControl;
            }
            set
            {
                _backgroundControl = value;
            }
        }
        public Control ForegroundControl
        {
            get
            {
                return _foregroundControl;
            }
            set
            {
                _foregroundControl = value;
            }
        }
		public int TextLeftOffset
		{
			get
			{
				return _textLeftOffset;
			}
			set
			{
				_textLeftOffset = value;
			}
		}
		public int TextTopOffset
		{
			get
			{
				return _textTopOffset;
			}
			set
			{
				_textTopOffset = value;
			}
		}
		public WelvifenButton NeighborButton
		{
			get
			{
				return _neighborButton;
			}
			set
			{
				_neighborButton = value;
			}
		}
        public ContentAlignment ImageAlign
		{
			get
			{
				return _imageAlign;
			}
			set
			{
				_imageAlign = value;
			}
		}
        public ContentAlignment TextAlign
		{
			get
			{
				return _textAlign;
			}
			set
			{
				_textAlign = value;
			}
		}

		
		protected override void OnPaint(PaintEventArgs pe)
		{

            // In the designer only the plain PictureBox rendering is shown, without state images,
            // text or invalidating ForegroundControl.
            if (DesignMode)
            {
                base.OnPaint(pe);
                return;
            }

            // Outside the designer, the base PictureBox paint runs only when DrawBorder is true.
            if (DrawBorder)
				base.OnPaint(pe);

			Graphics gr = pe.Graphics;

			// With DrawBorder false and no BackgroundImage nothing is painted beneath the image,
			// unlike WelvifenButton, which clears to BackColor.
			if (!DrawBorder)
			{
                if (BackgroundImage != null)
                {
                    // Stretch scales BackgroundImage to the client size; every other layout,
                    // including Tile, Center and Zoom, draws it unscaled at the top-left corner.
                    if (BackgroundImageLayout == ImageLayout.Stretch)
                    {
                        Rectangle destRect = new Rectangle(0, 0, Width, Height);
                        gr.DrawImage(BackgroundImage, destRect);
                    }
                    else
                    {
                        gr.DrawImageUnscaled(BackgroundImage, 0, 0);
                    }
                }
			}
			// Same state-to-image choice as WelvifenButton: ImageOver and ImageDown have no
			// fallback, and a disabled control uses ImageDisabled or else Image.
			Image im = Enabled ? ((state == WelvifenButtonState.Normal) ? Image : ((state == WelvifenButtonState.Over) ?
				_imageOver : _imageDown)) : ((_imageDisabled != null) ? _imageDisabled : Image);
			if (im != null)
			{
				int imageLeft = 0;
				int imageTop = 0;
				WelvifenTools.AlignmentToPosition(ref imageLeft, ref imageTop, ImageAlign, Width, Height, im.Width, im.Height);

				gr.DrawImage(im, imageLeft, imageTop, im.Width, im.Height);
			}

			if (Text!="")
			{
				SolidBrush br = Enabled ? new SolidBrush(ForeColor) : new SolidBrush(Color.Gray);
				SizeF strSize = gr.MeasureString(Text, Font);
				int textLeft = 0;
				int textTop = 0;
				StringFormat format = new StringFormat();
							WelvifenTools.AlignmentToPosition(ref textLeft, ref textTop, ref format, TextAlign, Width, Height, (int)strSize.Width, (int)strSize.Height);
				textLeft += TextLeftOffset;
				textTop += TextTopOffset;

				gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				gr.DrawString(Text, Font, br, textLeft, textTop, format);
				br.Dispose();
				format.Dispose();
			}

            if (ForegroundControl != null)
                ForegroundControl.Invalidate();
		}

        /// <summary>
        /// Mouse actions that can be passed on to the background control.
        /// </summary>
        enum BCEventType { MDown, MUp, MMove, MLeave };

        private void InvokeBackgroundControlEvent(BCEventType type, MouseEventArgs me)
        {
            // Forwarding happens only when the runtime type name matches exactly; a subclass of
            // WelvifenSpeedButton receives nothing.
            if (BackgroundControl != null)
                if (BackgroundControl.GetType().FullName == "TalvaTia.WelvifenSpeedButton")
                {
                    // The cast follows the exact type name check; down, up and move pass the
                    // MouseEventArgs on, while the leave call takes none.
                    WelvifenSpeedButton speedButton = BackgroundControl as WelvifenSpeedButton;
                    switch (type)
                    {
                        case BCEventType.MDown:  speedButton.InvokeMouseDown(me);  break;
                        case BCEventType.MUp:    speedButton.InvokeMouseUp(me);    break;
                        case BCEventType.MMove:  speedButton.InvokeMouseMove(me);  break;
                        case BCEventType.MLeave: speedButton.InvokeMouseLeave();   break;
                    }
                    
                }
        }
        
		protected override void OnMouseDown(MouseEventArgs me)
		{
            // A press that is not on an opaque pixel belongs to the control beneath: it is
            // forwarded, and neither the state nor the base handler sees it.
            if (!_over)
            {
                InvokeBackgroundControlEvent(BCEventType.MDown, me);
                return;
            }
            
			state = WelvifenButtonState.Down;
			base.OnMouseDown (me);
		}

		protected override void OnMouseUp(MouseEventArgs me)
		{
            if (!_over)
            {
                // A release follows the same rule as a press.
                InvokeBackgroundControlEvent(BCEventType.MUp, me);
                return;
            }

			state = WelvifenButtonState.Over;
			base.OnMouseUp (me);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
            // The background control hears of the leave first; the arguments built here are not
            // read in the MLeave branch.
            InvokeBackgroundControlEvent(BCEventType.MLeave, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));

			_over = false;
			state = WelvifenButtonState.Normal;

			base.OnMouseLeave (e);
		}

		protected override void OnMouseMove(MouseEventArgs me)
		{
			base.OnMouseMove(me);

			// Without an Image there is no hit test and nothing is forwarded on move.
			if (Image != null)
			{
				int alignX = 0;
				int alignY = 0;
				WelvifenTools.AlignmentToPosition(ref alignX, ref alignY, ImageAlign, Width, Height, Image.Width, Image.Height);

				int alignRight = alignX + Image.Width;
				int alignBottom = alignY + Image.Height;

				int X = me.X;
				int Y = me.Y;

				if (X < alignX || X >= alignRight || Y < alignY
					|| Y >= alignBottom)
				{
					_over = false;
				}
				else
				{
					X-=alignX;
					Y-=alignY;

					Bitmap src = (Bitmap)Image;
					Color c = src.GetPixel(X, Y);
					_over = (c.A > 0);
				}

				// While Down, the pressed state is kept until release or leave.
				if (state!=WelvifenButtonState.Down)
                    state = _over? WelvifenButtonState.Over : WelvifenButtonState.Normal;

            // On an opaque pixel the background control is sent a leave. Elsewhere it gets the
            // move with the arguments unchanged, so the coordinates stay relative to this control.
            InvokeBackgroundControlEvent(_over?BCEventType.MLeave:BCEventType.MMove, me);
			}
		}

		private Image _imageDown;
		public Image ImageDown
		{
			get
			{
				return _imageDown;
			}
			set
			{
				_imageDown = value;
			}
		}
		private Image _imageOver;
		public Image ImageOver
		{
			get
			{
				return _imageOver;
			}
			set
			{
				_imageOver = value;
			}
		}
		private Image _imageDisabled;
		public Image ImageDisabled
		{
			get
			{
				return _imageDisabled;
			}
			set
			{
				_imageDisabled = value;
			}
		}
    }
}
