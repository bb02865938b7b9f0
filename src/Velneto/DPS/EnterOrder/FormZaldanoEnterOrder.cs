namespace Velneto.DPS.EnterOrder
{
    /// <summary>
    /// The enter-order screen of the project files (each file with its product, selected or not; the screen is not
    /// in the first commit): its contract with the controller (FormZaldanoEnterOrderController).
    /// </summary>
    public static class FormZaldanoEnterOrder
    {
        public interface IController
        {
            void EnteringForm();
            void DoneButtonClicked();
            void CancelButtonClicked();
            bool GetFileSelected(int nIndex);
            void SetFileSelected(int nIndex, bool bSelected);
            ProjectFile GetProjectFile(int nIndex);
            int TotalNumberOfFiles { get; }
            int NumberOfSelectedFiles { get; }
            string OrderNumber { get; }
        }
    }
}
