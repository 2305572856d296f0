/*
 * Checks WelvifenComboBox by reaching into its private fields by name: the rendered text box, the
 * inner ComboBox list, the button, and the TextBox inside the rendered box. It covers the
 * selection shown as text, and the list opened and closed by click, key and button. It also covers
 * the rendered skin, the button width and the fixed font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TalvaTia.Tests
{
    public class ComboTests
    {
        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws.
        /// </summary>
        static T Inner<T>(Control c, string name)
        {
            return (T)c.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(c);
        }

        [Fact]
        public void J07_ComboBox_ShowsTheSelectionInItsTextBoxAndTogglesTheList()
        {
            WelvifenComboBox combo = new WelvifenComboBox();
            combo.AddRange(new object[] { "Red", "Green" });
            combo.Add("Blue");
            List<string> events = new List<string>();
            // Each handler records whether the sender is the combo itself rather than an inner
            // control.
            combo.SelectedIndexChanged += (s, e) => events.Add("index " + (s == combo));
            combo.TextChanged += (s, e) => events.Add("text " + (s == combo));
            using (Ui.Show(combo))
            {
                WelvifenRenderedTextBox textBox = Inner<WelvifenRenderedTextBox>(combo, "textBox");
                ComboBox list = Inner<ComboBox>(combo, "comboBox");
                TextBox typed = Inner<TextBox>(textBox, "textBox");

                combo.SelectedIndex = 1;
                Assert.Equal("Green", textBox.Text);
                Assert.Contains("index True", events);
                Assert.Contains("text True", events);
                events.Clear();
                // An index past the three items is ignored: SelectedIndex stays 1 and no event is
                // raised.
                combo.SelectedIndex = 3;
                Assert.Equal(1, combo.SelectedIndex);
                Assert.Empty(events);

                typed.Text = "Blue";
                Assert.Equal("Blue", list.Text);

                // A click on the typed box drops the list, a key press closes it, and a click on
                // the button drops it again.
                Ui.Call(typed, "OnClick", EventArgs.Empty);
                Assert.True(list.DroppedDown);
                Ui.Call(typed, "OnKeyDown", new KeyEventArgs(Keys.A));
                Assert.False(list.DroppedDown);
                Ui.Call(Inner<WelvifenButton>(combo, "button"), "OnClick", EventArgs.Empty);
                Assert.True(list.DroppedDown);
                list.DroppedDown = false;

                Bitmap skin = (Bitmap)textBox.BackgroundImage;
                Assert.Equal(textBox.Width, skin.Width);
                // The skin is as wide as the text box, with E0E0E0 at its top-left pixel.
                Assert.Equal(Color.FromArgb(0xE0, 0xE0, 0xE0), skin.GetPixel(0, 0));

                // ButtonWidth follows the image width, 30, and keeps it when the image is cleared.
                // A new font is replaced by the default text box font on both the combo and its
                // inner box.
                combo.ButtonImage = new Bitmap(30, 35);
                Assert.Equal(30, combo.ButtonWidth);
                combo.ButtonImage = null;
                Assert.Equal(30, combo.ButtonWidth);
                combo.Font = new Font(FontFamily.GenericSerif, 20f);
                Assert.Equal(WelvifenTools.DefaultTextBoxFont(), combo.Font);
                Assert.Equal(WelvifenTools.DefaultTextBoxFont(), typed.Font);
            }
        }
    }
}
