using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The placeholder picture of the content based products (the picture a two sided photo background's holes
    /// show until the customer chooses one): its file (ContentBasedComposition\PlaceholderImage, a path of the
    /// system base) as an image source, and as an input source of the task's MIKE.
    /// </summary>
    public class PlaceHolderImageHelper
    {
        private const string PLACEHOLDER_COLLECTION = "placeholder-source-collection";
        private static readonly PlaceHolderImageHelper _instance = new PlaceHolderImageHelper();

        public static PlaceHolderImageHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>The placeholder picture's file.</summary>
        public string FileName
        {
            get { return PathAccessor.Qualify(Cfg.GetString("ContentBasedComposition", "PlaceholderImage", "{graphics-root}\\Placeholder.jpg")); }
        }

        public FileImageSource CreateFileImageSource()
        {
            return new FileImageSource { OnRampEnhanceModeOverride = "None", OriginalFileName = FileName, MediaObj = new InputMedia() };
        }

        /// <summary>The placeholder as an input source of the MIKE (its own source collection, made once).</summary>
        public IInputSource GetInputSource(MIKE mike, string applicationName, string deviceIdentifier)
        {
            IInputSource[] sources = mike.GetInputSourceCollection(PLACEHOLDER_COLLECTION) != null ? mike.GetSources(PLACEHOLDER_COLLECTION) : null;
            if (sources != null && sources.Length > 0)
                return sources[0];
            ICaptureDevice device = (ICaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(deviceIdentifier);
            mike.CreateInputSourceCollection(PLACEHOLDER_COLLECTION, true, true, device);
            return mike.AddSource(CreateFileImageSource(), PLACEHOLDER_COLLECTION, applicationName);
        }
    }
}
