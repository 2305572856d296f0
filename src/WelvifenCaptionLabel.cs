/*
 * A caption label built on the picture-box button base that can size its width to its text and
 * lets mouse hits fall through at run time. Setting Text, or turning AutoSize on, measures the
 * text in the control's Font and resizes Width. Each Text assignment then raises TextEntered.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TalvaTia
{
    public class WelvifenCaptionLabel : WelvifenPictureBoxButton
    {

        #region Private & Protected members
        private System.ComponentModel.IContainer components = null;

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

        #region Constructor
        public WelvifenCaptionLabel()
        {
            // Allowing a transparent BackColor lets the parent show through the label.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Required for Windows Form Designer support
            this.InitializeComponent();

            // Going through base.AutoSize skips the override below, so no measuring runs while the
            // control is still being built.
            base.AutoSize = false;
        }
        #endregion

        #region Override base properties
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Answering the hit test with -1 (HTTRANSPARENT) makes Windows send mouse input to the
            // window underneath; in the designer the normal answer is kept so the label can still
            // be selected.
            if (!this.DesignMode && m.Msg == 0x84 /*WM_NCHITTEST*/)
            {
                m.Result = (IntPtr)(-1);
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// ForeColor and Font are overridden only to carry designer and binding attributes; their
        /// values go straight to the base.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Browsable(true), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }



        #endregion

        #region Wraped events
        /// <summary>
        /// Raised after every Text assignment, even when the value has not changed.
        /// </summary>
        public event EventHandler TextEntered;
        #endregion

        #region Re-Declarable properties

        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                // The base value must be stored first, because SetAutoSizeWidth reads AutoSize and
                // returns early when it is false.
                base.AutoSize = value;
                SetAutoSizeWidth();
            }
        }


        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                SetAutoSizeWidth();
                // Fires after the width has been updated, so handlers see the final size.
                if (TextEntered != null) TextEntered(this, new EventArgs());
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Measures Text in the current Font on a Graphics made from the window handle; reading
        /// Handle creates the handle if it does not exist yet. Example: text measuring 42.7 pixels
        /// gives 42 + 1 = 43, and anything measuring under 9 pixels is raised to the 10-pixel
        /// minimum.
        /// </summary>
        private void SetAutoSizeWidth()
        {
            if (!AutoSize) return;

            Graphics g = Graphics.FromHwnd(this.Handle);
            int newWidth = (int)g.MeasureString(Text, Font).Width + 1;
            if (newWidth < 10) newWidth = 10;
            Width = newWidth;
            g.Dispose();
        }


        #endregion
    }
}
