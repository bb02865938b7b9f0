using System.Windows.Forms;
using WindowsInput.Native;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>The keyboard form's key (a navigation or editing key) for the text being edited</summary>
    public delegate void ProcessKeyboardKeyHandler(VirtualKeyCode key);

    /// <summary>The keyboard form's typed text for the text being edited</summary>
    public delegate void ProcessKeyboardStringHandler(string text);

    /// <summary>The input method editor is to follow the control that has the keyboard's focus</summary>
    public delegate void UpdateIMEHandler(Control focusControl);

    /// <summary>The input method editor's suggested text is to be refreshed</summary>
    public delegate void UpdateIMESuggestedTextHandler();
}
