using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A picture of the customer's selection as the composition screens show it in their picture tray: its
    /// input source, and how often the product being composed uses it (the tray marks used pictures and,
    /// where a picture is used more than once, shows the count).
    /// </summary>
    public class SelectionImageViewModel : ImageDataViewModel
    {
        private int _useCount;
        private bool _showUseCount;
        private bool _isUsedInProduct;

        public SelectionImageViewModel(IInputSource inputSource, string sequenceID, params string[] renderingNames)
            : base(sequenceID, renderingNames)
        {
            InputSource = inputSource;
        }

        /// <summary>The picture's input source.</summary>
        public IInputSource InputSource { get; private set; }

        /// <summary>The picture is rendered from its input source's content.</summary>
        public override IRenderable Renderable
        {
            get { return InputSource != null ? InputSource.Source as IRenderable : null; }
        }

        /// <summary>How many times the product uses the picture.</summary>
        public int UseCount
        {
            get { return _useCount; }
            set
            {
                _useCount = value;
                RaisePropertyChanged("UseCount");
            }
        }

        /// <summary>Whether the tray shows the use count (a picture used more than once).</summary>
        public bool ShowUseCount
        {
            get { return _showUseCount; }
            set
            {
                _showUseCount = value;
                RaisePropertyChanged("ShowUseCount");
            }
        }

        /// <summary>Whether the product uses the picture.</summary>
        public bool IsUsedInProduct
        {
            get { return _isUsedInProduct; }
            set
            {
                _isUsedInProduct = value;
                RaisePropertyChanged("IsUsedInProduct");
            }
        }
    }
}
