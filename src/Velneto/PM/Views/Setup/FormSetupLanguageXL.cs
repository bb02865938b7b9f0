/*
 * Lets the user choose metric or English units and a primary and secondary language, then saves
 * them through the controller. KioskViewActivated loads the unit flag, both language lists and the
 * current languages from the controller, and selects each language's position in its list. The up
 * and down buttons step that position, and each change sets formUpdated so PromptForVerify asks
 * for confirmation. HandleAction sends the metric flag and both selected language IDs to the
 * controller's Save before running the base action.
 */
using System;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using static Velneto.RetailPlatform.Media.Languages;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.Setup
{
  /// <summary>
  /// Form for choosing the primary and secondary languages.
  /// </summary>
  public partial class FormSetupLanguageXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
  {

    //========================================================================================
    /// <summary>
    /// Constructor taking the view settings
    /// </summary>
    public FormSetupLanguageXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
      : base(viewSettings)
    {
      InitializeComponent();
    }

    /// <summary>
    /// Position of the shown primary language in _primaryLangList; the lists must be loaded before
    /// any index is set, because every setter reads the list at this position.
    /// </summary>
    private int _primaryIndex;
    private int _secondaryIndex;
    private LanguageDefinition[] _primaryLangList;
    private LanguageDefinition[] _secondaryLangList;
    /// <summary>
    /// Source of the localized display text for each language entry.
    /// </summary>
    private IMediaSupport _mm = MediaSupport.Instance;

    //========================================================================================
    private FormSetupLanguage.IController MyController
    {
      // The as cast yields null when the base Controller is some other type.
      get { return Controller as FormSetupLanguage.IController; }
    }

    //----------------------------------------------------------------------------------------
    #region IKioskActionSettings Members

    // Prompt the user to confirm.
    private bool formUpdated;

    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Relates to View's overall actionbar
    /// </summary>
    public bool ActionVisible
    {
      get { return true; }
    }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Relates to View's overall actionbar
    /// </summary>
    public string ActionGraphicKey
    {
      get { return "Navigate.Action.Done"; }
    }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Relates to View's overall actionbar
    /// </summary>
    public string ActionTextKey
    {
      get { return "Navigate.Save"; }
    }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Controller's place to read/change GUI. Actionbar button is now pressed
    /// </summary>
    public override void HandleAction()
    {
      // Only the metric button's state is saved; the English button is always kept its opposite,
      // so it carries no extra information.
      MyController.Save(metricUnitTogBtn.Hilighted, _primaryLangList[_primaryIndex].LanguageID,
                        _secondaryLangList[_secondaryIndex].LanguageID);
      base.HandleAction();
    }
    //----------------------------------------------------------------------------------------

    #endregion

    //==================================================================================
    protected override bool PromptForVerify()
    {
      if (formUpdated)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    #region IKioskViewTransition Members
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Load the current settings from the controller
    /// </summary>
    public void KioskViewActivated()
    {
      // Cleared first so that the programmatic setup below does not count as an edit.
      formUpdated = false;

      SetMetricUnits(MyController.GetMetricsDisplay());
      _primaryLangList = MyController.GetPrimaryLanguageList();
      _secondaryLangList = MyController.GetSecondaryLanguageList();

      // When the controller's language is not in the list, FindLanguage returns 0 and the first
      // entry is shown instead.
      SetPrimaryIndex(FindLanguage(MyController.GetPrimaryLanguage(), _primaryLangList));
      primaryLang.DatabaseKey = _primaryLangList[_primaryIndex].LanguageID;

      SetSecondaryIndex(FindLanguage(MyController.GetSecondaryLanguage(), _secondaryLangList));
      secondaryLang.DatabaseKey = _secondaryLangList[_secondaryIndex].LanguageID;
    }
    //----------------------------------------------------------------------------------------
    #endregion

    private void SetMetricUnits(bool metricDisplay)
    {
      metricUnitTogBtn.Hilighted = metricDisplay;
      englishUnitTogBtn.Hilighted = !metricDisplay;
    }

    private void metricUnitTogBtn_Click(object sender, EventArgs e)
    {
      // Sets the English button to the opposite of the metric button's state as read here, keeping
      // exactly one of the pair highlighted.
      bool temp = metricUnitTogBtn.Hilighted;
      englishUnitTogBtn.Hilighted = !temp;
      formUpdated = true;
    }

    private void englishUnitTogBtn_Click(object sender, EventArgs e)
    {
      bool temp = !englishUnitTogBtn.Hilighted;
      metricUnitTogBtn.Hilighted = temp;
      formUpdated = true;
    }

    private void primaryUp_Click(object sender, EventArgs e)
    {
      // No bounds check is made here; the up button is disabled at index 0, which keeps the step
      // inside the list.
      SetPrimaryIndex(_primaryIndex - 1);
      primaryLang.DatabaseKey = _primaryLangList[_primaryIndex].LanguageID;
      formUpdated = true;
    }

    private void primaryDown_Click(object sender, EventArgs e)
    {
      SetPrimaryIndex(_primaryIndex + 1);
      primaryLang.DatabaseKey = _primaryLangList[_primaryIndex].LanguageID;
      formUpdated = true;
    }

    private void secondaryUp_Click(object sender, EventArgs e)
    {
      SetSecondaryIndex(_secondaryIndex - 1);
      secondaryLang.DatabaseKey = _secondaryLangList[_secondaryIndex].LanguageID;
      formUpdated = true;
    }

    private void secondaryDown_Click(object sender, EventArgs e)
    {
      SetSecondaryIndex(_secondaryIndex + 1);
      secondaryLang.DatabaseKey = _secondaryLangList[_secondaryIndex].LanguageID;
      formUpdated = true;
    }

    /// <summary>
    /// Despite their names, disableUp and disableDown hold the Enabled values. With three entries,
    /// index 0 disables up and enables down, index 2 does the reverse, and a one-entry list
    /// disables both.
    /// </summary>
    private void SetUpDownButtons(LanguageDefinition[] list, int index, Control up, Control down)
    {
      bool disableUp = true;
      bool disableDown = true;

      if (list == null || list.Length == 0 || index <= 0)
      {
        disableUp = false;
      }

      if (list == null || list.Length == 0 || index == (list.Length - 1))
      {
        disableDown = false;
      }

      up.Enabled = disableUp;
      down.Enabled = disableDown;
    }

    /// <summary>
    /// Returns the position of the entry whose LanguageID equals lang. For example, with IDs en, fr
    /// and de, "de" gives 2, and "es" falls back to 0.
    /// </summary>
    private int FindLanguage(string lang, LanguageDefinition[] langlist)
    {
      for (int i = 0; i < langlist.Length; i++)
      {
        if (langlist[i].LanguageID.Equals(lang))
        {
          return i;
        }
      }
      return 0;
    }

    private void SetSecondaryIndex(int index)
    {
      _secondaryIndex = SetLangIndex(_secondaryLangList, index, secondaryLang);
      SetUpDownButtons(_secondaryLangList, _secondaryIndex, secondaryUp, secondaryDown);
    }

    private void SetPrimaryIndex(int index)
    {
      _primaryIndex = SetLangIndex(_primaryLangList, index, primaryLang);
      SetUpDownButtons(_primaryLangList, _primaryIndex, primaryUp, primaryDown);
    }

    /// <summary>
    /// Shows the entry's localized name by looking up its DatabaseKey in the media text, then
    /// returns the index unchanged; the index must already be within the list.
    /// </summary>
    private int SetLangIndex(LanguageDefinition[] langList, int index, Control lang)
    {
      lang.Text = _mm.GetTextString(langList[index].DatabaseKey);

      return index;
    }

  }
}
