namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// A dialog of the page (a JavaScript alert or confirm) as the web browser form shows it in a kiosk message box:
    /// its id, message and buttons.
    /// </summary>
    public class DialogProperties
    {
        public int DialogID { get; set; }
        public string CsvButtonGraphicKeys { get; set; }
        public string CsvButtonTextKeys { get; set; }
        public string MessageText { get; set; }
        public string MessageTextKey { get; set; }
    }
}
