using System;

namespace QuickPDFAX0816
{
    /// <summary>
    /// The late-bound wrapper of the Quick PDF Library ActiveX (ProgID QuickPDFAX0816.PDFLibrary): its other parts call
    /// each of the library's methods on the COM object made here. Where the library is not registered (as on this
    /// machine) no object is made and LibraryLoaded says so.
    /// </summary>
    public partial class PDFLibrary
    {
        private const string ProgID = "QuickPDFAX0816.PDFLibrary";

        private readonly Type comType;
        private readonly object comObject;

        public PDFLibrary()
        {
            try
            {
                comType = Type.GetTypeFromProgID(ProgID, false);
                comObject = comType == null ? null : Activator.CreateInstance(comType);
            }
            catch (Exception)
            {
                comObject = null;
            }
        }

        public bool LibraryLoaded()
        {
            return comObject != null;
        }
    }
}
