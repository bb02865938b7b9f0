/*
 * Setup form for the print-release Thank You options, built from the designer half's checkbox
 * rows. The constructor lays out the controls before creating the logger. When the kiosk activates
 * the view, it resolves a controller through MyController and tells it the form is being entered.
 * Fixed keys put a Done action and a Save label on the action bar.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Setup.MultiHeadSetup {
  public partial class FormPrintReleaseThankYouOptions : KioskFormBase, IKioskViewTransition, IKioskActionSettings {
    private LoggingHelper _logger;

    public FormPrintReleaseThankYouOptions(ViewSettings viewSettings)
      : base(viewSettings) {

      InitializeComponent();
      _logger = new LoggingHelper("FormPrintReleaseThankYouOptions");
    }

    // *************************** Stuff for VS and base form

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    // ******************* Controller stuff

    private IController MyController {
      get {
        // With no controller attached in debug mode, one DummyController is created lazily and
        // reused on later calls.
        if (Controller == null && DebugMode) {
          if (_dummy == null) { _dummy = new DummyController(null); }
          return _dummy;
        }
        // The as cast gives null when the controller does not implement IController.
        return Controller as IController;
      }
    }
    private DummyController _dummy;

    public class DummyController : KioskFormController, IController {
      public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
        : base(navigator) {
      }

      public void EnteringForm() { }

      /// <summary>
      /// The dummy always allows showing the form, and its EnteringForm does nothing.
      /// </summary>
      public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm() {
        return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Successful;
      }
    }
    // Interface exposed by form controller
    public interface IController {
      void EnteringForm();
    }


    // ****************** Handle view transition request on multithreaded view 

    public void KioskViewActivated() {
      // KioskViewActivated dereferences MyController directly, so a null controller throws here.
      MyController.EnteringForm();
    }

    // ******************** For Action bar

    public bool ActionVisible { get { return true; } }

    public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }

    public string ActionTextKey { get { return "Navigate.Save"; } }
  }
}
