/*
 * A mouse-driven volume control drawn entirely from assignable images: an optional mute toggle at
 * the left, an indicator strip split between a full and an empty image in proportion to Value, and
 * a knob under the strip centred on Value's position. Every rectangle is recomputed from the
 * current images and value each time it is read. A press on the mute image toggles Mute and raises
 * MuteChanged. A press on the knob or the indicator's lower-right wedge starts a drag in which
 * SetVolume maps the pointer's X back to Value and raises VolumeChanged, until the button is
 * released. Setting an image does not repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TalvaTia
{
	public class WelvifenVolumeBar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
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

		private int _maximum = 255;
		private int _minimum = 0;
		/// <summary>
		/// Defaults give a 0 to 255 range starting at 200.
		/// </summary>
		private int _value = 200;
		private Image _imageEmpty = null;
		private Image _imageFull = null;
		private Image _imageKnob = null;
		private Image _imageMuteOn = null;
		private Image _imageMuteOff = null;
		private bool mute = false;
		/// <summary>
		/// Set by a press on the knob or wedge and cleared on mouse up; while set, mouse moves keep
		/// updating Value.
		/// </summary>
		private bool knobCatched = false;

		public WelvifenVolumeBar()
		{
			InitializeComponent();
			DoubleBuffered = true;
		}

		public event EventHandler MuteChanged;
		public void OnMuteChanged()
		{
			if (MuteChanged != null)
			{
				MuteChanged(this, new EventArgs());
			}
		}
		public event EventHandler VolumeChanged;
		public void OnVolumeChanged()
		{
			if (VolumeChanged != null)
			{
				VolumeChanged(this, new EventArgs());
			}
		}

		public int Maximum
		{
			get { return _maximum; }
			set { SetMaximum(value); }
		}
		public int Minimum
		{
			get { return _minimum; }
			set { SetMinimum(value); }
		}
		public int Value
		{
			get { return _value; }
			set { SetValue(value); }
		}
		public Image ImageEmpty { get { return _imageEmpty; } set { _imageEmpty = value; } }
		public Image ImageFull { get { return _imageFull; } set { _imageFull = value; } }
		public Image ImageKnob { get { return _imageKnob; } set { _imageKnob = value; } }
		public Image ImageMuteOn { get { return _imageMuteOn; } set { _imageMuteOn = value; } }
		public Image ImageMuteOff { get { return _imageMuteOff; } set { _imageMuteOff = value; } }
		
		/// <summary>
		/// Repaints from half a knob left of the indicator to the right edge, then the whole
		/// control; the stored value is not re-clamped to the new limit, as only SetValue clamps.
		/// </summary>
		private void SetMaximum(int val)
		{
			_maximum = val;

			// invalidate knob area
			int knobLeft = muteRect.Right - knobRect.Width / 2;
			Invalidate(new Rectangle(knobLeft, 0, Width - knobLeft, Height));

			Invalidate();
		}

		private void SetMinimum(int val)
		{
			_minimum = val;

			// invalidate knob area
			int knobLeft = muteRect.Right - knobRect.Width / 2;
			Invalidate(new Rectangle(knobLeft, 0, Width - knobLeft, Height));
		}

		/// <summary>
		/// Clamps into Minimum..Maximum: with 0 and 255, 300 becomes 255 and -5 becomes 0. Only the
		/// area from half a knob left of the indicator to the right edge is repainted, leaving the
		/// mute image alone.
		/// </summary>
		private void SetValue(int val)
		{
			_value = (val > _maximum ? _maximum : (val < _minimum ? _minimum : val));

			// invalidate knob area
			int knobLeft = muteRect.Right - knobRect.Width / 2;
			Invalidate(new Rectangle(knobLeft, 0, Width - knobLeft, Height));
		}

		public bool Mute
		{
			get { return mute; }
			set 
			{ 
				mute = value;
				Invalidate( muteRect );
			}
		}

		/// <summary>
		/// Sits at x 0 with its bottom 3 pixels below the indicator's bottom: an indicator 20 high
		/// and a mute image 16 high give top 7, bottom 23. Empty when there is no mute image, so
		/// clicks never hit it.
		/// </summary>
		private Rectangle muteRect
		{
			get
			{
				if ( _imageMuteOff == null ) return new Rectangle(0, 0, 0, 0);
				int indicatorHeight = ( _imageEmpty != null ) ? _imageEmpty.Height : 0;
				const int MARGIN = 3;
				return new Rectangle(
					0, 
					indicatorHeight + MARGIN - _imageMuteOff.Height, 
					_imageMuteOff.Width, 
					_imageMuteOff.Height );
			}
		}

		/// <summary>
		/// Centres the knob on Value's proportional position along the indicator, shifted right by
		/// the mute width, with its top at the indicator's bottom. Example: Value 200 of 0 to 255
		/// over a 100-pixel indicator gives 78; with mute width 20 and knob width 10 the left edge
		/// is 93.
		/// </summary>
		private Rectangle knobRect
		{
			get
			{
				if ( _imageKnob == null ) return new Rectangle(0, 0, 0, 0);
				int muteWidth = ( _imageMuteOff != null ) ? _imageMuteOff.Width : 0;
				int indicatorHeight = ( _imageEmpty != null ) ? _imageEmpty.Height : 0;
				int indicatorWidth = ( _imageEmpty != null ) ? _imageEmpty.Width : 0;
				int knobLeft = (int)(
					((float)( ( Value - Minimum ) * indicatorWidth ) / 
					(float)( Maximum - Minimum ))
					);
				int actualKnobLeft = knobLeft + muteWidth - _imageKnob.Width / 2;
				int actualKnobTop = indicatorHeight;
				int actualWidth = _imageKnob.Width;
				int actualHeight = _imageKnob.Height;
				return new Rectangle(
					actualKnobLeft, 
					actualKnobTop, 
					actualWidth, 
					actualHeight );
			}
		}

		/// <summary>
		/// The track the knob's centre travels: the indicator's span widened by half a knob on each
		/// side, at the knob's height.
		/// </summary>
		private Rectangle knobBarRect
		{
			get
			{
				if ( _imageKnob == null ) return new Rectangle(0, 0, 0, 0);
				int muteWidth = ( _imageMuteOff != null ) ? _imageMuteOff.Width : 0;
				int indicatorHeight = ( _imageEmpty != null ) ? _imageEmpty.Height : 0;
				int indicatorWidth = ( _imageEmpty != null ) ? _imageEmpty.Width : 0;
				int barLeft = muteWidth - _imageKnob.Width / 2;
				int actualKnobTop = indicatorHeight;
				int barWidth = indicatorWidth + _imageKnob.Width;
				return new Rectangle(
					barLeft, 
					actualKnobTop, 
					barWidth, 
					_imageKnob.Height );
			}
		}

		private Rectangle indicatorRect
		{
			get
			{
				if ( _imageEmpty == null ) return new Rectangle(0, 0, 0, 0);
				int muteWidth = ( _imageMuteOff != null ) ? _imageMuteOff.Width : 0;
				return new Rectangle(
					muteWidth, 
					0, 
					_imageEmpty.Width, 
					_imageEmpty.Height );
			}
		}

		/// <summary>
		/// Inverse of knobRect: X is measured from the track's left end and clamped to 0..range,
		/// where range equals the indicator width. Example with indicator 100, mute 20 and knob 10:
		/// minx is 20, so X 70 gives 50 and Value 127. VolumeChanged is raised on every call,
		/// changed or not.
		/// </summary>
		private void SetVolume(int X)
		{
			if ( _imageKnob == null ) return;
			Rectangle kbr = knobBarRect;
			int minx = kbr.Left + _imageKnob.Width / 2;
			int maxx = kbr.Right - _imageKnob.Width / 2;
			int range = kbr.Width - _imageKnob.Width;
			int x = X - minx;
			if (X < minx) x = 0;
			else if (X > maxx) x = range;
			Value = (int)(
				(float)( x * ( Maximum - Minimum )) / 
				(float)range
				) + Minimum;
			OnVolumeChanged();
		}

		private bool OverMute(int X, int Y)
		{
			return WelvifenTools.OverRectangle( X, Y, muteRect );
		}

		private bool OverKnob(int X, int Y)
		{
			return WelvifenTools.OverRectangle( X, Y, knobRect );
		}

		/// <summary>
		/// True inside indicatorRect when Y is at least H - x * H / W, with x taken from the
		/// indicator's left edge.
		/// </summary>
		private bool OverTriangle(int X, int Y)
		{
			bool res = false;
			Rectangle ir = indicatorRect;
			if ( WelvifenTools.OverRectangle( X, Y, ir ) )
			{
				// The boundary runs from the bottom-left to the top-right corner, so the
				// lower-right half counts. Example: width 100 and height 20, with X 50 pixels in,
				// need Y >= 10.
				res = Y >= ir.Height - (int)( (double)((X - ir.Left) * ir.Height) / (double)(ir.Width) );
			}
			return res;
		}

		protected override void OnMouseMove(MouseEventArgs me)
		{
			base.OnMouseMove(me);
			// The hand cursor marks the same three regions a press responds to.
			Cursor = ( OverMute( me.X, me.Y ) || OverKnob( me.X, me.Y ) || OverTriangle( me.X, me.Y ) ) ? 
				Cursors.Hand : Cursors.Default;
			if (knobCatched) SetVolume( me.X );
		}

		protected override void OnMouseDown(MouseEventArgs me)
		{
			base.OnMouseDown(me);
			// The three checks are independent, so one press can match more than one region.
			if ( OverMute(me.X, me.Y) )
			{
				Mute = !Mute;
				OnMuteChanged();
			}
			if ( OverKnob(me.X, me.Y) )
			{
				knobCatched = true;
			}
			if ( OverTriangle(me.X, me.Y) )
			{
				SetVolume( me.X );
				knobCatched = true;
			}
		}

		protected override void OnMouseUp(MouseEventArgs me)
		{
			base.OnMouseUp(me);
			// Applies the release position once more before ending the drag.
			if (knobCatched) SetVolume( me.X );
			knobCatched = false;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			Graphics g = pe.Graphics;
			if( _imageEmpty != null && _imageFull != null )
			{
				// Integer math: value 200 of 0 to 255 over a 100-pixel image gives 78, so columns
				// 0 to 77 come from the full image and the rest from the empty one.
				int filledWidth = (_value - _minimum) * _imageEmpty.Width / (_maximum - _minimum);
				Rectangle r = indicatorRect;

				// draw full image
				if (filledWidth > 0)
				{
					g.DrawImage(_imageFull, 
						new Rectangle(r.Left, r.Top, filledWidth, _imageFull.Height),
						new Rectangle(0, 0, filledWidth, _imageFull.Height),
						GraphicsUnit.Pixel);
				}
				// draw empty image
				if (filledWidth < _imageEmpty.Width)
				{
					g.DrawImage(_imageEmpty, 
						new Rectangle(r.Left + filledWidth, r.Top, _imageEmpty.Width - filledWidth, _imageEmpty.Height),
						new Rectangle(filledWidth, 0, _imageEmpty.Width - filledWidth, _imageEmpty.Height),
						GraphicsUnit.Pixel);
				}
			}
			// Mute and knob are drawn after the strip, each only when its image is set.
			Image imgMute = (Mute) ? _imageMuteOn : _imageMuteOff;
			if ( imgMute != null ) g.DrawImage( imgMute, muteRect );
			if ( _imageKnob != null ) g.DrawImage( _imageKnob, knobRect );
		}
	}
}
