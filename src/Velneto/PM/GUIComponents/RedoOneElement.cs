/*
 * Parameterless callback type returning a bool, with the same signature as UndoOneElement.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool RedoOneElement();
}
