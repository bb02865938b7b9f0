using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;
using CS = Velneto.RetailPlatform.ContentService;

namespace Velneto.RetailPlatform.WritableDesignsService
{
    /// <summary>
    /// The writable designs service, hosted beside the content service (ContentServiceHost): renders a writable design
    /// (the DTM asset of a greeting card's content) with the captions the customer wrote, at the resolution asked for,
    /// into an image file, and hands back its file:// URL (GreetingCardFace copies it beside the card's CTS file).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class WritableDesignsService : IWritableDesignsService
    {
        /// <summary>The highest resolution (dpi) the service renders at.</summary>
        public const float MaxResolution = 600.0f;

        /// <summary>
        /// Renders the DTM asset of the content's asset group (the content service's assets of the content, at print
        /// resolution, in the language).
        /// </summary>
        public RenderWritableDesignResponse RenderWritableDesign(string submitterId, string contentID, int AssetGroup, Language language, string[] captions, float dpi)
        {
            if (submitterId == null)
                throw Fault(WritableDesignsServiceError.NULL_SUBMITTERID, "No submitter id");
            if (contentID == null)
                throw Fault(WritableDesignsServiceError.NULL_CONTENTID, "No content id");
            if (language == Language.unknown || !Enum.IsDefined(typeof(Language), language))
                throw Fault(WritableDesignsServiceError.INVALID_LANGUAGE, "Invalid language " + language);
            CheckCaptionsAndResolution(captions, dpi);

            CS.GetAssetsResponse assets;
            try
            {
                assets = new CS.ContentService().GetAssets(submitterId, (CS.Language)(int)language, contentID, CS.Resolution.PRINT);
            }
            catch (FaultException<CS.ContentServiceFault> e)
            {
                throw Fault(e.Detail.ErrCode == CS.ContentServiceError.INVALID_SUBMITTERID ? WritableDesignsServiceError.INVALID_SUBMITTERID : WritableDesignsServiceError.INVALID_CONTENTID, e.Detail.Message);
            }
            if (assets == null || assets.Assets == null || AssetGroup < 0 || AssetGroup >= assets.Assets.Length)
                throw Fault(WritableDesignsServiceError.ASSET_NOT_FOUND, string.Format("Content \"{0}\" has no asset group {1}", contentID, AssetGroup));
            CS.AssetInfo dtm = (assets.Assets[AssetGroup].AssetInfos ?? new CS.AssetInfo[0]).FirstOrDefault(a => a.Type == CS.AssetType.DTM);
            if (dtm == null || string.IsNullOrEmpty(dtm.URL))
                throw Fault(WritableDesignsServiceError.ASSET_NOT_FOUND, string.Format("Asset group {1} of content \"{0}\" has no writable design", contentID, AssetGroup));
            string path = dtm.URL;
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && uri.IsFile)
                path = uri.LocalPath;
            return RenderWritableDesign2(path, captions, dpi);
        }

        /// <summary>
        /// Renders the DTM file with the captions at the resolution into an image file of the service's output folder.
        /// </summary>
        public RenderWritableDesignResponse RenderWritableDesign2(string dtmFilePath, string[] captions, float dpi)
        {
            CheckCaptionsAndResolution(captions, dpi);
            if (string.IsNullOrEmpty(dtmFilePath) || !File.Exists(dtmFilePath))
                throw Fault(WritableDesignsServiceError.ASSET_NOT_FOUND, string.Format("No writable design \"{0}\"", dtmFilePath));

            string folder = Path.Combine(Path.GetTempPath(), "WritableDesigns");
            Directory.CreateDirectory(folder);
            string image = Path.Combine(folder, Path.GetFileNameWithoutExtension(dtmFilePath) + "_" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                WritableDesignRenderer.Render(dtmFilePath, captions, dpi, image);
            }
            catch (Exception e)
            {
                throw Fault(WritableDesignsServiceError.INTERNAL_ERROR, string.Format("Rendering \"{0}\" failed: {1}", dtmFilePath, e.Message));
            }
            return new RenderWritableDesignResponse { URL = new Uri(image).AbsoluteUri };
        }

        private static void CheckCaptionsAndResolution(string[] captions, float dpi)
        {
            if (captions == null)
                throw Fault(WritableDesignsServiceError.NULL_CAPTIONS, "No captions");
            if (captions.Length == 0)
                throw Fault(WritableDesignsServiceError.EMPTY_CAPTIONS_ARRAY, "The captions array is empty");
            if (dpi <= 0 || dpi > MaxResolution)
                throw Fault(WritableDesignsServiceError.UNSUPPORTED_RESOLUTION, string.Format("Unsupported resolution {0} dpi", dpi));
        }

        private static FaultException<WritableDesignsServiceFault> Fault(WritableDesignsServiceError error, string message)
        {
            return new FaultException<WritableDesignsServiceFault>(new WritableDesignsServiceFault { ErrCode = error, Message = message }, message);
        }
    }
}
