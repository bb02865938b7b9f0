using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// The on-screen keyboard dialog as the screens use it: they set up its lines and limits, show it
    /// with doTheDialog and read the lines the customer typed (OK) back with getLineText.
    /// </summary>
    public interface IKeyboard
    {
        void setTextRequired(bool required);
        void setNumberOfLines(int numLines);
        void setMaxLineLength(int max);
        void setLineText(int line, string text);
        string getLineText(int line);
        void setAudioTag(string audioTag);
        DialogResult doTheDialog(IWin32Window owner);
    }
}
