/*
 * Abstract kiosk form base for forms that host element-host controls. Its TypeDescriptionProvider
 * attribute swaps in KioskFormBaseXL when an instance of this abstract type is requested, so the
 * type can still be created. On disposal, each subclass's DisposeElementHostControls runs before
 * the base dispose. The form reports both PreviousVisible and VersionLabelVisible as false.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents {
   [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<WpfKioskFormBaseXL, KioskFormBaseXL>))]
   public abstract class WpfKioskFormBaseXL : KioskFormBaseXL, IKioskVersionLabelSettings
   {
      protected abstract void DisposeElementHostControls();

      #region ctor(s) 
      public WpfKioskFormBaseXL()
      {       
      }

      public WpfKioskFormBaseXL(ViewSettings viewSettings)
         : base(viewSettings)
      {      
      }

      #endregion

      #region Public Methods (overrides)

      protected override void Dispose(bool disposing)
      {
         // Hosted controls are released only on explicit disposal. When disposing is false, as on
         // the finalizer path, only the base dispose runs.
         if (disposing)
         {
            DisposeElementHostControls();
         }

         base.Dispose(disposing);
      }

      #endregion

      private void InitializeComponent() {
         //let this remain here.
      }

      #region Public Properties (overrides)
      public override bool PreviousVisible
      {
         get
         {
            return false;
         }
      }
      #endregion

      #region IKioskVersionLabelSettings Members

      public bool VersionLabelVisible
      {
         get { return false; }
      }

      #endregion
   }
}
