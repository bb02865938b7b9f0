namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The answer of the password dialog that a protected PDF file asks for before it opens (PdfPasswordInputHandler)
    /// </summary>
    public class PdfPasswordDialogInfo
    {
        /// <summary>The password the customer entered; null when the dialog was cancelled</summary>
        public string Password { get; set; }
    }
}
