using System.Windows.Forms;

namespace TalvaTia
{
    /// <summary>
    /// WelvifenButton that can be driven by another control: a WelvifenPictureBoxButton laid
    /// over it forwards the mouse events that fall on its transparent pixels through these
    /// methods, so they run this button's own hit test, state changes and events.
    /// </summary>
    public class WelvifenSpeedButton : WelvifenButton
    {
        public void InvokeMouseDown(MouseEventArgs me)
        {
            OnMouseDown(me);
        }

        public void InvokeMouseUp(MouseEventArgs me)
        {
            OnMouseUp(me);
        }

        public void InvokeMouseMove(MouseEventArgs me)
        {
            OnMouseMove(me);
        }

        public void InvokeMouseLeave()
        {
            OnMouseLeave(new System.EventArgs());
        }
    }
}
