/*
 * Builds one demo window. Two helpers paint solid or elliptical placeholder bitmaps for the
 * controls' state images, Main creates and configures each control in turn, and Print writes the
 * console line for each handler. Controls that need a host are added to it: the overlay to the
 * speed button, the region to the panel, and the scrolled panel and its bar to a plain container.
 * Only the top-level ones go into the form's AddRange. Application.Run then shows the form and
 * blocks in its message loop until the form is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalvaTia;

namespace Demo
{
    /// <summary>
    /// One form with each TalvaTia control; every change event prints one line to the console.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Returns a new bitmap cleared to one color. The caller owns it, and the Graphics is
        /// disposed before the return so the bitmap is free to use.
        /// </summary>
        static Bitmap Fill(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            return bmp;
        }

        /// <summary>
        /// Pixels outside the ellipse keep the new bitmap's transparent start value, so the image
        /// has see-through corners. The ellipse is drawn in width - 1 by height - 1 so its right
        /// and bottom edges stay inside the bitmap.
        /// </summary>
        static Bitmap Ellipse(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(color))
                g.FillEllipse(brush, 0, 0, width - 1, height - 1);
            return bmp;
        }

        /// <summary>
        /// The value is joined by string concatenation, so a null value prints as empty text after
        /// the colon.
        /// </summary>
        static void Print(string control, object value)
        {
            Console.WriteLine(control + ": " + value);
        }

        /// <summary>
        /// Windows Forms needs the main thread to be a single-threaded apartment for COM-based
        /// features such as the clipboard and drag and drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "TalvaTia demo";
            form.ClientSize = new Size(620, 430);

            WelvifenCaptionLabel caption = new WelvifenCaptionLabel();
            // The 10 x 20 bounds only give the label a start size; with AutoSize on, its width
            // then follows its text.
            caption.SetBounds(100, 14, 10, 20);
            caption.AutoSize = true;
            caption.TextEntered += (s, e) => Print("CaptionLabel TextEntered", caption.Text);

            WelvifenRenderedButton render = new WelvifenRenderedButton();
            render.Location = new Point(10, 10);
            render.Text = "Render";
            // Setting caption.Text also raises the caption's TextEntered, so one click prints two
            // lines.
            render.Click += (s, e) => { Print("RenderedButton Click", render.Text); caption.Text = "Rendered at " + DateTime.Now.ToLongTimeString(); };

            WelvifenRenderedSpeedButton speedRendered = new WelvifenRenderedSpeedButton();
            speedRendered.Location = new Point(10, 40);
            speedRendered.RenderingSize = WelvifenSkinRenderer.WelvifenRenderingButtonSize.Small;
            speedRendered.Text = "Speed";
            speedRendered.TextAlign = ContentAlignment.MiddleCenter;
            speedRendered.Click += (s, e) => Print("RenderedSpeedButton Click", speedRendered.Text);

            WelvifenTransparentButton transparent = new WelvifenTransparentButton();
            transparent.Location = new Point(100, 40);
            transparent.DrawBorder = false;
            transparent.Text = "Go";
            // The offset matches the icon's right edge: the 16 px icon placed at X = 4 ends at X =
            // 20.
            transparent.TextLeftOffset = 20;
            transparent.ImageIcon = Ellipse(16, 16, Color.SeaGreen);
            transparent.ImageIconPosition = new Point(4, 2);
            // RenderButtonImages reads the button, so its text and icon are set before these four
            // calls; each call renders one state at the Tiny size.
            transparent.Image = WelvifenSkinRenderer.RenderButtonImages(transparent, WelvifenSkinRenderer.WelvifenRenderingButtonSize.Tiny, WelvifenSkinRenderer.ImageType.Normal);
            transparent.ImageDown = WelvifenSkinRenderer.RenderButtonImages(transparent, WelvifenSkinRenderer.WelvifenRenderingButtonSize.Tiny, WelvifenSkinRenderer.ImageType.Down);
            transparent.ImageOver = WelvifenSkinRenderer.RenderButtonImages(transparent, WelvifenSkinRenderer.WelvifenRenderingButtonSize.Tiny, WelvifenSkinRenderer.ImageType.Over);
            transparent.ImageDisabled = WelvifenSkinRenderer.RenderButtonImages(transparent, WelvifenSkinRenderer.WelvifenRenderingButtonSize.Tiny, WelvifenSkinRenderer.ImageType.Disabled);
            // The control takes the size of the rendered normal image, so it matches its skin.
            transparent.Size = transparent.Image.Size;
            transparent.Click += (s, e) => Print("TransparentButton Click", transparent.Text);

            WelvifenButton button = new WelvifenButton();
            button.SetBounds(10, 80, 90, 30);
            button.DrawBorder = false;
            // All three state images are 90 x 30, the same as the bounds just set.
            button.Image = Ellipse(90, 30, Color.SteelBlue);
            button.ImageOver = Ellipse(90, 30, Color.LightSteelBlue);
            button.ImageDown = Ellipse(90, 30, Color.Navy);
            button.ForeColor = Color.White;
            button.Text = "Button";
            button.Click += (s, e) => Print("Button Click", button.Text);

            WelvifenSpeedButton speed = new WelvifenSpeedButton();
            speed.SetBounds(110, 80, 120, 30);
            speed.DrawBorder = false;
            speed.Image = Fill(120, 30, Color.Peru);
            speed.ImageOver = Fill(120, 30, Color.SandyBrown);
            speed.ImageDown = Fill(120, 30, Color.Sienna);
            speed.MouseDown += (s, e) => Print("SpeedButton MouseDown", e.Location);

            // Only the right half is painted; the left half stays transparent.
            Bitmap half = new Bitmap(120, 30);
            using (Graphics g = Graphics.FromImage(half))
                g.FillRectangle(Brushes.DarkOliveGreen, 60, 0, 60, 30);
            WelvifenPictureBoxButton overlay = new WelvifenPictureBoxButton();
            overlay.SetBounds(0, 0, 120, 30);
            overlay.DrawBorder = false;
            overlay.Image = half;
            // The same bitmap serves every state, so the overlay looks the same whatever the
            // pointer does.
            overlay.ImageOver = half;
            overlay.ImageDown = half;
            overlay.TextAlign = ContentAlignment.MiddleRight;
            overlay.ForeColor = Color.White;
            overlay.Text = "Top";
            // With BackgroundControl set, mouse input on the transparent left half goes on to the
            // speed button, which then prints its own MouseDown line.
            overlay.BackgroundControl = speed;
            // Laid over the speed button as its child, so its transparent half shows the button.
            speed.Controls.Add(overlay);
            overlay.MouseDown += (s, e) => Print("PictureBoxButton MouseDown", e.Location);

            WelvifenComboBox combo = new WelvifenComboBox();
            combo.Location = new Point(10, 120);
            combo.Width = 250;
            // The combo takes its ButtonWidth from this image's width, here 24 px.
            combo.ButtonImage = Fill(24, 35, Color.Silver);
            combo.AddRange(new object[] { "Red", "Green", "Blue" });
            combo.SelectedIndexChanged += (s, e) => Print("ComboBox SelectedIndexChanged", combo.Items[combo.SelectedIndex]);

            WelvifenTrackBar track = new WelvifenTrackBar();
            track.SetBounds(10, 165, 250, 33);
            track.ImageKnobNorm = Ellipse(14, 14, Color.DimGray);
            track.ImageKnobOver = Ellipse(14, 14, Color.Gray);
            // A 1 x 3 tick image, drawn every TickFrequency units of the value.
            track.ImageTick = Fill(1, 3, Color.Black);
            track.TickFrequency = 10;
            track.LargeChange = 10;
            track.ValueChanged += (s, e) => Print("TrackBar ValueChanged", track.Value);

            WelvifenVolumeBar volume = new WelvifenVolumeBar();
            volume.SetBounds(10, 205, 150, 40);
            volume.ImageMuteOff = Fill(16, 16, Color.ForestGreen);
            volume.ImageMuteOn = Fill(16, 16, Color.Firebrick);
            // The empty and full track images share one size, 102 x 20.
            volume.ImageEmpty = Fill(102, 20, Color.Gainsboro);
            volume.ImageFull = Fill(102, 20, Color.Orange);
            volume.ImageKnob = Fill(8, 8, Color.Black);
            volume.VolumeChanged += (s, e) => Print("VolumeBar VolumeChanged", volume.Value);
            volume.MuteChanged += (s, e) => Print("VolumeBar MuteChanged", volume.Mute);

            WelvifenPanel panel = new WelvifenPanel();
            panel.SetBounds(10, 255, 250, 150);
            panel.BackColor = Color.White;
            panel.BackImageStyle = WelvifenPanel.ImageStyle.Client;
            // Both skins are rendered from the panel's width and bounds at this point, so
            // SetBounds has to come first; these bitmaps are made once here.
            panel.BackgroundImageTop = WelvifenSkinRenderer.RenderH54SelectedArea(panel.Width);
            panel.BackgroundImageClient = WelvifenSkinRenderer.RenderPanel(panel);

            WelvifenTransparentRegion region = new WelvifenTransparentRegion();
            // These bounds are relative to the panel the region is added to below.
            region.SetBounds(20, 60, 200, 40);
            Label regionLabel = new Label();
            regionLabel.Text = "In a transparent region";
            regionLabel.AutoSize = true;
            region.Controls.Add(regionLabel);
            panel.Controls.Add(region);

            Panel container = new Panel();
            container.SetBounds(300, 10, 200, 300);
            container.BorderStyle = BorderStyle.FixedSingle;
            WelvifenScrollablePanel scrolled = new WelvifenScrollablePanel();
            // The panel is 183 of the container's 200 px wide. Its 1000 px height holds 40 lines
            // at a 25 px pitch: the last line starts at 5 + 39 * 25 = 980 and ends at 1000.
            scrolled.SetBounds(0, 0, 183, 1000);
            for (int i = 0; i < 40; i++)
            {
                Label line = new Label();
                line.SetBounds(5, 5 + i * 25, 170, 20);
                line.Text = "Line " + (i + 1);
                scrolled.Controls.Add(line);
            }
            WelvifenVScrollBar bar = new WelvifenVScrollBar();
            // Maximum is the panel height, 1000. LargeChange of 300 equals the container's visible
            // height, and SmallChange of 25 equals one line pitch.
            bar.Maximum = scrolled.Height;
            bar.LargeChange = 300;
            bar.SmallChange = 25;
            bar.Value = 0;
            // Setting PanelScroller also sets the panel's VScrollBar. The panel is in its default
            // WholePanel mode, so scrolling moves the whole panel inside the container.
            bar.PanelScroller = scrolled;
            bar.Scroll += (s, e) => Print("VScrollBar Scroll", bar.Value);
            container.Controls.Add(scrolled);
            container.Controls.Add(bar);

            // The overlay and the region are absent here because they already live inside the
            // speed button and the panel.
            form.Controls.AddRange(new Control[] { render, caption, speedRendered, transparent, button, speed,
                combo, track, volume, panel, container });
            Application.Run(form);
        }
    }
}
