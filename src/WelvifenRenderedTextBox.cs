/*
 * Hosts a borderless TextBox that fills the control and passes Text, the password settings, and
 * its text, click, double-click and key-down events through as this control's own. The background
 * is the skin from WelvifenSkinRenderer.RenderTextBox. It is rendered again on every resize and on
 * each change of a cut-edge flag, so the skin follows the current size.
 */
using System;
using System.Windows.Forms;

namespace TalvaTia
{
    /// <summary>
    /// Borderless text box inside a control whose background is the text box skin rendered by
    /// WelvifenSkinRenderer.RenderTextBox; Padding leaves the skin showing around the text.
    /// </summary>
    public class WelvifenRenderedTextBox : UserControl
    {
        private TextBox textBox = new TextBox();
        private bool _cutLeftEdge;
        private bool _cutRightEdge;

        public WelvifenRenderedTextBox()
        {
            textBox.BorderStyle = BorderStyle.None;
            // Dock Fill keeps the box inside the Padding, which is where the skin shows.
            textBox.Dock = DockStyle.Fill;
            // The inner box's events are raised as this control's own.
            textBox.TextChanged += delegate(object sender, EventArgs e) { OnTextChanged(e); };
            textBox.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            textBox.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            textBox.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            Controls.Add(textBox);
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public char PasswordChar
        {
            get { return textBox.PasswordChar; }
            set { textBox.PasswordChar = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return textBox.UseSystemPasswordChar; }
            set { textBox.UseSystemPasswordChar = value; }
        }

        public bool CutLeftEdge
        {
            get { return _cutLeftEdge; }
            // Each setter re-renders at once, even when the value is unchanged.
            set { _cutLeftEdge = value; RenderSkin(); }
        }

        public bool CutRightEdge
        {
            get { return _cutRightEdge; }
            set { _cutRightEdge = value; RenderSkin(); }
        }

        private void RenderSkin()
        {
            // The renderer reads this control, so the skin width follows Width.
            BackgroundImage = WelvifenSkinRenderer.RenderTextBox(this);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RenderSkin();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // The inner box takes the same back color so it blends into the skin around it.
            textBox.BackColor = BackColor;
        }
    }
}
