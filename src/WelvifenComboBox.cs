/*
 * Wraps a standard combo box behind a skinned face: a flat button and a rendered text box inside a
 * panel that fills the control. The panel is added first, so it sits in front of the combo box.
 * Clicking the button or the text box, or pressing a key in the text box, toggles the combo box's
 * drop-down list. Text is copied both ways between the combo box and the text box, and the combo
 * box's change events are raised again with this control as sender. Items, selection, drop-down
 * size and style pass straight through to the inner combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalvaTia
{
    public class WelvifenComboBox : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboBox;

        /// <summary>
        /// Raised only from the inner combo box's TextChanged, after its text has been copied to
        /// the text box.
        /// </summary>
        [Browsable(true)]
        public event EventHandler TextChanged;
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Raised when the user commits a choice in the drop-down, after the new text has reached
        /// the text box.
        /// </summary>
        public event EventHandler SelectionChangeCommited;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Panel panel;
        private WelvifenButton button;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelvifenComboBox));
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.panel = new System.Windows.Forms.Panel();
            this.textBox = new TalvaTia.WelvifenRenderedTextBox();
            this.button = new TalvaTia.WelvifenButton();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(6, 14);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(344, 21);
            this.comboBox.TabIndex = 0;
            this.comboBox.SelectionChangeCommitted += new System.EventHandler(this.comboBox_SelectionChangeCommitted);
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            this.comboBox.Enter += new System.EventHandler(this.comboBox_Enter);
            this.comboBox.TextChanged += new System.EventHandler(this.comboBox_TextChanged);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.panel.Controls.Add(this.textBox);
            this.panel.Controls.Add(this.button);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(2, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(351, 35);
            this.panel.TabIndex = 3;
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.textBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox.BackgroundImage")));
            this.textBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.textBox.CutLeftEdge = true;
            this.textBox.CutRightEdge = false;
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBox.Location = new System.Drawing.Point(50, 0);
            this.textBox.Name = "textBox";
            this.textBox.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBox.PasswordChar = '\0';
            this.textBox.Size = new System.Drawing.Size(301, 35);
            this.textBox.TabIndex = 2;
            this.textBox.UseSystemPasswordChar = false;
            this.textBox.DoubleClick += new System.EventHandler(this.textBox_DoubleClick);
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBox.Click += new System.EventHandler(this.textBox_Click);
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // button
            // 
            this.button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.button.Dock = System.Windows.Forms.DockStyle.Left;
            this.button.DrawBorder = false;
            this.button.Image = null;
            this.button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button.ImageDisabled = null;
            this.button.ImageDown = null;
            this.button.ImageOver = null;
            this.button.Location = new System.Drawing.Point(0, 0);
            this.button.Name = "button";
            this.button.NeighborButton = null;
            this.button.Size = new System.Drawing.Size(50, 35);
            this.button.TabIndex = 1;
            this.button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.button.TextLeftOffset = 0;
            this.button.TextTopOffset = 0;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // WelvifenComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.Controls.Add(this.panel);
            this.Controls.Add(this.comboBox);
            this.DoubleBuffered = true;
            this.Name = "WelvifenComboBox";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Size = new System.Drawing.Size(355, 35);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public WelvifenComboBox()
        {
            // Styles are set before the child controls are built. The font is assigned last so
            // that OnFontChanged can pass it on to the inner combo box and text box.
            this.SetStyle(ControlStyles.UserPaint |
                           ControlStyles.AllPaintingInWmPaint |
                           ControlStyles.OptimizedDoubleBuffer, true);
            this.InitializeComponent();
            Font = WelvifenTools.DefaultTextBoxFont();
        }

        public Image ButtonImage
        {
            get { return button.Image; }
            set
            {
                button.Image = value;
                // The button width follows the image width; a null image leaves it as it is.
                if (value != null)
                    button.Width = value.Width;
            }
        }
        public Image ButtonImageDown
        {
            get { return button.ImageDown; }
            set { button.ImageDown = value; }
        }
        public Image ButtonImageOver
        {
            get { return button.ImageOver; }
            set { button.ImageOver = value; }
        }
        public int ButtonWidth
        {
            get { return button.Width; }
            set { button.Width = value; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The control's height is pinned to one pixel more than the text box's, whatever size
            // a caller sets.
            this.Height = textBox.Height + 1;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Whatever font is assigned, this control and both inner controls end up with the
            // default text box font. It is assigned only when it differs, since Mono raises
            // FontChanged for every new Font instance, equal or not.
            Font font = WelvifenTools.DefaultTextBoxFont();
            if (!font.Equals(this.Font))
                this.Font = font;
            comboBox.Font =  Font;
            textBox.Font = Font;
        }

        /// <summary>
        /// Exposes the inner combo box's own collection, so Items, Add and AddRange all change the
        /// same list. The attributes let the designer edit the list as strings and write its
        /// contents into designer code.
        /// </summary>
        [Localizable(true),
         MergableProperty(false),
         Bindable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
         Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public ComboBox.ObjectCollection Items
        {
            get { return comboBox.Items; }
        }

        public void AddRange(object[] items)
        {
            comboBox.Items.AddRange(items);
        }
        public void Add(object item)
        {
            comboBox.Items.Add(item);
        }

        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set
            {
                // A value equal to or past Items.Count is ignored: with 3 items, 3 is dropped
                // while 2 selects the last item. Negative values are passed through, so -1 still
                // clears the selection.
                if (this.Items.Count > value)
                    comboBox.SelectedIndex = value;
            }
        }

        public bool FormattingEnabled
        {
            get { return comboBox.FormattingEnabled; }
            set { comboBox.FormattingEnabled = value; }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return comboBox.DropDownStyle; }
            set 
            {
                comboBox.DropDownStyle = value;
            }
        }

        /// <summary>
        /// Forwards the combo box's event arguments unchanged, with this control as sender.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            // The text is copied before subscribers run, so the visible face already shows it.
            // textBox_TextChanged then finds both texts equal and does not write back.
            textBox.Text = comboBox.Text;
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }

        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            textBox.Text = comboBox.Text;
            if (SelectionChangeCommited != null)
            {
                SelectionChangeCommited(this, e);
            }
        }

        private void comboBox_Enter(object sender, EventArgs e)
        {
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // The comparison keeps the two text handlers from writing each other's text back and
            // forth without end.
            if (textBox.Text != comboBox.Text)
                comboBox.Text = textBox.Text;
        }
        private void button_Click(object sender, EventArgs e)
        {
            // Toggles rather than opens, so a second click closes the list. Focus moves to the
            // combo box only when the list opens.
            comboBox.DroppedDown = !comboBox.DroppedDown;
            if (comboBox.DroppedDown)
                comboBox.Focus();
        }

        private void textBox_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        private void textBox_Click(object sender, EventArgs e)
        {
            // This control's own Click is raised before the drop-down toggles. The cursor is set
            // to the default arrow when the list opens.
            OnClick(e);
            comboBox.DroppedDown = !comboBox.DroppedDown;
            if (comboBox.DroppedDown)
            {
                comboBox.Focus();
                this.Cursor = Cursors.Default;
            }
        }

        WelvifenRenderedTextBox textBox;

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key, whatever it is, raises this control's KeyDown and then toggles the
            // drop-down, just as a click does.
            OnKeyDown(e);
             comboBox.DroppedDown = !comboBox.DroppedDown;
            if (comboBox.DroppedDown)
            {
                comboBox.Focus();
                this.Cursor = Cursors.Default;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // The panel, button and text box take the new color, while the combo box is always
                // given the system window color.
                base.BackColor = value;
                panel.BackColor = value;
                button.BackColor = value;
                textBox.BackColor = value;
                comboBox.BackColor = Color.FromKnownColor(KnownColor.Window);
            }
        }

        public int DropDownWidth { get { return comboBox.DropDownWidth; } set { comboBox.DropDownWidth = value; } }
        public int DropDownHeight { get { return comboBox.DropDownHeight; } set { comboBox.DropDownHeight = value; } }
    }
}
