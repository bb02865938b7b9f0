using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.GUIComponents
{
   /// <summary>
   /// The 4:3 WPF form base of the kiosk's paid screens (a KpkFormBase hosting a WPF page): it disposes its page's
   /// host with the form; its controllers ask it for a message box or a help window through these handlers.
   /// </summary>
   public abstract class WpfKpkFormBase : KpkFormBase
   {
      public delegate void ShowMessageBoxHandler(MessageBoxModel model);

      public delegate void ShowHelpWindowHandler(HelpWindowType type);

      protected abstract void DisposeElementHostControls();

      public WpfKpkFormBase()
      {
      }

      public WpfKpkFormBase(ViewSettings viewSettings)
         : base(viewSettings)
      {
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            DisposeElementHostControls();
         }

         base.Dispose(disposing);
      }
   }
}
