/*
 * Forwards document and page calls to the Quick PDF Library COM object by late binding. Each
 * method calls Type.InvokeMember on comType and comObject, which the PDFLibrary constructor sets
 * up, passing the method's own name and its arguments in parameter order. The library's result is
 * unboxed straight to int or double, so any other returned type raises InvalidCastException. None
 * of these methods checks LibraryLoaded, so callers check it before using them.
 */
using System;

namespace QuickPDFAX0816
{
    /// <summary>
    /// The document and page methods of the Quick PDF Library ActiveX that the document print helpers (173 PdfManager) call,
    /// late-bound like the wrapper's other parts (PDFLibraryLoader).
    /// </summary>
    public partial class PDFLibrary
    {
        public int NewDocument()
        {
            return (int)comType.InvokeMember("NewDocument", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        public int NewPage()
        {
            return (int)comType.InvokeMember("NewPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        /// <summary>
        /// The units code is passed through as given; no range is checked here.
        /// </summary>
        public int SetMeasurementUnits(int MeasurementUnits)
        {
            return (int)comType.InvokeMember("SetMeasurementUnits", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {MeasurementUnits});
        }
        public int SetOrigin(int Origin)
        {
            return (int)comType.InvokeMember("SetOrigin", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Origin});
        }
        public int SelectPage(int PageNumber)
        {
            return (int)comType.InvokeMember("SelectPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {PageNumber});
        }
        /// <summary>
        /// FileName and Options are sent in that order to match the COM method's parameters; a
        /// mismatch fails only at run time, not at compile time.
        /// </summary>
        public int AddImageFromFile(string FileName, int Options)
        {
            return (int)comType.InvokeMember("AddImageFromFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {FileName, Options});
        }
        public int SetPageSize(string PaperName)
        {
            return (int)comType.InvokeMember("SetPageSize", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {PaperName});
        }
        public int ImageWidth()
        {
            return (int)comType.InvokeMember("ImageWidth", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        public int ImageHeight()
        {
            return (int)comType.InvokeMember("ImageHeight", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        /// <summary>
        /// Unboxed as double, like PageHeight, unlike the int results of the other methods.
        /// </summary>
        public double PageWidth()
        {
            return (double)comType.InvokeMember("PageWidth", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        public double PageHeight()
        {
            return (double)comType.InvokeMember("PageHeight", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        public int PageCount()
        {
            return (int)comType.InvokeMember("PageCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        public int SaveToFile(string FileName)
        {
            return (int)comType.InvokeMember("SaveToFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {FileName});
        }
        public int RemoveDocument(int DocumentID)
        {
            return (int)comType.InvokeMember("RemoveDocument", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DocumentID});
        }
        /// <summary>
        /// Password is passed through exactly as given.
        /// </summary>
        public int LoadFromFile(string FileName, string Password)
        {
            return (int)comType.InvokeMember("LoadFromFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {FileName, Password});
        }
        public int SelectDocument(int DocumentID)
        {
            return (int)comType.InvokeMember("SelectDocument", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DocumentID});
        }
    }
}
