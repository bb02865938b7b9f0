/*
 * Handler signature that receives a message image box model and returns nothing.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate void ShowMessageImageBoxHandler(KioskMessageImageBoxModel model);
}
