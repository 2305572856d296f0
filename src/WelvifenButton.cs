/*
 * Draws an image button whose clickable area is the opaque pixels of its Image. Mouse moves test
 * the pixel under the cursor, set the hover flag and move the state between Normal, Over and Down.
 * Each real state change repaints, and the paint picks the image for that state. Presses outside
 * opaque pixels are ignored, so no Down state or base MouseDown follows. Text is drawn over the
 * image with alignment and pixel offsets, grey when disabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Drawing2D;

namespace TalvaTia
{
	public class WelvifenButton : Control
	{
		private bool _over = false;
		public WelvifenButton():
			base()
		{
			InitializeComponent();
			// UserPaint with AllPaintingInWmPaint leaves all drawing to the WM_PAINT path with no
			// separate background erase; together with double buffering, the state images swap
			// without flicker.
			SetStyle(	ControlStyles.UserPaint |
						ControlStyles.SupportsTransparentBackColor |
						ControlStyles.AllPaintingInWmPaint, true);
			DoubleBuffered = true;
		}

		/// <summary>
		/// Hover flag set only by the pixel test in OnMouseMove, not by MouseEnter; while Image is
		/// null it stays false, so presses are then ignored.
		/// </summary>
		protected bool over
		{
			get
			{
				return _over;
			}
		}
		
		private WelvifenButtonState _state = WelvifenButtonState.Normal;
		protected WelvifenButtonState state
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

		/// <summary>
		/// Repaints only on an actual change, so the many mouse moves that keep the same state
		/// cause no redraw.
		/// </summary>
		private void SetState(WelvifenButtonState newState)
		{
			if (_state != newState)
			{
				_state = newState;
				this.Invalidate();
			}
		}

		private bool _drawBorder = true;
		/// <summary>
		/// None of the appearance setters in this class call Invalidate, so a new value shows only
		/// at the next repaint, such as the next state change.
		/// </summary>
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

		private int _textLeftOffset = 0;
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

		private int _textTopOffset = 0;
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

		private WelvifenButton _neighborButton = null;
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

		private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
		[Browsable(true)]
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

		private ContentAlignment _imageAlign = ContentAlignment.MiddleCenter;
		[Browsable(true)]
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
		private Image _image;
		[Browsable(true)]
        public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Bindable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		
		protected override void OnPaint(PaintEventArgs pe)
		{
			// The base paint, which raises Paint handlers, runs only while DrawBorder is true;
			// otherwise this method paints its own background first.
			if (DrawBorder)
				base.OnPaint(pe);

			Graphics gr = pe.Graphics;

			if (!DrawBorder)
			{
				if (BackgroundImage != null)
				{
					// Copies the top-left Width by Height pixel area of BackgroundImage without
					// scaling.
					Rectangle destRect = new Rectangle(0, 0, Width, Height);
					Rectangle source = new Rectangle(0, 0, Width, Height);
					gr.DrawImage(BackgroundImage, destRect, source, GraphicsUnit.Pixel);
				}
				else
				{
					// A transparent BackColor skips the clear, leaving whatever was painted
					// beneath.
					if (BackColor != Color.Transparent)
						gr.Clear(BackColor);
				}
			}
			// Enabled: Normal uses Image, Over uses ImageOver and Down uses ImageDown, with no
			// fallback, so a null Over or Down image draws nothing in that state. Disabled:
			// ImageDisabled, or Image when that is null.
			Image im = Enabled ? ((state == WelvifenButtonState.Normal) ? Image : ((state == WelvifenButtonState.Over) ?
				_imageOver : _imageDown)) : ((_imageDisabled != null) ? _imageDisabled : Image);
			if (im != null)
			{
				int imageLeft = 0;
				int imageTop = 0;
					// The image is drawn at its own size at the point computed from ImageAlign,
					// the same placement OnMouseMove uses for its hit test.
					WelvifenTools.AlignmentToPosition(ref imageLeft, ref imageTop, ImageAlign, Width, Height, im.Width, im.Height);

				gr.DrawImage(im, imageLeft, imageTop, im.Width, im.Height);
			}

			if (Text!="")
			{
				// Disabled text is always grey, whatever ForeColor is.
				SolidBrush br = Enabled ? new SolidBrush(this.ForeColor) : new SolidBrush(Color.Gray);
				SizeF strSize = gr.MeasureString(Text, Font);
				int textLeft = 0;
				int textTop = 0;
				StringFormat format = new StringFormat();
							WelvifenTools.AlignmentToPosition(ref textLeft, ref textTop, ref format, TextAlign, Width, Height, (int)strSize.Width, (int)strSize.Height);
				// Offsets are added after alignment: an aligned left of 40 with TextLeftOffset 3
				// draws at 43.
				textLeft += TextLeftOffset;
				textTop += TextTopOffset;

				gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				gr.DrawString(Text, Font, br, textLeft, textTop, format);
				br.Dispose();
				format.Dispose();
			}
		}

		protected override void OnMouseDown(MouseEventArgs me)
		{
			// A press on a transparent pixel or outside the image is swallowed: no Down state and
			// no base MouseDown.
			if (!over) return;
			state = WelvifenButtonState.Down;
			base.OnMouseDown (me);
		}

		protected override void OnMouseUp(MouseEventArgs me)
		{
			if (!over)
			{
				// A press dragged onto a transparent pixel is released there without a MouseUp.
				state = WelvifenButtonState.Normal;
				return;
			}
			// A release on an opaque pixel returns to Over, since the cursor is still on the
			// image.
			state = WelvifenButtonState.Over;
			base.OnMouseUp (me);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Leaving clears both the hover flag and any Down state.
			_over = false;
			state = WelvifenButtonState.Normal;
			base.OnMouseLeave (e);
		}

		protected override void OnMouseMove(MouseEventArgs me)
		{
			base.OnMouseMove(me);

			// Without an Image no hit test runs, so the hover flag and the state keep their
			// values.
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
					// Converts to image coordinates: with the image aligned at (10, 5), a cursor
					// at (14, 9) samples pixel (4, 4).
					X-=alignX;
					Y-=alignY;

					Bitmap src = (Bitmap)Image;
					Color c = src.GetPixel(X, Y);
					// Any nonzero alpha counts as over; only fully transparent pixels count as
					// outside.
					_over = (c.A > 0);
				}

				// While Down, moves leave the state alone, so the pressed image stays until
				// MouseUp or MouseLeave even when the cursor slides onto transparent pixels.
				if (state!=WelvifenButtonState.Down)
					state = _over? WelvifenButtonState.Over : WelvifenButtonState.Normal;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
	}
}
