namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interface for the screen quadrant controls.
    /// </summary>
    interface IScreenQuadControl
    {
        #region Methodes

        bool ShowQuadrant(string TextDatabaseKey, string button, string animation, string mText, string mTextDetail);
        
        void HideQuadrant();

        #endregion // Methodes
    }
}
