/*
 * Draws a horizontal slider from bitmaps and maps its integer Value, clamped to Minimum..Maximum,
 * to a knob position along a track from x 14 to Width - 14. Dragging captures the mouse, and a 25
 * ms timer polls the screen cursor to recompute Value, with an optional snap to LockingValue.
 * Clicks on the bar page by LargeChange, and the wheel steps by SmallChange. Every value change
 * raises Scroll and ValueChanged and restarts an idle timer. The first change raises
 * ScrollingBegin, and ScrollingEnd follows once ScrollingIdle ms pass without another change.
 * Nothing is painted until ImageBar and ImageKnobNorm are both set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace TalvaTia
{
	public class WelvifenTrackBar : UserControl
	{
		#region Designer generated code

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

		private EventHandler _scroll;
		public event EventHandler Scroll
		{
			add { _scroll += value; }
			remove { _scroll -= value; }
		}

		private EventHandler _scrollingBegin;
		public event EventHandler ScrollingBegin
		{
			add { _scrollingBegin += value; }
			remove { _scrollingBegin -= value; }
		}

		private EventHandler _scrollingEnd;
		public event EventHandler ScrollingEnd
		{
			add { _scrollingEnd += value; }
			remove { _scrollingEnd -= value; }
		}

		private EventHandler _valueChanged;
		public event EventHandler ValueChanged
		{
			add { _valueChanged += value; }
			remove { _valueChanged -= value; }
		}
		

		public WelvifenTrackBar():
			base()
		{
			SetStyle(	ControlStyles.UserPaint | 
						ControlStyles.ResizeRedraw |
						ControlStyles.SupportsTransparentBackColor | 
						ControlStyles.AllPaintingInWmPaint |
						ControlStyles.EnableNotifyMessage |
						ControlStyles.DoubleBuffer, true );
			// Default height 33 px; the idle timer's 250 ms becomes the initial ScrollingIdle.
			TickFrequency = 1;
			Height = 33;

			timerIdle.Interval = 250;
			timerIdle.Tick += new EventHandler(timerIdle_Tick);
			timerMousePressed.Interval = 25;
			timerMousePressed.Tick += new EventHandler(timerMousePressed_Tick);

			InitializeComponent();
		}

		/// <summary>
		/// Track geometry: ticks start at x 14 and run for ticksWidth = Width - 28 pixels, so with
		/// Width 228 they span 14 to 214.
		/// </summary>
		private int firstTickPos = 14;

		private int ticksWidth
		{
			get
			{
				return Width - 28;
			}
		}

		private int lastTickPos
		{
			get
			{
				return firstTickPos + ticksWidth;
			}
		}

		private int _tickFrequency = 1;
		private int _largeChange = 1;
		private int _smallChange = 1;
       
		private int _minimum = 0;
		private int _maximum = 100;
		private int _value = 50;
		private bool _scrolling = false;
        /// <summary>
        /// The default of -1 turns snapping off while Minimum is 0 or more, since lockingPos
        /// reports an out-of-range value as -1.
        /// </summary>
        private int _lockingValue = -1;

		private Bitmap _imageBack = null;
		private Bitmap _imageKnobNorm = null;
		private Bitmap _imageKnobOver = null;
		private Bitmap _imageKnobDown = null;
		private Bitmap _imageKnobDisabled = null;
		private Bitmap _imageBar = null;
		private Bitmap _imageTick = null;
		private bool _renderBar = true;

		private bool down = false;
		private bool over = false;

		private DateTime dtMouseLeftDown = DateTime.Now;
		private System.Windows.Forms.Timer timerIdle = new Timer();
		private Timer timerMousePressed = new Timer();
		private int scrlrX;	// scroller alignment X
		/// <summary>
		/// Screen X of the cursor at the press; each drag tick measures the movement from it.
		/// </summary>
		private int mouseX;

        /// <summary>
        /// Knob X that centres the knob on LockingValue, rounded. With range 0..100, Width 228 and
        /// a 20 px knob, LockingValue 25 gives 14 - 10 + 50 = 54.
        /// </summary>
        private int lockingPos
        {
            get
            {
                if (LockingValue < Minimum || LockingValue > Maximum)
                    return -1;
                return firstTickPos - _imageKnobNorm.Width / 2 +
                    (int)Math.Round((double)((LockingValue - Minimum) * ticksWidth) / (double)relativeMaximum);
            }
        }

		public int TickFrequency
		{
			get
			{
				return _tickFrequency;
			}
			set
			{
				_tickFrequency = value;
			}
		}

		public int LargeChange
		{
			get
			{
				return _largeChange;
			}
			set
			{
				_largeChange = value;
			}
		}

		public int SmallChange
		{
			get
			{
				return _smallChange;
			}
			set
			{
				_smallChange = value;
			}
		}

		public int Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				SetMaximum(value);
			}
		}

		public int Minimum
		{
			get
			{
				return _minimum;
			}
			set
			{
				SetMinimum(value);
			}
		}

		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				SetValue(value);
			}
		}

		public int ScrollingIdle
		{
			get
			{
				return timerIdle.Interval;
			}
			set
			{
				timerIdle.Interval = value;
			}
		}

		protected bool Scrolling
		{
			get
			{
				return _scrolling;
			}
			set
			{
				SetScrolling(value);
			}
		}

        public int LockingValue
        {
            get
            {
                return _lockingValue;
            }
            set
            {
                _lockingValue = value;
            }
        }

		/// <summary>
		/// Re-clamps the current value, which can raise Scroll and ValueChanged. The bounds are not
		/// ordered against each other: with Minimum above Maximum, SetValue clamps up and then
		/// down, so Value becomes Maximum.
		/// </summary>
		private void SetMaximum(int val)
		{
			_maximum = val;
			SetValue(_value);
			Invalidate();
		}

		private void SetMinimum(int val)
		{
			_minimum = val;
			SetValue(_value);
			Invalidate();
		}

		private void SetValue(int val)
		{
			// The comparison happens after clamping, so a request that clamps back to the current
			// value raises neither Scroll nor ValueChanged.
			if (val < Minimum)
				val = Minimum;
			if (val > Maximum)
				val = Maximum;
			if (_value == val)
				return;
			
			_value = val;
			OnScroll();
			OnValueChanged();
			Invalidate();
		}
		
		/// <summary>
		/// Begin and end fire only on transitions: starting raises ScrollingBegin and then starts
		/// the idle timer, and stopping halts the timer before raising ScrollingEnd.
		/// </summary>
		private void SetScrolling(bool val)
		{
			if (_scrolling == val)
				return;

			_scrolling = val;
			if (_scrolling)
			{
				OnScrollingBegin(new EventArgs());
				timerIdle.Start();
			}
			else
			{
				timerIdle.Stop();
				OnScrollingEnd(new EventArgs());
			}
		}

		public Bitmap ImageBack
		{
			get
			{
				return _imageBack;
			}
			set
			{
				_imageBack = value;
			}
		}
		public Bitmap ImageKnobNorm
		{
			get
			{
				return _imageKnobNorm;
			}
			set
			{
				_imageKnobNorm = value;
			}
		}
		public Bitmap ImageKnobOver
		{
			get
			{
				if (_imageKnobOver != null)
					return _imageKnobOver;
				return _imageKnobNorm;
			}
			set
			{
				_imageKnobOver = value;
			}
		}
		public Bitmap ImageKnobDown
		{
			get
			{
				if (_imageKnobDown != null)
					return _imageKnobDown;
				return _imageKnobNorm;
			}
			set
			{
				_imageKnobDown = value;
			}
		}
		public Bitmap ImageKnobDisabled
		{
			get
			{
				if (_imageKnobDisabled != null)
					return _imageKnobDisabled;
				return _imageKnobNorm;
			}
			set
			{
				_imageKnobDisabled = value;
			}
		}
		public Bitmap ImageBar
		{
			get
			{
				return _imageBar;
			}
			set
			{
				// Supplying a bar turns RenderBar off, so the next layout does not replace it.
				_imageBar = value;
				_renderBar = false;
			}
		}
		public Bitmap ImageTick
		{
			get
			{
				return _imageTick;
			}
			set
			{
				_imageTick = value;
			}
		}
		public bool RenderBar
		{
			get
			{
				return _renderBar;
			}
			set
			{
				// Setting this true renders a new bar at once and again on every later layout.
				_renderBar = value;
				DoRenderBar();
			}
		}
		
		private bool customDraw
		{
			get
			{
				return _imageBar!=null && _imageKnobNorm!=null;
			}
		}
		
		private void DoRenderBar()
		{
			if (!_renderBar)
				return;

			// The previous bar bitmap is disposed before it is replaced, including one assigned
			// through ImageBar, so that image must not be used elsewhere once RenderBar is on.
			Image im = ImageBar;
			if (im!=null)
			{
				im.Dispose();
				im = null;
			}

            _imageBar = WelvifenSkinRenderer.RenderTrackbarBar(this);
		}
		/// <summary>
		/// Layout also runs on resize, so a rendered bar follows the control's size.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout (e);

			DoRenderBar();
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Both ImageBar and ImageKnobNorm are required; without either, nothing is painted,
			// not even ImageBack.
			if (!customDraw)
				return;

			Graphics gr = pe.Graphics;

			if (_imageBack != null)
			{
				gr.DrawImage(_imageBack, ClientRectangle);
			}
			gr.DrawImage(_imageBar, barRect);
			DrawTicks(gr);
			// Knob image priority is disabled, then pressed, then hovered, then normal; the Over,
			// Down and Disabled getters fall back to ImageKnobNorm.
			if (!Enabled)
				gr.DrawImage(ImageKnobDisabled, knobRect);
			else if (down)
				gr.DrawImage(ImageKnobDown, knobRect);
			else if (over)
				gr.DrawImage(ImageKnobOver, knobRect);
			else
				gr.DrawImage(ImageKnobNorm, knobRect);
		}

		private void DrawTicks(Graphics gr)
		{
			if (_imageTick == null)
				return;
			// One tick per TickFrequency units plus one at the start: range 0..100, TickFrequency
			// 10 and ticksWidth 200 give 11 ticks 20 px apart at 14, 34 and so on up to 214.
			// Integer spacing can stop short of the end: ticksWidth 205 still spaces them 20 px
			// apart and ends at 214.
			int ticksNum = relativeMaximum / TickFrequency;
			int tickDist = (lastTickPos - firstTickPos) / Math.Max(ticksNum, 1);
			// Because the knob is vertically centred, this row is the knob's bottom edge.
			int hTick = (Height + _imageKnobNorm.Height) / 2;
			for (int j = 0; j <= ticksNum; j++)
			{
				gr.DrawImage(_imageTick, firstTickPos + j * tickDist, hTick);
			}
		}
		
		
		private int relativeValue
		{
			get
			{
				return Value - Minimum;
			}
		}

		private int relativeMaximum
		{
			get
			{
				return Maximum - Minimum;
			}
		}

		/// <summary>
		/// Click band for paging and hover: 8 px in from each side, as tall as the knob and
		/// vertically centred; empty without a knob image.
		/// </summary>
		private Rectangle hitRect
		{
			get
			{
				if (_imageKnobNorm == null)
					return new Rectangle();
				int left = 8;
				int top = (Height - _imageKnobNorm.Height) / 2;
				int width = Width - left * 2;
				int height = _imageKnobNorm.Height;
				return new Rectangle(left, top, width, height);
			}
		}

		private Rectangle barRect
		{
			get
			{
				if (_imageBar != null)
				{
					if (!_imageBar.Size.IsEmpty)
					{
						return new Rectangle(8, (Height - _imageBar.Height) / 2, Width - 16, _imageBar.Height);
					}
				}
				return new Rectangle();
			}
		}

		private Rectangle knobRect
		{
			get
			{
				if (_imageKnobNorm == null)
					return new Rectangle();
				// Value 25 in range 0..100 with Width 228 and a 20 px knob gives x = 14 - 10 + 25
				// * 200 / 100 = 54, with integer division.
				Point pt = new Point(firstTickPos - _imageKnobNorm.Width / 2 +
					relativeValue * ticksWidth / relativeMaximum, (Height - _imageKnobNorm.Height) / 2);
				return new Rectangle(pt.X, pt.Y, _imageKnobNorm.Width, _imageKnobNorm.Height);
			}
		}

		private bool OverKnob(int X, int Y)
		{
			bool result = false;
			Rectangle rKnob = knobRect;
			// The strict comparisons exclude the knob's left and top edges; the alpha test uses
			// ImageKnobNorm whichever knob image is shown.
			if (X > rKnob.X && X < rKnob.Right && Y > rKnob.Y && Y < rKnob.Bottom)
			{
				X -= rKnob.X;
				Y -= rKnob.Y;
				result = _imageKnobNorm.GetPixel(X, Y).A > 0;
			}
			return result;
		}

		private bool OverBar(int X, int Y)
		{
			bool result = false;
			Rectangle rHit = hitRect;
			if (X > rHit.X && X < rHit.Right && Y > rHit.Y && Y < rHit.Bottom)
			{
				result = true;
			}
			return result;
		}

		private void timerIdle_Tick (object sender, EventArgs e)
		{
			Scrolling = false;
		}
		
		private void timerMousePressed_Tick (object sender, EventArgs e)
		{
			if (Capture)
			{
				// Knob X at the press plus the horizontal screen distance moved since, so the drag
				// keeps working when the cursor leaves the control.
				int delX = scrlrX + Control.MousePosition.X - mouseX;
                // Snaps when the knob comes within 9 px of the locking position.
                if (lockingPos > -1 && Math.Abs(delX - lockingPos) < 10)
                    delX = lockingPos;
				// This inverts knobRect. With delX 104, a 20 px knob, range 0..100 and width 200:
				// 0 + (104 - 14 + 10) * 100 / 200 = 50.
				int value = Minimum + (int)Math.Round((double)((delX - firstTickPos + _imageKnobNorm.Width / 2) * relativeMaximum) / (double)ticksWidth);

				if (value < Minimum)
					value = Minimum;
				if (value > Maximum)
					value = Maximum;
				if (Value != value)
					Value = value;
			}
		}

		protected override void OnMouseWheel (MouseEventArgs me)
		{
			base.OnMouseWheel (me);
			int wheelDelta = 120;
			// One notch up (Delta 120) with SmallChange 1 lowers Value by 3, and a notch down
			// raises it. The division comes last, so Delta 60 gives a step of 1.
			Value -= 3 * SmallChange * me.Delta / wheelDelta;
		}

		protected override void OnMouseMove(MouseEventArgs me)
		{
			base.OnMouseMove (me);
			bool overBar = OverBar(me.X, me.Y);
			bool overKnob = OverKnob(me.X, me.Y);
			// Over the knob the cursor becomes a hand; elsewhere it keeps its shape during a drag
			// and resets to Default otherwise.
			if (overKnob)
				Cursor = Cursors.Hand;
			else
				Cursor = Capture ? Cursor : Cursors.Default;
			// Hovering anywhere on the bar band also shows the Over knob image.
			over = overBar || overKnob;
			Invalidate(knobRect);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			over = false;
			Invalidate(knobRect);
		}


		protected override void OnMouseDown(MouseEventArgs me)
		{
			base.OnMouseDown (me);
			// A press on an opaque knob pixel starts a drag from the knob's current X; any other
			// press on the bar pages one LargeChange toward the clicked side.
			if (OverKnob(me.X, me.Y))
			{
				down = true;
				Capture = true;

				scrlrX = knobRect.X;
				mouseX = Control.MousePosition.X;
				timerMousePressed.Start();
			}
			else
			{
				Rectangle rKnob = this.knobRect;
				if (OverBar(me.X, me.Y))
				{
					if (me.X < rKnob.Left)
					{
						Value = Value - LargeChange;
					}
					else
					{
						Value = Value + LargeChange;
					}
				}
			}
			Invalidate(knobRect);
		}

		protected override void OnMouseUp(MouseEventArgs me)
		{
			base.OnMouseUp (me);
			// Any release ends the drag, wherever it happens.
			down = false;
			Capture = false;
			timerMousePressed.Stop();
			Invalidate(knobRect);
		}

		private void OnScroll()
		{
			if (_scroll != null)
				_scroll(this, new EventArgs());
			// Stop then Start restarts the idle countdown, so ScrollingEnd comes ScrollingIdle ms
			// after the last change. On the first change the events fire as Scroll,
			// ScrollingBegin, then ValueChanged.
			timerIdle.Stop();
			timerIdle.Start();
			Scrolling = true;
		}

		protected void OnScrollingBegin(EventArgs eventArgs)
		{
			if (_scrollingBegin != null)
				_scrollingBegin(this, eventArgs);
		}

		protected void OnScrollingEnd(EventArgs eventArgs)
		{
			if (_scrollingEnd != null)
				_scrollingEnd(this, eventArgs);
		}

		private void OnValueChanged()
		{
			if (_valueChanged != null)
				_valueChanged(this, new EventArgs());
		}
	}
}
