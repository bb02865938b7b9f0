// Stand-in for the Adobe Acrobat PDF ActiveX control (AxAcroPDFLib): a blank WinForms control that keeps the file and view settings it is given and shows nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : Control, ISupportInitialize
    {
        public string src { get; set; }
        public AxHost.State OcxState { get; set; }
        public string LayoutMode { get; private set; }
        public string PageMode { get; private set; }
        public string View { get; private set; }
        public float Zoom { get; private set; }
        public bool ShowScrollbars { get; private set; }
        public bool ShowToolbar { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Only keeps the name and always answers true; Acrobat's control opens and shows the file
        /// and answers whether that worked.
        /// </summary>
        public bool LoadFile(string fileName)
        {
            src = fileName;
            return true;
        }

        public void gotoFirstPage() { }
        public void gotoNextPage() { }
        public void gotoPreviousPage() { }
        public void setLayoutMode(string layoutMode) { LayoutMode = layoutMode; }
        public void setPageMode(string pageMode) { PageMode = pageMode; }
        public void setView(string viewMode) { View = viewMode; }
        public void setZoom(float percent) { Zoom = percent; }
        public void setShowScrollbars(bool on) { ShowScrollbars = on; }
        public void setShowToolbar(bool on) { ShowToolbar = on; }
    }
}
