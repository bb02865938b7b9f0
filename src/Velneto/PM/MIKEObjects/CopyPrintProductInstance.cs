using System;
using System.Collections.Generic;
using System.IO;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.MIKEObjects
{
    [Serializable]
    public class CopyPrintProductInstance : ProductInstance, IWorkingFilesForInstance
    {
        public override IRenderable RenderProduct()
        {
            return this;
        }

        protected override LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("CopyPrintProductInstance");
                }
                return _eventLogger;
            }
        }

        public CopyPrintProductInstance(string ProductID, string ProductDestination, string ProductMediaType,
            string WorkflowName, ISession Session, ProductInstanceIdentifier ProductInstanceID,
            string productInstanceConfigDataPath)
            : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID,
            productInstanceConfigDataPath)
        {
            _workingFilesList = new List<string>();
        }

        #region IDisposable Members

        public override void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            foreach (string filepath in _workingFilesList)
            {
                try
                {
                    FileInfo fileUtil = new FileInfo(filepath);
                    fileUtil.Delete();
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("Dispose: exception during cleanup of working file with name {0}, exception = {1}", filepath, ex);
                }
            }

            base.Dispose();

            _disposed = true;

        }

        #endregion

        public override void AddProductItem(IProductItem item)
        {

            if (!(item.InputSource.Source is IDocumentSource))
            {
                throw new ArgumentException("CopyPrintProductInstance: AddProductItem called with an item " +
                    "that uses a source that is not of type IDocumentSource");
            }
            base.AddProductItem(item);
        }

        // This private, CopyPrint only, list of files is used to delete files that we know are no longer being used
        // by the CopyPrint product. This prevents unnecessary build up of unused intermediate and source files. These
        // files should only be created and used by CopyPrint products, for instance, the PSD to JPG conversion
        private List<string> _workingFilesList;

        /// <summary>
        /// This method adds files to the stored working file list for this instance which are currently used
        /// by the instance and are only valid as long as the product exists in the workflow. For instance, when
        /// the CopyPrint product converts a PSD file to a JPG intermediate prior to rendering and the instance is
        /// removed from the workflow, this JPG is no longer needed and should be removed. 
        /// </summary>
        /// <param name="filepaths"></param>
        public void AddWorkingFilesForInstance(List<string> filepaths)
        {
            try
            {
                foreach (string filepath in filepaths)
                {
                    // protect from dups, add if not already there
                    if (!_workingFilesList.Contains(filepath))
                    {
                        _workingFilesList.Add(filepath);
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("AddWorkingFilesForInstance: exception during processing, exception = {0}", ex);
            }
        }

    }

}
