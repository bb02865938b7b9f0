using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// The view model of an image tile of the selection and composition screens (a picture, a folder, a video,
    /// a background texture): its place in the screen's sequence, the renderings (named image sets) it is shown
    /// in, and the content the thumbnail is rendered from. Subclasses supply the content and its facts.
    /// </summary>
    public class ImageDataViewModel : INotifyPropertyChanged
    {
        public ImageDataViewModel(string sequenceID, params string[] renderingNames)
        {
            SequenceID = sequenceID;
            Renderings = new Dictionary<string, ImageRendering>();
            foreach (string name in renderingNames ?? new string[0])
                Renderings[name] = new ImageRendering(name);
        }

        /// <summary>The tile's id in its sequence (the thumbnail caches key on it).</summary>
        public string SequenceID { get; private set; }

        /// <summary>The renderings (image sets) this tile is shown in, by name: each holds the image rendered for it.</summary>
        public Dictionary<string, ImageRendering> Renderings { get; private set; }

        /// <summary>The content the thumbnail is rendered from; none by default.</summary>
        public virtual IRenderable Renderable
        {
            get { return null; }
        }

        /// <summary>The size of the source image the thumbnail is rendered from.</summary>
        public virtual ImageSize ThumbnailInputResolution
        {
            get { return ImageSize.Thumbnail; }
        }

        /// <summary>The file name shown under the tile.</summary>
        public virtual string FileName
        {
            get { return null; }
        }

        /// <summary>The date of the content (the sort by date uses it).</summary>
        public virtual DateTime Date
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>The playing time of a video, as shown on its tile; none for a still picture.</summary>
        public virtual string Duration
        {
            get { return null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One rendering of an ImageDataViewModel: the image rendered for a named image set (the selected set,
    /// the folder content, the magnified view...), set when its rendering is done.
    /// </summary>
    public class ImageRendering : INotifyPropertyChanged
    {
        private System.Windows.Media.ImageSource _imageData;

        public ImageRendering(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public System.Windows.Media.ImageSource ImageData
        {
            get { return _imageData; }
            set
            {
                _imageData = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("ImageData"));
                Action renderCompleted = OnRenderCompleted;
                if (renderCompleted != null && value != null)
                    renderCompleted();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when the rendering is done (its image is set).</summary>
        public event Action OnRenderCompleted;
    }
}
