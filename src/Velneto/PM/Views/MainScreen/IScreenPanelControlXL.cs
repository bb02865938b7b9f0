namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interface for the XL screen panel controls (a panel and a double panel of the three-up menu).
    /// </summary>
    interface IScreenPanelControlXL
    {
        #region Methodes

        bool ShowPanel(string text, string button, string mText, string mTextDetail);

        void HidePanel();

        #endregion // Methodes
    }
}
