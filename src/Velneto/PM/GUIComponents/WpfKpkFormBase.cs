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

      /// <summary>
      /// Shows the please-wait dialog over the form (not modal: the form goes on with its work, then closes it).
      /// </summary>
      protected void ShowPleaseWaitDialog()
      {
         ClosePleaseWaitDialog();
         _pleaseWaitDialog = new Velneto.PM.CommonForms.PleaseWaitDialogXL();
         _pleaseWaitDialog.Show(this);
         _pleaseWaitDialog.Update();
      }

      protected void ClosePleaseWaitDialog()
      {
         if (_pleaseWaitDialog != null)
         {
            _pleaseWaitDialog.Close();
            _pleaseWaitDialog.Dispose();
            _pleaseWaitDialog = null;
         }
      }

      #endregion

      private Velneto.PM.CommonForms.PleaseWaitDialogXL _pleaseWaitDialog;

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
