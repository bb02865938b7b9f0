using System.ComponentModel;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A rendering of a product item for an edit panel (the crop view of the prints and enlargements edit panel,
    /// IEditSubPanelMain.CropRendering): the image rendered, and whether the rendering is done and whether it failed.
    /// </summary>
    public class Rendering : INotifyPropertyChanged
    {
        private System.Windows.Media.ImageSource _imageData;
        private bool _renderCompleted;
        private bool _renderFailed;

        /// <summary>The image rendered; none while rendering or after a failure.</summary>
        public System.Windows.Media.ImageSource ImageData
        {
            get { return _imageData; }
            set { _imageData = value; RaisePropertyChanged("ImageData"); }
        }

        /// <summary>The rendering is done (whether or not it gave an image).</summary>
        public bool RenderCompleted
        {
            get { return _renderCompleted; }
            set { _renderCompleted = value; RaisePropertyChanged("RenderCompleted"); }
        }

        /// <summary>The rendering failed: the panel shows its failure instead of the image.</summary>
        public bool RenderFailed
        {
            get { return _renderFailed; }
            set { _renderFailed = value; RaisePropertyChanged("RenderFailed"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
