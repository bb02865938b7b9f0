/*
 * Checks the kiosk's WinForms controls against the shipped media databases.
 * AssertScreenKeysResolve, which other tests call on live screens, walks a control tree and
 * gathers every graphic or text key that MediaSupport cannot resolve, then fails once with the
 * whole list. The facts build controls directly. Some snapshot controls with DrawToBitmap and
 * compare their pixels with graphics drawn by hand over a known form colour. Others drive message
 * boxes and the numeric keyboard by clicking buttons from a BeginInvoke queued on Shown, because
 * ShowDialog blocks until the dialog closes; an auto-dismiss or a timer closes a dialog should the
 * clicks not reach it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Thermal;
using Xunit;

namespace Velneto.Tests
{
    /// <summary>
    /// Carries no Collection attribute; its facts build their own forms and dialogs.
    /// </summary>
    public class GuiControlsTests
    {
        // Each graphics and text key that a shown screen's controls ask for is in the shipped media databases:
        // a button's graphic (its up state, button database), a panel's or image box's graphic (graphics database), and
        // the text of a text key ("Form.Control") that its control shows; a key missing from them shows the 50x50
        // "missing" mark or the raw key. A shown label without a key shows no designer's placeholder ("MessagE"), and
        // no shown text keeps a "{0}" its code did not fill, nor a key inside it.
        internal static void AssertScreenKeysResolve(Control screen)
        {
            // Keys are gathered for the whole tree first, so one failure names every missing key.
            var missing = new System.Collections.Generic.List<string>();
            AddMissingKeys(screen, missing);
            // When the screen has no top-level control it stands in itself, so its ImageBox
            // children are walked a second time; Distinct in the message hides the repeats.
            foreach (var box in (screen.TopLevelControl ?? screen).Controls.OfType<ImageBox>())   // the kiosk container's background
                AddMissingKeys(box, missing);
            Assert.True(missing.Count == 0, screen.GetType().Name + " shows graphics or texts that are not shipped: " + string.Join(", ", missing.Distinct()));
        }

        static void AddMissingKeys(Control control, System.Collections.Generic.List<string> missing)
        {
            var media = MediaSupport.Instance;
            // Only ImageButton, BorderPanel and ImageBox carry a graphic key; any other control
            // gets null and skips the graphic check.
            string graphic = control is ImageButton ? ((ImageButton)control).DatabaseKey
                : control is BorderPanel ? ((BorderPanel)control).DatabaseKey : control is ImageBox ? ((ImageBox)control).DatabaseKey : null;
            // A button's key is looked up by its Up state in the button database, where an empty
            // path means missing; any other graphic must be a valid bitmap.
            if (!string.IsNullOrEmpty(graphic) && (control is ImageButton ? media.GetButtonPath(graphic, ButtonGraphicType.Up) == "" : !media.IsValidBitmap(graphic)))
                missing.Add(control.Name + " graphic " + graphic);
            var slider = control as KioskTrackBar;   // a scroll bar's or slider's bar and knob
            // The empty array makes the loop run zero times for a control that is not a
            // KioskTrackBar.
            foreach (string part in slider == null ? new string[0] : new[] { slider.BarKey, slider.KnobKey })
                if (!string.IsNullOrEmpty(part) && !media.IsValidBitmap(part))
                    missing.Add(control.Name + " graphic " + part);
            var text = control as ITextProperties;
            // TextDatabaseKey wins when set; a TransparentLabel without one falls back to its
            // DatabaseKey; a control without ITextProperties has no key.
            string key = text == null ? null : !string.IsNullOrEmpty(text.TextDatabaseKey) ? text.TextDatabaseKey
                : control is TransparentLabel ? ((TransparentLabel)control).DatabaseKey : null;
            // A key is reported only when the control draws the key itself and the text database
            // has no entry for it. It is tested only if it looks like a key: dotted with no space
            // (Form.Control), or, on a visible control, a lower-case word with an inner capital or
            // upper-case words joined by underscores. Plain words such as Yes or small yellow are
            // never reported.
            if (key != null && (key.Contains(".") && !key.Contains(" ") || control.Visible && System.Text.RegularExpressions.Regex.IsMatch(key, @"^([a-z]+[A-Z]\w*|[A-Z]+(_[A-Z]+)+)$"))
                && GuiUtils.GetDrawText(control, text) == key && media.GetTextStringDef(key, null) == null)
                missing.Add(control.Name + " text " + key);
            // A hidden control or one without text scans the empty string and adds nothing;
            // otherwise every dotted run of capitalised words, or run of upper-case words joined
            // by underscores, in the drawn text must have a text entry.
            foreach (System.Text.RegularExpressions.Match raw in System.Text.RegularExpressions.Regex.Matches(text != null && control.Visible ? GuiUtils.GetDrawText(control, text) ?? "" : "", @"\b[A-Z]\w*(\.[A-Z]\w*)+\b|\b[A-Z]+(_[A-Z]+)+\b"))
                if (media.GetTextStringDef(raw.Value, null) == null)   // a key inside a shown text ("VM FormHealthChecks.NameSuffix.Host")
                    missing.Add(control.Name + " shows the key " + raw.Value);
            // Flags text that is exactly a designer's default name such as label1 or imageButton2,
            // or that still holds a one-digit placeholder such as {0}; {10} would not match.
            if (text != null && control.Visible && System.Text.RegularExpressions.Regex.IsMatch(GuiUtils.GetDrawText(control, text) ?? "", @"^(MessagE|imageButton\d*|label\d*|transparentLabel\d*)$|\{\d\}"))
                missing.Add(control.Name + " shows its designer's or an unsubstituted text " + GuiUtils.GetDrawText(control, text));
            // Every descendant is visited, visible or not; only the visibility tests above decide
            // which checks a hidden control gets.
            foreach (Control child in control.Controls)
                AddMissingKeys(child, missing);
        }

        /// <summary>
        /// Opaque, so untouched pixels in a snapshot compare equal to it through ToArgb.
        /// </summary>
        private static readonly Color FormColor = Color.FromArgb(255, 10, 120, 200);

        private static Bitmap Snapshot(Control control)
        {
            // The bitmap is returned undisposed; each caller disposes it through using.
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        // what a graphic looks like drawn over the form's colour at the given size
        private static Bitmap OverFormColor(Image graphic, Size size, bool stretch)
        {
            var bitmap = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                // Clearing to the form colour first makes the graphic's transparent parts come out
                // as they would over the form.
                g.Clear(FormColor);
                // Stretched, the graphic fills the whole size; unstretched, it is drawn at its own
                // size from the top-left and any area beyond it keeps the form colour.
                if (stretch) g.DrawImage(graphic, new Rectangle(Point.Empty, size));
                else g.DrawImage(graphic, 0, 0, graphic.Width, graphic.Height);
            }
            return bitmap;
        }

        [Fact]
        public void LabelImageBoxAndBorderPanelShowWhatMediaSupportGivesForTheirKeys()
        {
            using (var form = new Form { ClientSize = new Size(400, 300), BackColor = FormColor, StartPosition = FormStartPosition.Manual })
            {
                var label = new TransparentLabel { Location = new Point(10, 10), Size = new Size(200, 40), ForeColor = Color.White, DatabaseKey = "GuiControlsTests.Label", TextAlign = ContentAlignment.MiddleCenter };
                var box = new ImageBox { Location = new Point(10, 60), Size = new Size(80, 80), DatabaseKey = "GuiControlsTests.Graphic" };
                var panel = new BorderPanel { Location = new Point(100, 60), Size = new Size(120, 90), DatabaseKey = "GuiControlsTests.Border" };
                form.Controls.AddRange(new Control[] { label, box, panel });
                // The form is shown and its messages pumped once so the controls exist on screen
                // before they are snapshotted.
                form.Show();
                Application.DoEvents();

                // the label shows its key's text over the form's background
                Assert.Equal(MediaSupport.Instance.GetTextString("GuiControlsTests.Label"), GuiUtils.GetDrawText(label, label));
                using (var shot = Snapshot(label))
                {
                    // The corner pixel lies away from the centred text, so it must show the form
                    // colour through the label.
                    Assert.Equal(FormColor.ToArgb(), shot.GetPixel(1, 1).ToArgb());
                    bool textDrawn = false;
                    // Any pixel that differs from the form colour counts as drawn text; both loops
                    // stop at the first one.
                    for (int x = 0; x < shot.Width && !textDrawn; x++)
                        for (int y = 0; y < shot.Height && !textDrawn; y++)
                            textDrawn = shot.GetPixel(x, y).ToArgb() != FormColor.ToArgb();
                    Assert.True(textDrawn);
                }

                // the image box shows its key's graphic at its natural size, the border panel stretched
                Image graphic = MediaSupport.Instance.GetBitmap("GuiControlsTests.Graphic");
                Image border = MediaSupport.Instance.GetBitmap("GuiControlsTests.Border");
                using (var shot = Snapshot(box))
                using (var expected = OverFormColor(graphic, box.Size, false))
                {
                    // The points run from the box's first pixel to its last, (79,79), so a graphic
                    // smaller than 80x80 must leave the form colour showing in the same places as
                    // the expected image.
                    foreach (var p in new[] { new Point(0, 0), new Point(20, 30), new Point(45, 10), new Point(79, 79) })
                        Assert.Equal(expected.GetPixel(p.X, p.Y).ToArgb(), shot.GetPixel(p.X, p.Y).ToArgb());
                }
                using (var shot = Snapshot(panel))
                using (var expected = OverFormColor(border, panel.Size, true))
                {
                    // (117,87) lies near the far corner of the 120x90 panel, where only a
                    // stretched border still matches.
                    foreach (var p in new[] { new Point(2, 2), new Point(60, 45), new Point(117, 87) })
                        Assert.Equal(expected.GetPixel(p.X, p.Y).ToArgb(), shot.GetPixel(p.X, p.Y).ToArgb());
                }
            }
        }

        [Fact]
        public void LabelShowsItsTextWhenTheTextIsSetAfterTheKey()
        {
            var label = new TransparentLabel { DatabaseKey = "GuiControlsTests.Label" };
            // Text set after the key is drawn as set, and a TextDatabaseKey set after that takes
            // over again.
            label.Text = "$3.99";
            Assert.Equal("$3.99", GuiUtils.GetDrawText(label, label));
            label.TextDatabaseKey = "GuiControlsTests.Other";
            Assert.Equal(MediaSupport.Instance.GetTextString("GuiControlsTests.Other"), GuiUtils.GetDrawText(label, label));
        }

        [Fact]
        public void MessageBoxXLReturnsThePressedButton()
        {
            using (var box = new KioskMessageBoxXL())
            {
                box.MessageDatabaseKey = "GuiControlsTests.Message";
                box.ButtonDatabaseKeys = "Common.Yes,Common.No";
                box.LabelDatabaseKeys = "Yes,No";
                box.AutoDismissSeconds = 10; // closes it (with -1) should the click not reach it
                string[] buttonKeys = null;
                // ShowDialog blocks, so the click is queued with BeginInvoke from Shown and runs
                // inside the dialog's own message loop.
                box.Shown += (s, e) => box.BeginInvoke(new MethodInvoker(() =>
                {
                    // Buttons are ordered by their int Tag; the keys are captured here so they can
                    // be asserted after the dialog closes.
                    var buttons = box.Controls.OfType<ImageButton>().OrderBy(b => (int)b.Tag).ToArray();
                    buttonKeys = buttons.Select(b => b.DatabaseKey).ToArray();
                    // Without exactly two buttons nothing is clicked, and the ten-second
                    // auto-dismiss closes the box with -1.
                    if (buttons.Length == 2) buttons[1].PerformClick();
                }));
                box.ShowDialog();
                Assert.Equal(new[] { "Common.Yes", "Common.No" }, buttonKeys);
                Assert.Equal(1, box.ButtonPressed);
                var message = box.Controls.OfType<TransparentLabel>().Single(l => l.Name == "messageLabel");
                Assert.Equal(MediaSupport.Instance.GetTextString("GuiControlsTests.Message"), GuiUtils.GetDrawText(message, message));
            }
        }

        [Fact]
        public void MessageBoxXLDismissesItselfWithTheAutoDismissButton()
        {
            using (var box = new KioskMessageBoxXL())
            {
                box.MessageDatabaseKey = "GuiControlsTests.Message";
                box.ButtonDatabaseKeys = "Common.Yes,Common.No";
                box.LabelDatabaseKeys = "Yes,No";
                box.AutoDismissSeconds = 1;
                box.AutoDismissButtonIndex = 0;
                // Starting at -1 means a result of 0 can only come from the auto-dismiss pressing
                // button 0 after one second.
                box.ButtonPressed = -1;
                box.ShowDialog();
                Assert.Equal(0, box.ButtonPressed);
            }
        }

        // A message box whose view settings lack the key and colour attributes takes the defaults, the "error" message
        // in white (the settings give "" for a missing attribute).
        [Fact]
        public void MessageBoxWithoutKeyAttributesTakesTheDefaults()
        {
            var doc = new System.Xml.XmlDocument();
            // The view element has only a name and a type, so every key and colour attribute is
            // absent.
            doc.LoadXml("<view name=\"messageBox\" type=\"Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox\" />");
            using (var box = new KioskMessageBox())
            {
                box.Initialize(null, new ViewSettings(doc.DocumentElement));
                Assert.Equal("error", box.MessageDatabaseKey);
                Assert.Equal("small yellow", box.ButtonDatabaseKeys);
                Assert.Equal(Color.White, box.TextColor);
            }
        }

        [Fact]
        public void NumericKeyboardTakesTheTappedDigitsAndOkClosesWithTheValidatedText()
        {
            using (var keyboard = new DialogSetupMediaCatEnterNumber())
            {
                // A WinForms timer ticks on the UI thread, so it can close the keyboard from
                // inside ShowDialog.
                var guard = new Timer { Interval = 10000 }; // closes it should the taps not reach it
                guard.Tick += (s, e) => { guard.Stop(); keyboard.Close(); };
                keyboard.Shown += (s, e) =>
                {
                    guard.Start();
                    keyboard.BeginInvoke(new MethodInvoker(() =>
                    {
                        var buttons = keyboard.Controls.OfType<ImageButton>().ToArray();
                        // Buttons whose Tag is not a KEY_ID are skipped by the is check before the
                        // cast.
                        Func<NumericKeyboard.KEY_ID, ImageButton> key = id => buttons.First(b => b.Tag is NumericKeyboard.KEY_ID && (NumericKeyboard.KEY_ID)b.Tag == id);
                        // Taps 4, 2, back and 7: back removes the 2, which leaves 47.
                        key(NumericKeyboard.KEY_ID.KEY_4).PerformClick();
                        key(NumericKeyboard.KEY_ID.KEY_2).PerformClick();
                        key(NumericKeyboard.KEY_ID.KEY_BACK).PerformClick();
                        key(NumericKeyboard.KEY_ID.KEY_7).PerformClick();
                        buttons.First(b => b.Name == "okButton").PerformClick();
                    }));
                };
                // A close by the guard gives Cancel, so only the OK button can pass this.
                Assert.Equal(DialogResult.OK, keyboard.ShowDialog());
                // Disposed only after ShowDialog returns, as the guard may still be running if it
                // never fired.
                guard.Dispose();
                Assert.Equal("47", keyboard.GetPlainText());
                Assert.Equal("47", keyboard.val);
            }
        }
    }
}
