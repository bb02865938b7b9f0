using System;

namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// The progress dialog of a "select all" of many pictures: the counts of files and bytes selected so far, a
    /// progress bar, and a cancel button.
    /// </summary>
    public interface ISelectAllProgressDialog
    {
        event EventHandler SelectAllCancelPressed;
        void ResetDialog();
        void SetTitleText(string textID);
        void SetLabelText(string textID);
        void SetXofYFiles(string textID);
        void SetXofYFileSize(string textID);
        void SetProgressValue(int progress);
        bool IsAppleWifi { get; set; }
        void MyController_SelectAllProgress(int percentComplete, double allInputPictureSize, double totalSizeProgress, double totalCount);
    }
}
