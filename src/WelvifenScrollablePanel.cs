using System.Windows.Forms;

namespace TalvaTia
{
    /// <summary>
    /// Panel scrolled by a linked WelvifenVScrollBar: in WholePanel mode the bar moves the panel
    /// itself, in ChildControlsOnly mode it sets VerticallyScrolledPosition, which moves the
    /// panel's children.
    /// </summary>
    public class WelvifenScrollablePanel : Panel
    {
        private WelvifenVScrollBar _vScrollBar = null;
        private WelvifenPanelVScrollMode _vScrollMode = WelvifenPanelVScrollMode.WholePanel;
        private int _verticallyScrolledPosition = 0;

        /// <summary>
        /// Keeps the link two-way, as WelvifenVScrollBar.PanelScroller does. The field is set
        /// before the old bar is detached, so the old bar's setter finds it no longer points here
        /// and stops.
        /// </summary>
        public WelvifenVScrollBar VScrollBar
        {
            get { return _vScrollBar; }
            set
            {
                WelvifenVScrollBar old = _vScrollBar;
                _vScrollBar = value;
                if (old != null && old != value && old.PanelScroller == this)
                    old.PanelScroller = null;
                if (value != null && value.PanelScroller != this)
                    value.PanelScroller = this;
            }
        }

        public WelvifenPanelVScrollMode VScrollMode
        {
            get { return _vScrollMode; }
            set { _vScrollMode = value; }
        }

        /// <summary>
        /// Offset of the content from its laid out position: each change moves every child by
        /// the difference, while the panel stays where it is.
        /// </summary>
        public int VerticallyScrolledPosition
        {
            get { return _verticallyScrolledPosition; }
            set
            {
                int change = value - _verticallyScrolledPosition;
                _verticallyScrolledPosition = value;
                foreach (Control child in Controls)
                    child.Top -= change;
            }
        }
    }
}
