using System;
using Velneto.RetailPlatform.IPRConnector;

namespace Velneto.RetailPlatform.Device.IPR
{
    public interface IIPRImageInfo : IIPRSourceInfo
    {
        string OriginalFormat {get;set;}
        
        /// <summary>
        /// An array of length 3 representing image resolutions below low res, low res, and high res.  
        /// </summary>
        ResolutionInfo[] ArrRes {get;set;}

        Int64 FileSizeBytes { get; set; }

        string FileExtension { get; }
    }

    public interface IIPRImageInfo2
    {
        IPhoto IPRPhoto { get; set; }
    }

    public interface IIPRImageInfo3 : IIPRImageInfo, IIPRSourceInfo, IIPRImageInfo2
    {
        String CachedDownloadFileNameID {get;set;}

        String CachedHiResDownloadFilename {get;set;}
    }
}
