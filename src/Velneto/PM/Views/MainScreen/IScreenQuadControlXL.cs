namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interface for the XL screen quadrant controls (a quadrant and a double quadrant of the four-up menu).
    /// </summary>
    interface IScreenQuadControlXL
    {
        #region Methodes

        bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail);

        void HideQuadrant();

        #endregion // Methodes
    }
}
