using System.Drawing;

namespace TalvaTia
{
    /// <summary>
    /// Transparent, PictureBox-based button with the skin width and icon that
    /// WelvifenSkinRenderer.RenderButtonImages reads; its caller assigns the rendered images to
    /// Image, ImageDown, ImageOver and ImageDisabled.
    /// </summary>
    public class WelvifenTransparentButton : WelvifenPictureBoxButton
    {
        private Image _imageIcon;
        private Image _imageIconDown;
        private Image _imageIconOver;
        private Image _imageIconDownOver;
        private Image _imageIconDisabled;
        private Point _imageIconPosition = new Point(-1, -1);
        private int _buttonSkinWidth = -1;

        public int ButtonSkinWidth
        {
            get { return _buttonSkinWidth; }
            set { _buttonSkinWidth = value; }
        }
        public Point ImageIconPosition
        {
            get { return _imageIconPosition; }
            set { _imageIconPosition = value; }
        }
        public Image ImageIcon
        {
            get { return _imageIcon; }
            set { _imageIcon = value; }
        }
        // The state icons fall back to ImageIcon when not set.
        public Image ImageIconDown
        {
            get { return _imageIconDown != null ? _imageIconDown : _imageIcon; }
            set { _imageIconDown = value; }
        }
        public Image ImageIconOver
        {
            get { return _imageIconOver != null ? _imageIconOver : _imageIcon; }
            set { _imageIconOver = value; }
        }
        public Image ImageIconDownOver
        {
            get { return _imageIconDownOver != null ? _imageIconDownOver : _imageIcon; }
            set { _imageIconDownOver = value; }
        }
        public Image ImageIconDisabled
        {
            get { return _imageIconDisabled != null ? _imageIconDisabled : _imageIcon; }
            set { _imageIconDisabled = value; }
        }
    }
}
