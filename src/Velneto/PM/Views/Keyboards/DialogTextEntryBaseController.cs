/*
 * Subclasses ControllerBase without adding any members of its own.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class DialogTextEntryBaseController : Microsoft.ApplicationBlocks.UIProcess.ControllerBase
    {
        /// <summary>
        /// Passes the navigator unchanged to the base constructor and does nothing else.
        /// </summary>
        public DialogTextEntryBaseController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base (navigator)
        {
        }
    }
}
