using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velneto.PM.Views.Keyboards;
using Xunit;

namespace Velneto.Tests
{
    // The on-screen text entry dialogs as the screens use them: through IKeyboard, shown with doTheDialog.
    // Their modal dialogs run a message loop: alone, not beside the other WinForms tests (Mono's WinForms is one UI).
    [Collection("SystemBase")]
    public class KeyboardTests
    {
        private static void Tap(Control key)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(key, new object[] { EventArgs.Empty });
        }

        private static DialogResult ShowAndType(DialogTextEntryXL dialog, params string[] keyNames)
        {
            var guard = new Timer { Interval = 10000 }; // closes it should the taps not reach it
            guard.Tick += (s, e) => { guard.Stop(); dialog.Close(); };
            dialog.Shown += (s, e) =>
            {
                guard.Start();
                dialog.BeginInvoke(new MethodInvoker(() =>
                {
                    foreach (var name in keyNames)
                        Tap(dialog.Controls.Cast<Control>().Single(c => c.Name == name));
                }));
            };
            IKeyboard keyboard = dialog;
            var result = keyboard.doTheDialog(null);
            guard.Dispose();
            return result;
        }

        [Fact]
        public void TextEntryDialogAddsTheTappedCharactersToTheTextLineUpToItsLimitAndOkReturnsIt()
        {
            using (var dialog = new DialogTextEntryXL())
            {
                IKeyboard keyboard = dialog;
                keyboard.setNumberOfLines(1);
                keyboard.setMaxLineLength(3);
                keyboard.setLineText(2, "ab");

                // caps lock: C fills the line; caps lock off: x is refused (too long), back space, z
                var result = ShowAndType(dialog, "keyCapsLock", "keyButton43", "keyCapsLock", "keyButton42", "keyBackSpace", "keyButton41", "keyEnterButton");

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("abz", keyboard.getLineText(2));
            }
        }

        [Fact]
        public void KeyboardControlSendsTheTappedKeysToItsScreenShiftingOneKey()
        {
            using (var keyboard = new StandardKeyboardControlXL())
            {
                var typed = new List<string>();
                IKeyboardControl control = keyboard;
                control.Keystroke += (sender, type, data) => { if (type == KeyboardControlEventType.Key) typed.Add(data); };
                Func<string, Control> key = name => keyboard.Controls.Cast<Control>().Single(c => c.Name == name);

                Tap(key("keyButton15"));  // q
                Tap(key("keyLeftShift"));
                Tap(key("keyButton15"));  // Q, and the shift lets go
                Tap(key("keyButton16"));  // w

                Assert.Equal(new[] { "q", "Q", "w" }, typed);
            }
        }

        [Fact]
        public void CancelClosesTheTextEntryDialogWithCancel()
        {
            using (var dialog = new DialogTextEntryXL())
            {
                ((IKeyboard)dialog).setNumberOfLines(1);
                Assert.Equal(DialogResult.Cancel, ShowAndType(dialog, "keyButton28", "keyCancelButton"));
            }
        }
    }
}
