/*
 * Draws a vertical scroll bar from bitmaps and turns mouse and wheel input into changes of an
 * integer Value, which drives a linked WelvifenScrollablePanel. The input handlers hit-test the
 * arrow caps, the three thumb parts and the track. They set per-part button states, which pick the
 * bitmap painted for each part, and they change Value. Each change made through the Value setter
 * passes through SetValue, which raises Scroll; OnScroll then moves the panel through DoVScroll.
 * Two timers share this state: a 25 ms timer repeats steps and follows thumb drags while the left
 * button is held, and an idle timer ends a scrolling burst. Thumb size and position are recomputed
 * on every read from Height, the bitmap heights, Minimum, Maximum, LargeChange and Value, and both
 * painting and hit-testing read them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace TalvaTia
{
	/// <summary>
	/// Skinned vertical scroll bar drawn from bitmaps. Value runs from Minimum to Maximum -
	/// LargeChange and moves the linked WelvifenScrollablePanel. Every change raises Scroll, and
	/// ScrollingBegin/ScrollingEnd bracket each burst of changes.
	/// </summary>
	public class WelvifenVScrollBar : ScrollableControl
	{
		/// <summary>
		/// Holds both timers once InitializeComponent has run, so Dispose releases them together.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Raised by SetScrolling when the first change of a burst arrives.
		/// </summary>
		public event EventHandler ScrollingBegin;
		/// <summary>
		/// Raised by SetScrolling when the idle timer fires after ScrollingIdle milliseconds with
		/// no further change.
		/// </summary>
		public event EventHandler ScrollingEnd;

		#region ¬ременные (приватные) значени¤ установленных свойств
		/// <summary>
		/// Linked panel, kept in step with the panel's VScrollBar property by SetPanelScroller.
		/// </summary>
		private WelvifenScrollablePanel _panelScroller = null;

		private int _minimum = 0;

		/// <summary>
		/// Ends a burst: OnScroll restarts it on each change, and its tick clears Scrolling.
		/// </summary>
		private Timer timerIdle = new Timer();
		/// <summary>
		/// Repeats steps and follows thumb drags while the left button is held; its own tick stops
		/// it once no part is in the Down state.
		/// </summary>
		private Timer timerMousePressed = new Timer();

		/// <summary>
		/// True between ScrollingBegin and ScrollingEnd.
		/// </summary>
		private bool _scrolling = false;

		/// <summary>
		/// Thumb top in client pixels and pointer Y in screen pixels, both taken when the thumb
		/// middle is pressed; the drag offset is measured from them.
		/// </summary>
		private int scrlrY = 0;
		private int mouseY = 0;
		/// <summary>
		/// Time of the last press, release, enter or button-free move; OnMouseMove starts
		/// auto-repeat only after the system hover time has passed since it.
		/// </summary>
		private DateTime dtMouseLeftDown = DateTime.Now;
		/// <summary>
		/// Guards the tick body against re-entry.
		/// </summary>
		private bool timerMousePressedBusy = false;

		/// <summary>
		/// Per-part visual states, changed through SetState so that each change repaints only its
		/// own rectangle.
		/// </summary>
		private WelvifenButtonState _stateBarTop;
		private WelvifenButtonState _stateBarBottom;
		private WelvifenButtonState _stateScrollerTop;
		private WelvifenButtonState _stateScrollerMid;
		private WelvifenButtonState _stateScrollerBottom;

		/// <summary>Максимальное значение скрола</summary>
		private int _maximum = 100; // проерты
		/// <summary>текущее значение скрола</summary>
		private int _value = 50;// проерты
		/// <summary>размер шага скрола при нажатии на серую область</summary>
		private int _largeChange = 20;// проерты
		/// <summary>размер шага скрола при щелчках с Shift или на стрелочках</summary>
		private int _smallChange = 1;// проерты

		#endregion ”становленные значени¤


		#region ¬нутренние переменные дл¤ отображени¤ - изображени¤ и состо¤ние
		/// <summary>Серый фон бара вертикального скрола</summary>
		private Bitmap _image_ScrollBack = Properties.Resources.scroll_bck;
		/// <summary>„асть картинки с крышечкой вертикального бара-скрола (обычное состо¤ние)</summary>
		private Bitmap _image_ScrollTop = Properties.Resources.scroll_top;
		/// <summary>„асть картинки с крышечкой вертикального бара-скрола (Ќј__ раскомментированной ќЅя«ј“≈Ћ№Ќќ права¤ клавиша)</summary>
		private Bitmap _image_ScrollTop_Down = Properties.Resources.scroll_top_down;
		/// <summary>„асть картинки с крышечкой вертикального бара-скрола (ќЅя«ј“≈Ћ№Ќќ раскомментированной права¤_клавиша пропустив 1_mouseMove)</summary>
		private Bitmap _image_ScrollTop_Over = Properties.Resources.scroll_top_over;
		/// <summary>„асть картинки с крышечкой вертикального бара-скрола внизу (обычное состо¤ние)</summary>
		private Bitmap _image_ScrollBottom = Properties.Resources.scroll_bottom;
		/// <summary>„асть картинки с крышечкой вертикального бара-скрола внизу (Ќј__ раскомментированной ќЅя«ј“≈Ћ№Ќќ права¤ клавиша)</summary>
		private Bitmap _image_ScrollBottom_Down = Properties.Resources.scroll_bottom_down;
		/// <summary>„асть картинки с крышечкой вертикального бара-скрола внизу (ќЅя«ј“≈Ћ№Ќќ раскомментированной права¤_клавиша пропустив 1_mouseMove)</summary>
		private Bitmap _image_ScrollBottom_Over = Properties.Resources.scroll_bottom_over;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара (обычное состо¤ние)</summary>
		private Bitmap _image_ScrollerTop = Properties.Resources.scroller_up;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара (Ќј__ раскомментированной ќЅя«ј“≈Ћ№Ќќ права¤ клавиша)</summary>
		private Bitmap _image_ScrollerTop_Down = Properties.Resources.scroller_up_down;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара (ќЅя«ј“≈Ћ№Ќќ раскомментированной права¤_клавиша пропустив 1_mouseMove)</summary>
		private Bitmap _image_ScrollerTop_Over = Properties.Resources.scroller_up_over;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара снизу (обычное состо¤ние)</summary>
		private Bitmap _image_ScrollerBottom = Properties.Resources.scroller_down;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара снизу (Ќј__ раскомментированной ќЅя«ј“≈Ћ№Ќќ права¤ клавиша)</summary>
		private Bitmap _image_ScrollerBottom_Down = Properties.Resources.scroller_down_down;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара снизу (ќЅя«ј“≈Ћ№Ќќ раскомментированной права¤_клавиша пропустив 1_mouseMove)</summary>
		private Bitmap _image_ScrollerBottom_Over = Properties.Resources.scroller_down_over;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара (обычное состо¤ние)</summary>
		private Bitmap _image_ScrollerMid = Properties.Resources.scroller_mid;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара (Ќј__ раскомментированной ќЅя«ј“≈Ћ№Ќќ права¤ клавиша)</summary>
		private Bitmap _image_ScrollerMid_Down = Properties.Resources.scroller_mid_down;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара (ќЅя«ј“≈Ћ№Ќќ раскомментированной права¤_клавиша пропустив 1_mouseMove)</summary>
		private Bitmap _image_ScrollerMid_Over = Properties.Resources.scroller_mid_over;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара-скрола (обычное состо¤ние)</summary>
		private Bitmap _image_ScrollerBack = Properties.Resources.scroller_gradient;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара-скрола (Ќј__ раскомментированной ќЅя«ј“≈Ћ№Ќќ права¤ клавиша)</summary>
		private Bitmap _image_ScrollerBack_Down = Properties.Resources.scroller_gradient_down;
		/// <summary>„асть картинки с крышечкой двигающегос¤ элемента вертикального бара-скрола (ќЅя«ј“≈Ћ№Ќќ раскомментированной права¤_клавиша пропустив 1_mouseMove)</summary>
		private Bitmap _image_ScrollerBack_Over = Properties.Resources.scroller_gradient_over;

		#endregion ¬нутренние переменные дл¤ отображени¤ - изображени¤ и состо¤ние

		public WelvifenVScrollBar()
		{
			// Docks to the right at 15 pixels wide, double buffered so the layered bitmaps are
			// drawn off-screen before being shown.
			Width = 15;
			Dock = DockStyle.Right;
			this.DoubleBuffered = true;

			// 25 ms gives about 40 repeat or drag steps per second.
			this.timerMousePressed.Interval = 25;
			this.timerMousePressed.Tick += new EventHandler(timerMousePressed_Tick);
			// A burst ends after 250 ms with no change unless ScrollingIdle is set.
			this.timerIdle.Interval = 250;
			this.timerIdle.Tick += new EventHandler(timerIdle_Tick);


			// Registers the timers with components so they are disposed with the control.
			InitializeComponent();
			// UserMouse makes the control do its own mouse processing.
			SetStyle(ControlStyles.UserMouse, true);
		}

		/// <summary>
		/// Disposes the timers through components before the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			components.Add(timerIdle);
			components.Add(timerMousePressed);
		}

		#region ¬≈—№ —ќЅ“¬≈ЌЌџ…  ќƒ мен¤ющий¬ Ќј¬ј…Ўи…—я
		/// <summary>
		/// Fires only after ScrollingIdle ms with no change, because OnScroll restarts the timer on
		/// every change; clearing Scrolling stops the timer and raises ScrollingEnd.
		/// </summary>
		void timerIdle_Tick(object sender, EventArgs e)
		{
			Scrolling = false;
		}
		/// <summary>
		/// Acts for whichever part is Down, checked in the order bar top, bar bottom, thumb middle,
		/// thumb top, thumb bottom. A press on the thumb middle sets all three thumb parts to Down
		/// through SetStateMid, so the middle branch comes before the thumb-end branches and a drag
		/// is handled as a drag, not as a step.
		/// </summary>
		void timerMousePressed_Tick(object sender, EventArgs e)
		{
			if (timerMousePressedBusy)
				return;

			timerMousePressedBusy = true;


			// Held arrow caps and thumb ends step by SmallChange on each tick.
			if (stateBarTop == WelvifenButtonState.Down)
			{
				Value -= SmallChange;
			}

			else
				if (stateBarBottom == WelvifenButtonState.Down)
				{
					Value += SmallChange;
				}

			else if (stateScrollerMid == WelvifenButtonState.Down)
			{
				// Screen coordinates, like mouseY, so the difference is the pointer travel since
				// the press.
				int mouseNewY = System.Windows.Forms.Control.MousePosition.Y;

				int scrlrH = scrollerHeight;
				// Thumb top the pointer now asks for: the start top moved by the pointer travel.
				int scrlrTop = scrlrY + mouseNewY - mouseY;

				// The track starts one pixel above the end of the top cap image, the same shift
				// used by barHeight and scrollerTop.
				int topShift = (_image_ScrollTop == null) ? 0 : _image_ScrollTop.Height - 1;

				int barH = barHeight;

				// With the thumb clamped below the track height, the divisor below is at least 1.
				if (scrlrH >= barH)
					// чтобы не было деления на ноль
					scrlrH = barH - 1;

				// Maps the thumb offset within its travel onto 0..maxValue-Minimum. Example:
				// topShift 14, thumb asked at 64, Maximum 100, LargeChange 20, Minimum 0, barH
				// 200, thumb 60 gives (64 - 14) * 80 / 140 = 28.57, rounded to 29.
				int newTopValue =
					(int)Math.Round(
						((double)((scrlrTop - topShift) * (this.maxValue - this.Minimum))) // умножили на ¬—≈ возможные значение слайдера
						/
						((double)(barH - scrlrH)) // и поделили на высоту слайдера "эффективную", видимый ползунок не учитыва¤
					);

				// чтобы не вылезал за границы объекта
				if (newTopValue < Minimum)
					newTopValue = Minimum;
				// SetValue clamps again; here the bound keeps the step logic below inside the
				// range.
				if (newTopValue > maxValue)
					newTopValue = maxValue;

				// Moves Value toward the target by at most LargeChange per tick, so a long pointer
				// jump is followed over several ticks. Example: Value 0, target 29, LargeChange 20
				// gives 20 on this tick and 29 on the next.
				if (Value < newTopValue)
					// двигаемс¤ вниз
					Value =
						Value + LargeChange < newTopValue
							? Value + LargeChange
							: newTopValue;

				else
					if (Value > newTopValue)
						// двигаемс¤ вверх
						Value =
							Value - LargeChange > newTopValue
								? Value - LargeChange
								: newTopValue;
			}

			else
				if (stateScrollerTop == WelvifenButtonState.Down)
				{
					Value -= SmallChange;
				}

			else
				if (stateScrollerBottom == WelvifenButtonState.Down)
				{
					Value += SmallChange;
				}

			else
			{
				// лева¤ кнопка не нажата
				this.timerMousePressed.Stop();
			}

			// Cleared at the end of every tick, including the one that stops the timer.
			timerMousePressedBusy = false;
		}
		#endregion ¬≈—№ —ќЅ“¬≈ЌЌџ…  ќƒ мен¤ющий¬ Ќј¬ј…Ўи…—я

		#region вертикальный скрол и колесо мышки
		/// <summary>
		/// Pushes Value to the linked panel; OnScroll calls it after each change. Without a panel
		/// it does nothing.
		/// </summary>
		public void DoVScroll()
		{
			if (PanelScroller == null)
				return;

			// WholePanel mode moves the panel control itself; any other mode hands Value to the
			// panel as VerticallyScrolledPosition.
			if (PanelScroller.VScrollMode == WelvifenPanelVScrollMode.WholePanel)
			{
				// In WholePanel mode Value is the panel's offset, so the panel's Top becomes -Value.
				int newTop = -Value;

				// A top anchor is dropped, along with any bottom anchor, before the panel is
				// moved. Top is added back only on a later call that finds the panel already at
				// the target Top.
				if ((PanelScroller.Anchor
					& AnchorStyles.Top) == AnchorStyles.Top)
					PanelScroller.Anchor =
						AnchorStyles.Right | AnchorStyles.Left;

				if (PanelScroller.Top == newTop)
					PanelScroller.Anchor |=
						AnchorStyles.Top;
				else
					PanelScroller.Top = newTop;
			}

			else
				PanelScroller.VerticallyScrolledPosition
					= Value;
		}

		/// <summary>
		/// Lets other code forward wheel events here, so they scroll by the same rule as wheeling
		/// over the bar.
		/// </summary>
		public void DoMouseWheel(MouseEventArgs me)
		{
			OnMouseWheel(me);
		}

		#endregion вертикальный скрол и колесо мышки;

		#region —владенное свойство WelvifenVScrollBar




		/// <summary>
		/// Устанавливает новое значение у Value но БЕЗ вызова OnValueChange()!
		/// 
		/// для будущего использовани¤
		/// </summary>
		/// <param name="val">value</param>
		public void SetValueWithoutScrollingEvent(int val, int height)
		{
			// точно высота
			int contentHeight
				= height;

			// Parent must be set. Its height less vertical padding is the visible area and height
			// is the content height, so the upper limit is how far the content can move. Example:
			// height 500 with a 220 parent and 10 and 10 padding gives 200 visible and a limit of
			// 300.
			int parentInnerHeight = this.Parent.Height
					- this.Parent.Padding.Top - this.Parent.Padding.Bottom;

			int upperLimit = contentHeight - parentInnerHeight;

			// The upper limit is applied last, so when it falls below Minimum it wins. Example:
			// content 150 high in 200 visible gives -50.
			if (val < Minimum)
				val = Minimum;
			if (val > upperLimit)
				val = upperLimit;

			// Assigns the field directly. No Scroll, ScrollingBegin or repaint follows, and the
			// maxValue bound is not applied.
			_value = val;
		}

		/// <summary>
		/// Setting it links both ways through SetPanelScroller.
		/// </summary>
		public WelvifenScrollablePanel PanelScroller
		{
			get
			{
				return _panelScroller;
			}
			set
			{
				SetPanelScroller(value);
			}
		}

		/// <summary>
		/// The old panel is detached only if it still points at this bar, and the new panel is
		/// pointed at this bar only if it doesn't already. Assigning the same pair again therefore
		/// changes nothing.
		/// </summary>
		private void SetPanelScroller(WelvifenScrollablePanel value)
		{
			if (_panelScroller != null && _panelScroller != value
				&& _panelScroller.VScrollBar == this)
				_panelScroller.VScrollBar = null;

			_panelScroller = value;

			// Null just unlinks the old panel.
			if (value == null)
				return;

			if (_panelScroller.VScrollBar != this)
				_panelScroller.VScrollBar = this;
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

		/// <summary>
		/// Only repaints: Value isn't re-clamped until the next SetValue. The same holds for
		/// Minimum and LargeChange.
		/// </summary>
		private void SetMaximum(int val)
		{
			_maximum = val;
			Invalidate();
		}

		public int Minimum
		{
			get { return _minimum; }
			set { SetMinimum(value); }
		}

		private void SetMinimum(int val)
		{
			_minimum = val;
			Invalidate();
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

		/// <summary>
		/// Highest allowed Value, because Value marks the top of a window LargeChange long.
		/// Example: Maximum 100, LargeChange 20 gives 80.
		/// </summary>
		private int maxValue
		{
			get
			{
				return Maximum - LargeChange;
			}
		}

		/// <summary>
		/// Track height between the caps, which overlap it by one pixel at the top and two at the
		/// bottom. Example: Height 300 with a 15-pixel top cap and a 16-pixel bottom cap gives 300
		/// - 14 - 14 = 272.
		/// </summary>
		private int barHeight
		{
			get
			{
				int topShift = (_image_ScrollTop == null) ? 0 : _image_ScrollTop.Height - 1;
				int bottomShift = (_image_ScrollBottom == null) ? 0 : _image_ScrollBottom.Height - 2;

				return Height - topShift - bottomShift;
			}
		}

		/// <summary>
		/// The equality test runs on the raw request before clamping. A request outside the range
		/// that clamps to the current value therefore still raises Scroll, with equal old and new
		/// values.
		/// </summary>
		private void SetValue(int val)
		{
			if (_value == val)
				return;

			if (val < Minimum)
				val = Minimum;

			if (val > maxValue)
				val = maxValue;

			// Built before the field is updated, so it carries the old value as well as the new
			// one.
			ScrollEventArgs se = new ScrollEventArgs(
				ScrollEventType.ThumbPosition,
				_value,
				val,
				ScrollOrientation.VerticalScroll);

			_value = val;

			// OnScroll extends the burst and calls DoVScroll, which reads Value, so _value must
			// already hold the new value.
			OnScroll(se);

			Invalidate();
		}

		public int LargeChange
		{
			get
			{
				return _largeChange;
			}
			set
			{
				SetLargeChange(value);
			}
		}

		private void SetLargeChange(int val)
		{
			_largeChange = val;
			Invalidate();
		}

		/// <summary>
		/// No repaint, since the step size doesn't affect the drawing.
		/// </summary>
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

		/// <summary>
		/// Milliseconds of quiet after the last change before ScrollingEnd is raised.
		/// </summary>
		public int ScrollingIdle
		{
			get { return timerIdle.Interval; }
			set { timerIdle.Interval = value; }
		}

		// protected (это чтоб программер мог присвоить как-либо сам,
		// если нажимает на картинку например) и событие Scroll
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
		/// <summary>
		/// Acts only on a real change. Starting raises ScrollingBegin and starts the idle timer;
		/// stopping halts the timer and then raises ScrollingEnd.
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
		#endregion ”становленные значени¤ 


		#region Ѕ¬≈—№ скрол-бар вротикальный со всеми состо¤ни¤ми

		#region —войства - изображени¤несжатые
		public Bitmap Image_ScrollBack
		{
			get { return _image_ScrollBack; }
			set
			{
				_image_ScrollBack = value;
				// Also sets the control width from the bitmap, so the value must be a bitmap, not
				// null.
				Width = value.Width;
			}
		}

		public Bitmap Image_ScrollTop
		{
			get { return _image_ScrollTop; }
			set
			{
				_image_ScrollTop = value;
			}
		}
		/// <summary>
		/// The _Down and _Over getters fall back to the normal image when theirs is null. OnPaint
		/// reads the fields, not these getters.
		/// </summary>
		public Bitmap Image_ScrollTop_Down
		{
			get
			{
				if (_image_ScrollTop_Down != null)
					return _image_ScrollTop_Down;

				return _image_ScrollTop;
			}
			set { _image_ScrollTop_Down = value; }
		}
		public Bitmap Image_ScrollTop_Over
		{
			get
			{
				if (_image_ScrollTop_Over != null)
					return _image_ScrollTop_Over;

				return _image_ScrollTop;
			}
			set { _image_ScrollTop_Over = value; }
		}

		public Bitmap Image_ScrollBottom
		{
			get { return _image_ScrollBottom; }
			set
			{
				_image_ScrollBottom = value;
			}
		}
		public Bitmap Image_ScrollBottom_Down
		{
			get
			{
				if (_image_ScrollBottom_Down != null)
					return _image_ScrollBottom_Down;

				return _image_ScrollBottom;
			}
			set { _image_ScrollBottom_Down = value; }
		}
		public Bitmap Image_ScrollBottom_Over
		{
			get
			{
				if (_image_ScrollBottom_Over != null)
					return _image_ScrollBottom_Over;

				return _image_ScrollBottom;
			}
			set
			{ _image_ScrollBottom_Over = value; }
		}


		public Bitmap Image_ScrollerTop
		{
			get { return _image_ScrollerTop; }
			set
			{
				_image_ScrollerTop = value;
			}
		}
		public Bitmap Image_ScrollerTop_Down
		{
			get
			{
				if (_image_ScrollerTop_Down != null)
					return _image_ScrollerTop_Down;

				return _image_ScrollerTop;
			}
			set { _image_ScrollerTop_Down = value; }
		}
		public Bitmap Image_ScrollerTop_Over
		{
			get
			{
				if (_image_ScrollerTop_Over != null)
					return _image_ScrollerTop_Over;

				return _image_ScrollerTop;
			}
			set { _image_ScrollerTop_Over = value; }
		}

		public Bitmap Image_ScrollerBottom
		{
			get { return _image_ScrollerBottom; }
			set
			{
				_image_ScrollerBottom = value;
			}
		}
		public Bitmap Image_ScrollerBottom_Down
		{
			get
			{
				if (_image_ScrollerBottom_Down != null)
					return _image_ScrollerBottom_Down;

				return _image_ScrollerBottom;
			}
			set { _image_ScrollerBottom_Down = value; }
		}
		public Bitmap Image_ScrollerBottom_Over
		{
			get
			{
				if (_image_ScrollerBottom_Over != null)
					return _image_ScrollerBottom_Over;

				return _image_ScrollerBottom;
			}
			set
			{ _image_ScrollerBottom_Over = value; }
		}


		public Bitmap Image_ScrollerMid
		{
			get { return _image_ScrollerMid; }
			set
			{
				_image_ScrollerMid = value;
			}
		}
		public Bitmap Image_ScrollerMid_Down
		{
			get
			{
				if (_image_ScrollerMid_Down != null)
					return _image_ScrollerMid_Down;

				return _image_ScrollerMid;
			}
			set { _image_ScrollerMid_Down = value; }
		}
		public Bitmap Image_ScrollerMid_Over
		{
			get
			{
				if (_image_ScrollerMid_Over != null)
					return _image_ScrollerMid_Over;

				return _image_ScrollerMid;
			}
			set
			{ _image_ScrollerMid_Over = value; }
		}
		public Bitmap Image_ScrollerBack
		{
			get { return _image_ScrollerBack; }
			set
			{
				_image_ScrollerBack = value;
			}
		}
		public Bitmap Image_ScrollerBack_Down
		{
			get
			{
				if (_image_ScrollerBack_Down != null)
					return _image_ScrollerBack_Down;

				return _image_ScrollerBack;
			}
			set { _image_ScrollerBack_Down = value; }
		}
		public Bitmap Image_ScrollerBack_Over
		{
			get
			{
				if (_image_ScrollerBack_Over != null)
					return _image_ScrollerBack_Over;

				return _image_ScrollerBack;
			}
			set
			{ _image_ScrollerBack_Over = value; }
		}

		#endregion —войства - изображени¤несжатые

		#region ‘лаги показывающие примерный размер

		/// <summary>
		/// Ќаличие необходимых картинок дл¤ скрола
		/// </summary>
		private bool haveSkin
		{
			get
			{
				// Only the seven normal images are required; while any is missing, OnPaint clears
				// the control and draws nothing more.
				return
					_image_ScrollBack != null
						&& _image_ScrollBottom != null
						&& _image_ScrollTop != null
						&& _image_ScrollerBack != null
						&& _image_ScrollerBottom != null
						&& _image_ScrollerMid != null
						&& _image_ScrollerTop != null;
			}
		}
		#endregion ‘лаги показывающие примерный размер

		#region —войства - состо¤ние

		/// <summary>
		/// Single-part states go through SetState with normalize on, which first resets every part
		/// to Normal, so the previous highlight is cleared.
		/// </summary>
		private WelvifenButtonState stateBarTop
		{
			get { return _stateBarTop; }
			set { SetState(ref _stateBarTop, value, rectBarTop, true); }
		}

		private WelvifenButtonState stateBarBottom
		{
			get { return _stateBarBottom; }
			set { SetState(ref _stateBarBottom, value, rectBarBottom, true); }
		}


		private WelvifenButtonState stateScrollerTop
		{
			get { return _stateScrollerTop; }
			set { SetState(ref _stateScrollerTop, value, rectScrollerTop, true); }
		}

		/// <summary>
		/// Sets all three thumb parts at once, so the thumb is drawn and tested as one piece.
		/// </summary>
		private WelvifenButtonState stateScrollerMid
		{
			get { return _stateScrollerMid; }
			set { SetStateMid(value, true); }
		}

		private WelvifenButtonState stateScrollerBottom
		{
			get { return _stateScrollerBottom; }
			set
			{ SetState(ref _stateScrollerBottom, value, rectScrollerBottom, true); }
		}

		#region ѕри установке состо¤ни¤ будет отображатьс¤ одинаково и слайдInvalidate +


		/// <summary>
		/// ќтдельно от SetState
		/// 
		/// "обединить" дл¤ введени¤ в прокрутку слайдера
		/// </summary>
		/// <param name="value"></param>
		/// <param name="normalize"></param>
		private void SetStateMid(
			WelvifenButtonState value, bool normalize)
		{
			// ѕри нажатии, прокрутке прокрутки или выходе - предыдущие состо¤ни¤
			// должны сбрасыватьс¤ на обычные
			if (normalize)
				NormalizeButons();

			// Normalize is off here because SetStateMid has already reset every part once.
			SetState(
				ref _stateScrollerTop,
				value,
				rectScrollerTop, false);

			SetState(
				ref _stateScrollerBottom,
				value,
				rectScrollerBottom, false);

			SetState(
				ref _stateScrollerMid,
				value,
				rectScrollerMid, false);
		}



		/// <summary>
		/// Does nothing when the state is unchanged, so moves inside one part cause no repaint;
		/// otherwise only the changed parts' rectangles are invalidated.
		/// </summary>
		private void SetState(
			ref WelvifenButtonState state,
			WelvifenButtonState value,
			Rectangle rect,
			bool normalize)
		{
			if (state != value)
			{
				// ѕри нажатии, прокрутке прокрутки или выходе - предыдущие состо¤ни¤
				// должны сбрасыватьс¤ на обычные
				if (normalize)
					NormalizeButons();

				state = value;

				// лучше перерисовывать области отдельно
				Invalidate(rect);
			}
		}

		/// <summary>
		/// у¬—≈’ состо¤ний - обычные
		/// </summary>
		private void NormalizeButons()
		{
			// Passes normalize false so SetState doesn't call back into this method.
			SetState(ref _stateBarTop,
				WelvifenButtonState.Normal,
				rectBarTop,
				false);

			SetState(
				ref _stateBarBottom, WelvifenButtonState.Normal,
				rectBarBottom, false);

			SetState(ref _stateScrollerTop,
				WelvifenButtonState.Normal,
				rectScrollerTop, false);

			SetState(ref _stateScrollerMid,
				WelvifenButtonState.Normal,
				rectScrollerMid, false);

			SetState(
				ref _stateScrollerBottom, WelvifenButtonState.Normal,
				rectScrollerBottom, false);
		}


		#endregion ѕри установке состо¤ни¤ будет отображатьс¤ одинаково и слайдInvalidate +

		#region –асчётные поля поболее сложные

		/// <summary>
		/// высота скрол-бара
		/// </summary>
		private int scrollerMinHeight
		{
			get
			{
				// Lower bound for the thumb: its three images plus 20 pixels, or 0 without them.
				// Example: 7 + 8 + 7 + 20 = 42.
				if (_image_ScrollerTop == null
					|| _image_ScrollerMid == null
					|| _image_ScrollerBottom == null)
					return 0;

				int minScrlrTopHeight = _image_ScrollerTop.Height;
				int minScrlrMidHeight = _image_ScrollerMid.Height;
				int minScrlrBottomHeight = _image_ScrollerBottom.Height;

				return minScrlrTopHeight + minScrlrMidHeight + minScrlrBottomHeight + 20;
			}
		}

		/// <summary>
		/// реальна¤ высота скрол-бара
		/// </summary>
		private int scrollerCalculatedHeight
		{
			get
			{
				// Guards the division below when the range is empty.
				if (Maximum == Minimum)
					return 0;

				int barH = barHeight; // не включая верх/низ беги¤чего двигающегос¤

				// Thumb height is the LargeChange share of the range. Multiplication comes first
				// to keep integer precision. Example: 273 * 300 / 1000 = 81.
				return barH * LargeChange / (Maximum - Minimum);
			}
		}

		private int scrollerHeight
		{
			get
			{
				// The larger of the two, so a long range with a small LargeChange still gives a
				// thumb of at least the minimum height.
				return Math.Max(
					scrollerMinHeight,
					scrollerCalculatedHeight);
			}
		}


		private int scrollerTop
		{
			get
			{
				// Thumb top in client pixels; 0 when the range is empty.
				if (Maximum == Minimum)
					return 0;

				int topShift = (_image_ScrollTop == null) ? 0 : _image_ScrollTop.Height - 1;

				// When the minimum height wins, the extra length is taken off the travel. Example:
				// barH 272, range 0..1000, LargeChange 300 gives a calculated 81; with a minimum
				// of 100 the travel is 253, and Value 700 with topShift 14 gives 14 + 177 = 191.
				int travelHeight
					= barHeight - (scrollerHeight - scrollerCalculatedHeight);

				return topShift + Value * travelHeight / (Maximum - Minimum);
			}
		}
		#endregion –асчётные поля поболее сложные

		#region –асчетные функции расположени¤,попадани¤ элементов

		#region »нтегральный (общий) скроллер
		private Rectangle rectScroller
		{
			get
			{
				// Full-width rectangle of the whole thumb; empty when the range is empty.
				if (Maximum == Minimum)
					return new Rectangle(0, 0, 0, 0);

				int rW = Width;

				int rH = scrollerHeight;

				int rTop = scrollerTop;

				return new Rectangle(
					0, rTop, rW, rH);
			}
		}
		#endregion »нтегральный (общий) скроллер

		#region ¬ерх бара
		private Rectangle rectBarTop
		{
			get
			{
				// Top cap at y 0, full width, as tall as its image.
				if (_image_ScrollTop == null)
					return new Rectangle(0, 0, 0, 0);

				return new Rectangle(
					0, 0, Width, _image_ScrollTop.Height);
			}
		}
		private bool OverBarTop(int X, int Y)
		{
			// Hit tests pass the part's current rectangle to WelvifenTools.OverRectangle.
			return WelvifenTools.OverRectangle(
				X, Y, rectBarTop);
		}
		#endregion ¬ерх бара

		#region Ќиз бара
		private Rectangle rectBarBottom
		{
			get
			{
				if (_image_ScrollBottom == null)
					return new Rectangle(0, 0, 0, 0);

				// Bottom cap aligned to the control's bottom edge.
				return new Rectangle(
					0, Height - _image_ScrollBottom.Height, Width, _image_ScrollBottom.Height);
			}
		}
		private bool OverBarBottom(int X, int Y)
		{
			return WelvifenTools.OverRectangle(
				X, Y, rectBarBottom);
		}
		#endregion Ќиз бара

		#region ¬ерх скроллера
		private Rectangle rectScrollerTop
		{
			get
			{
				if (_image_ScrollerTop == null)
					return new Rectangle(0, 0, 0, 0);

				// Starts at the thumb top and is as tall as the thumb's top image.
				int sTop = scrollerTop;

				return new Rectangle(
					0, sTop, Width, _image_ScrollerTop.Height);
			}
		}
		private bool OverScrollerTop(int X, int Y)
		{
			return WelvifenTools.OverRectangle(
				X, Y, rectScrollerTop);
		}
		#endregion ¬ерх скроллера¤

		#region Ќиз скроллера
		private Rectangle rectScrollerBottom
		{
			get
			{
				if (_image_ScrollerBottom == null)
					return new Rectangle(0, 0, 0, 0);

				// Ends at the thumb's bottom edge.
				Rectangle scrollerRect = rectScroller;

				return new Rectangle(
					0,
					scrollerRect.Bottom - _image_ScrollerBottom.Height,
					Width,
					_image_ScrollerBottom.Height);
			}
		}
		private bool OverScrollerBottom(int X, int Y)
		{
			return WelvifenTools.OverRectangle(
				X, Y, rectScrollerBottom);
		}
		#endregion Ќиз скроллера

		#region —редина скроллера
		private Rectangle rectScrollerMid
		{
			get
			{
				// Space between the thumb's end images; empty when the middle or gradient image is
				// missing. Example: a 100-pixel thumb with 7-pixel ends gives 86 pixels starting 7
				// below the thumb top.
				if (_image_ScrollerBack == null || _image_ScrollerMid == null)
					return new Rectangle(0, 0, 0, 0);

				Rectangle scrollerRect = rectScroller;

				int topHeight = (_image_ScrollerTop == null ? 0 : _image_ScrollerTop.Height);
				int bottomHeight = (_image_ScrollerBottom == null ? 0 : _image_ScrollerBottom.Height);

				int tp = scrollerRect.Top + topHeight;
				int wd = Width;
				int ht = scrollerRect.Height - topHeight - bottomHeight;

				return new Rectangle(0, tp, wd, ht);
			}
		}
		private bool OverScrollerMid(int X, int Y)
		{
			return WelvifenTools.OverRectangle(
				X, Y, rectScrollerMid);
		}
		#endregion —редина скроллера
		#endregion –асчетные функции расположени¤,попадани¤ элементов

		#endregion —войства - состо¤ние


		#region —обыти¤ - мышь и колесико

		#region OnMouseWheel()
		protected override void OnMouseWheel(MouseEventArgs me)
		{
			base.OnMouseWheel(me);

			// Delta is 120 per notch, so each notch moves three SmallChange steps, and negative
			// Delta moves down. Example: Delta -120 with SmallChange 1 gives Value += 3; Delta 60
			// gives 180 / 120 = 1 by integer division.
			int wheelDelta = 120;
			Value -= 3 * SmallChange * me.Delta / wheelDelta;
		}
		#endregion OnMouseWheel()

		#region OnMouseDown();
		protected override void OnMouseDown(MouseEventArgs me)
		{
			// Only left presses restart the hold clock used for auto-repeat.
			if (me.Button == MouseButtons.Left)
				dtMouseLeftDown = DateTime.Now;

			base.OnMouseDown(me);


			// Parts are tested in a fixed order and the first hit wins. Caps and thumb ends step
			// once here; the repeats come from the timer that OnMouseMove starts.
			if (OverBarTop(me.X, me.Y))
			{
				// скрол "колесико наверх"
				stateBarTop = WelvifenButtonState.Down;

				Value -= SmallChange;

				return;
			}

			if (OverBarBottom(me.X, me.Y))
			{
				// скрол "колесико вниз"
				stateBarBottom = WelvifenButtonState.Down;

				Value += SmallChange;

				return;
			}

			if (OverScrollerTop(me.X, me.Y))
			{
				// нажали стрелку вверх на скролле
				stateScrollerTop = WelvifenButtonState.Down;

				Value -= SmallChange;

				return;
			}

			if (OverScrollerBottom(me.X, me.Y))
			{
				// нажали стрелку вниз на скролле
				stateScrollerBottom = WelvifenButtonState.Down;

				Value += SmallChange;

				return;
			}

			if (OverScrollerMid(me.X, me.Y))
			{
				// нажали на слайдер 
				stateScrollerMid = WelvifenButtonState.Down;


				// запоминаем первоначальное положение слайдера и мыши,
				// дальше таймер пересчитывает положение при перетаскивании
				scrlrY = scrollerTop;
				// Screen Y, matching the reading in the tick handler, so the drag works from
				// pointer travel alone.
				mouseY = System.Windows.Forms.Control.MousePosition.Y;

				timerMousePressed.Start();

				return;
			}

			// если не стоим на скроллере - листаем страницей
			// в сторону нажатия

			Rectangle rs = rectScrollerMid;
			// Outside every part, the track pages by LargeChange toward the click, using the top
			// of the middle part as the divide. No state is set, so this happens once per press.
			if (me.Y < rs.Top)
			{
				// верхнюю часть нажали
				Value -= LargeChange;
			}
			else
			{
				// нижнюю часть нажали
				Value += LargeChange;
			}
		}
		#endregion

		#region OnMouseUp()
		protected override void OnMouseUp(MouseEventArgs me)
		{
			// Stops repeats and drags, then resets all states and highlights a bar cap again if
			// the pointer is still on it; thumb parts regain Over on the next move.
			dtMouseLeftDown = DateTime.Now;

			timerMousePressed.Stop();

			base.OnMouseUp(me);


			NormalizeButons();

			if (OverBarTop(me.X, me.Y))
			{
				// мышка вверх на скроллере
				stateBarTop = WelvifenButtonState.Over;
			}

			else
				if (OverBarBottom(me.X, me.Y))
				{
					// мышка вниз на скроллере
					stateBarBottom = WelvifenButtonState.Over;
				}

		}
		#endregion

		#region OnEnter (Ўелчок по контролу)
		protected override void OnEnter(EventArgs e)
		{
			dtMouseLeftDown = DateTime.Now;

			// Resets the hold clock and takes focus whenever the bar becomes the active control.
			Focus();

			base.OnEnter(e);
		}
		#endregion

		#region OnMouseMove()
		protected override void OnMouseMove(MouseEventArgs me)
		{
			base.OnMouseMove(me);


			// With the left button down, being off the thumb middle for longer than the hover time
			// starts the repeat timer. The timer keeps stepping whatever part is Down, and the
			// clock is reset each time this fires.
			if (me.Button == System.Windows.Forms.MouseButtons.Left)
			{
				#region слайдер
				if (!OverScrollerMid(me.X, me.Y))
				{
					// тут нахожусь если действительно тащу
					TimeSpan ts = DateTime.Now - dtMouseLeftDown;
					int dmilliseconds = (int)ts.TotalMilliseconds;

					if (dmilliseconds > SystemInformation.MouseHoverTime)
					{
						dtMouseLeftDown = DateTime.Now;
						timerMousePressed.Start();
					}
				}
				#endregion
			}

			else
			{
				// Button-free moves keep resetting the hold clock, then highlight the first part
				// hit in the same order as OnMouseDown, or clear all highlights when none is hit.
				dtMouseLeftDown = DateTime.Now;

				#region дл¤ верхней стрелки
				if (OverBarTop(me.X, me.Y))
				{
					stateBarTop = WelvifenButtonState.Over;

					return;
				}
				#endregion

				#region дл¤ нижней стрелки
				if (OverBarBottom(me.X, me.Y))
				{
					stateBarBottom = WelvifenButtonState.Over;

					return;
				}
				#endregion

				#region дл¤ верхней части скроллера
				if (OverScrollerTop(me.X, me.Y))
				{
					stateScrollerTop = WelvifenButtonState.Over;

					return;
				}
				#endregion

				#region дл¤ нижней части скроллера
				if (OverScrollerBottom(me.X, me.Y))
				{
					stateScrollerBottom = WelvifenButtonState.Over;

					return;
				}
				#endregion

				#region дл¤ средней см.часть скроллера
				if (OverScrollerMid(me.X, me.Y))
				{
					stateScrollerMid = WelvifenButtonState.Over;

					return;
				}
				#endregion

				NormalizeButons();
			}
		}

		#endregion OnMouseMove()

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// Clears every highlight when the pointer leaves.
			NormalizeButons();
		}
		#endregion Ѕеги¤ющие responseToMouse

		protected override void OnResize(EventArgs e)
		{
			// Only forwards to the base; the geometry is recomputed from Height at each paint.
			base.OnResize(e);
		}

		#region —обытие¬»«”јЋ№Ќќ… ѕ≈–≈–»—ќ¬ »

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Paints in layers, back to front: the tiled track background, the two caps, the thumb
			// end images, the gradient tiled over the middle part, then the grip image on top.
			Graphics g = pe.Graphics;

			// скрыть невидим
			if (!this.Visible)
			{
				g.Clear(BackColor);
				return;
			}

			// если нет картинок - рисовать нечего
			if (!haveSkin)
			{
				g.Clear(BackColor);
				return;
			}



			// картинки с размером
			#region –асчет всего и вс¤кого
			Rectangle rectBarTop_rect = rectBarTop;
			// Each rectangle is read once, because each property recomputes the thumb geometry.
			Rectangle rectBarBottom_rect = rectBarBottom;

			Rectangle rectScrollerTop_rect = rectScrollerTop;
			Rectangle rectScrollerMid_rect = rectScrollerMid;
			Rectangle rectScrollerBottom_rect = rectScrollerBottom;

			// Grip image centred in the middle part. Example: a middle 86 high and a grip 8 high
			// give a 39-pixel offset from its top.
			Rectangle rectMidImage = new Rectangle(
				0,
				rectScrollerMid_rect.Top
				+ (rectScrollerMid_rect.Height - _image_ScrollerMid.Height) / 2,
				Width,
				_image_ScrollerMid.Height
				);

				// One tile rectangle, reused by both tiling loops.
				Rectangle rectBack = new Rectangle(
					0, 0, Width, _image_ScrollBack.Height);

			#endregion –асчет всего и вс¤кого


			#region ризую фон
			// Tiles from the bottom of the top cap to the top of the bottom cap, cutting the last
			// tile short. Example: a 262-pixel gap with 20-pixel tiles draws 13 full tiles and one
			// of 2.
			for (int ind = rectBarTop_rect.Bottom; ind < rectBarBottom_rect.Top; ind += _image_ScrollBack.Height)
			{
				rectBack.Y = ind;

				// ќпределим правильную высоту дл¤ поледнего,
				// чтобы не выходил за границы
				if (rectBarBottom_rect.Top - ind < _image_ScrollBack.Height)
				{
					rectBack.Height = rectBarBottom_rect.Top - ind;
				}

				g.DrawImage(_image_ScrollBack, rectBack);
			}
			#endregion ризую фон

			#region определ¤ю картинки при соответствующем "состо¤нии"
			Image pict;
			Image pictBg;
			#endregion определ¤ю картинки при соответствующем "состо¤нии"

			#region ризую значки верха и низа

			// Each part draws the normal, Down or Over field that matches its state.
			switch (stateBarTop)
			{
				case WelvifenButtonState.Normal:
					g.DrawImage(_image_ScrollTop, rectBarTop_rect);
					break;
				case WelvifenButtonState.Down:
					g.DrawImage(_image_ScrollTop_Down, rectBarTop_rect);
					break;
				case WelvifenButtonState.Over:
					g.DrawImage(_image_ScrollTop_Over, rectBarTop_rect);
					break;
			}

			switch (stateBarBottom)
			{
				case WelvifenButtonState.Normal:
					g.DrawImage(_image_ScrollBottom, rectBarBottom_rect);
					break;
				case WelvifenButtonState.Down:
					g.DrawImage(_image_ScrollBottom_Down, rectBarBottom_rect);
					break;
				case WelvifenButtonState.Over:
					g.DrawImage(_image_ScrollBottom_Over, rectBarBottom_rect);
					break;
			}

			#endregion ризую значки верха и низа

			#region ризую значки верха-низа скроллера

			switch (stateScrollerTop)
			{
				case WelvifenButtonState.Normal:
					g.DrawImage(_image_ScrollerTop, rectScrollerTop_rect);
					break;
				case WelvifenButtonState.Down:
					g.DrawImage(_image_ScrollerTop_Down, rectScrollerTop_rect);
					break;
				case WelvifenButtonState.Over:
					g.DrawImage(_image_ScrollerTop_Over, rectScrollerTop_rect);
					break;
			}

			switch (stateScrollerBottom)
			{
				case WelvifenButtonState.Normal:
					g.DrawImage(_image_ScrollerBottom, rectScrollerBottom_rect);
					break;
				case WelvifenButtonState.Down:
					g.DrawImage(_image_ScrollerBottom_Down, rectScrollerBottom_rect);
					break;
				case WelvifenButtonState.Over:
					g.DrawImage(_image_ScrollerBottom_Over, rectScrollerBottom_rect);
					break;
			}
			#endregion ризую значки верха-низа скроллера
			#region ризую скроллер

			pict = null;
			pictBg = null;

			// The thumb middle picks a matching gradient and grip pair for its state.
			switch (stateScrollerMid)
			{
				case WelvifenButtonState.Normal:
					pict = _image_ScrollerMid;
					pictBg = _image_ScrollerBack;
					break;
				case WelvifenButtonState.Down:
					pict = _image_ScrollerMid_Down;
					pictBg = _image_ScrollerBack_Down;
					break;
				case WelvifenButtonState.Over:
					pict = _image_ScrollerMid_Over;
					pictBg = _image_ScrollerBack_Over;
					break;
			}

			#region ризую градиент на скроллере (находитьс¤ он должен стаком значит ЌјƒЌ ќ после)
			// рисую задний фон всей области скроллера

			rectBack.Height = pictBg.Height;

			// The tile height was set back to the gradient height just above, since the background
			// loop may have shortened it.
			for (int ind = rectScrollerMid_rect.Top;
				ind < rectScrollerMid_rect.Bottom; ind += pictBg.Height)
			{
				rectBack.Y = ind;

				// ќпределим правильную высоту дл¤ поледнего
				if (rectScrollerMid_rect.Bottom - ind < pictBg.Height)
				{
					rectBack.Height = rectScrollerMid_rect.Bottom - ind;
				}

				g.DrawImage(pictBg, rectBack);
			}
			#endregion ризую градиент на скроллере (находитьс¤ он должен стаком значит ЌјƒЌ ќ после)

			// рисунок середины всегда по центру средней части скроллера

			g.DrawImage(pict, rectMidImage);

			#endregion ризую скроллер
		}
		#endregion —обытие¬»«”јЋ№Ќќ… ѕ≈–≈–»—ќ¬ »

		#region OnScroll()
		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);

			// In design mode only the base Scroll event runs: no burst events and no panel
			// movement.
			if (DesignMode)
				return;


			// Restarting the idle timer keeps a burst going, so ScrollingBegin and ScrollingEnd
			// fire once around it.
			timerIdle.Stop();
			timerIdle.Start();
			Scrolling = true;


			// Moves the panel after the burst state has been updated.
			DoVScroll();
		}
		#endregion OnScroll()

		#endregion —обыти¤ - мышь и колесико

		#region ¬ызов событи¬ через сообщени¬
		protected void OnScrollingBegin(EventArgs eventArgs)
		{
			// Raised only when a handler is attached.
			if (ScrollingBegin != null)
				ScrollingBegin(this, eventArgs);
		}
		protected void OnScrollingEnd(EventArgs eventArgs)
		{
			if (ScrollingEnd != null)
				ScrollingEnd(this, eventArgs);
		}
		#endregion ¬ызов событи¬ через сообщени¬
	}
}
