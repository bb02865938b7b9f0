using System;
using System.Drawing;
using System.IO;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// A picture of a movie DVD's movie: its product item and the subsampled copy of the item's picture (its longer side
    /// LongDimensionInPixels) that the movie is made of. The copy is made as a product setup task (in the background
    /// through MIKE, or by the product instance itself) into the movie inputs' folder; a change of size or an edit of
    /// the item invalidates it.
    /// </summary>
    [Serializable]
    public class CustomMovieInput : IProductSetupTask, IDisposable
    {
        private readonly ProductItemIdentifier _productItemID;
        private int _longDimensionInPixels;
        private int _minLongDimensionInPixels;
        private readonly string _filenamePrefix;
        private readonly string _subfolder;
        [NonSerialized] private ISession _session;
        [NonSerialized] private IProductItem _item;
        private SubsampledImageStatus _state = SubsampledImageStatus.SubsampledImageNeeded;
        private string _subsampledFileName;
        private int _subsampledWidth;
        private int _subsampledHeight;

        [NonSerialized] private static LoggingHelper _log;

        public CustomMovieInput(ProductItemIdentifier productItemID, int longDimensionInPixels, int minLongDimensionInPixels,
            string filenamePrefix, string subfolder, ISession session)
        {
            _productItemID = productItemID;
            _longDimensionInPixels = longDimensionInPixels;
            _minLongDimensionInPixels = minLongDimensionInPixels;
            _filenamePrefix = filenamePrefix ?? "";
            _subfolder = subfolder;
            _session = session;
        }

        private static LoggingHelper Log
        {
            get { return _log ?? (_log = new LoggingHelper("CustomMovieInput")); }
        }

        public ProductItemIdentifier ProductItemID
        {
            get { return _productItemID; }
        }

        /// <summary>The longer side of the subsampled picture; a new size invalidates a copy made at the old one.</summary>
        public int LongDimensionInPixels
        {
            get { return _longDimensionInPixels; }
            set
            {
                if (value != _longDimensionInPixels)
                {
                    _longDimensionInPixels = value;
                    InvalidateSubsampledImageFile();
                }
            }
        }

        /// <summary>The smallest longer side a subsampled picture may have: a smaller picture fails.</summary>
        public int MinLongDimensionInPixels
        {
            get { return _minLongDimensionInPixels; }
            set
            {
                if (value != _minLongDimensionInPixels)
                {
                    _minLongDimensionInPixels = value;
                    InvalidateSubsampledImageFile();
                }
            }
        }

        public SubsampledImageStatus SubsampledImageState
        {
            get { return _state; }
        }

        public string SubsampledFileName
        {
            get { return _subsampledFileName; }
        }

        public int SubsampledFileImageWidth
        {
            get { return _subsampledWidth; }
        }

        public int SubsampledFileImageHeight
        {
            get { return _subsampledHeight; }
        }

        /// <summary>The copy no longer shows the item (it was edited, or the size changed): it is deleted and made again.</summary>
        public void InvalidateSubsampledImageFile()
        {
            if (_state == SubsampledImageStatus.SubsampledImageNeeded)
            {
                return;
            }
            DeleteSubsampledImageFile();
            _state = SubsampledImageStatus.SubsampledImageInvalidated;
        }

        public void DeleteSubsampledImageFile()
        {
            try
            {
                if (!string.IsNullOrEmpty(_subsampledFileName) && File.Exists(_subsampledFileName))
                {
                    File.Delete(_subsampledFileName);
                }
            }
            catch (Exception e)
            {
                Log.LogErr("DeleteSubsampledImageFile - cannot delete {0}: {1}", _subsampledFileName, e.Message);
            }
            _subsampledFileName = null;
            _subsampledWidth = 0;
            _subsampledHeight = 0;
        }

        /// <summary>
        /// After a restore from a checkpoint: the input works in the restored session; a copy whose file is gone, or one
        /// that was being made, is made again.
        /// </summary>
        public void CheckpointRestoreSanityCheck(ISession session)
        {
            _session = session;
            _item = null;
            if (_state == SubsampledImageStatus.SubsampledImageInProcess ||
                (_state == SubsampledImageStatus.SubsampledImageReady && !File.Exists(_subsampledFileName)))
            {
                _subsampledFileName = null;
                _state = SubsampledImageStatus.SubsampledImageInvalidated;
            }
        }

        #region IProductSetupTask

        public bool InitForProductSetupTask()
        {
            try
            {
                IConvertIDToObject converter = _session == null ? null : _session.GetBusinessObject("mike") as IConvertIDToObject;
                _item = converter == null ? null : converter.ConvertProductItemID(_productItemID);
            }
            catch (Exception e)
            {
                Log.LogErr("InitForProductSetupTask - cannot find product item {0}: {1}", _productItemID, e.Message);
                _item = null;
            }
            if (_item == null)
            {
                _state = SubsampledImageStatus.SubsampledImageFailed;
                return false;
            }
            _state = SubsampledImageStatus.SubsampledImageInProcess;
            return true;
        }

        public void DoProductSetupTask()
        {
            try
            {
                string folder = string.IsNullOrEmpty(_subfolder) ? Path.GetTempPath() : PathAccessor.Qualify(_subfolder);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string fileName = Path.Combine(folder, _filenamePrefix + Guid.NewGuid().ToString("N") + ".jpg");
                if (!SubsampledImage.Render(_item.RenderProductImage(), _longDimensionInPixels, fileName, null))
                {
                    _state = SubsampledImageStatus.SubsampledImageFailed;
                    return;
                }
                using (Image image = Image.FromFile(fileName))
                {
                    _subsampledWidth = image.Width;
                    _subsampledHeight = image.Height;
                }
                _subsampledFileName = fileName;
                if (Math.Max(_subsampledWidth, _subsampledHeight) < _minLongDimensionInPixels)
                {
                    Log.LogErr("DoProductSetupTask - the picture of product item {0} is {1}x{2}, smaller than {3} pixels", _productItemID, _subsampledWidth, _subsampledHeight, _minLongDimensionInPixels);
                    DeleteSubsampledImageFile();
                    _state = SubsampledImageStatus.SubsampledImageFailed;
                    return;
                }
                _state = SubsampledImageStatus.SubsampledImageReady;
            }
            catch (Exception e)
            {
                Log.LogErr("DoProductSetupTask - subsampling product item {0} failed: {1}", _productItemID, e.ToString());
                _state = SubsampledImageStatus.SubsampledImageFailed;
            }
        }

        public void ProductSetupTaskComplete()
        {
            _item = null;
        }

        #endregion

        public void Dispose()
        {
            DeleteSubsampledImageFile();
            _session = null;
            _item = null;
        }
    }
}
