using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents
{
   [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<WpfKpkFormBaseXL, KpkFormBaseXL>))]
   public abstract class WpfKpkFormBaseXL : KpkFormBaseXL, IKioskVersionLabelSettings
   {
      protected abstract void DisposeElementHostControls();

      #region ctor(s) 
      public WpfKpkFormBaseXL()
      {
      }

      public WpfKpkFormBaseXL(ViewSettings viewSettings)
         : base(viewSettings)
      {
      }

      #endregion

      #region Public Methods (overrides)

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            DisposeElementHostControls();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// The cart button of the form was pressed: the form's cart action (CartClickAction), if it has one.
      /// </summary>
      public virtual void CartButtonClicked()
      {
         if (CartClickAction != null)
         {
            CartClickAction();
         }
      }

      #endregion

      private void InitializeComponent()
      {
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
