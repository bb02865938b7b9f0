using System;
using System.Collections;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Device.IPR
{
   public interface IIPRCaptureDevice : IIPRDevice3
   {
        SearchCriteria.SearchFocusEnum SupportedSearchFocuses {get;}

       /// <summary>
       /// Property needs to be filled before calling search
       /// </summary>
        SearchCriteria TheSearchCriteria { get; set; }

        /// <summary>
        /// Search method performs the search based on the search criteria
        /// </summary>
        void Search();

        /// <summary>
        /// NumAlbums Property
        /// After a successfull search call NumAlbums property returns the number of albums
        /// found in the search
        /// </summary>
        int NumAlbums { get;}

        /// <summary>
        /// GetAlbumInfo(int albumIndex)
        /// returns IIPRAlbumInfo object
        /// </summary>
        IIPRAlbumInfo GetAlbumInfo(int albumIndex);

        /// <summary>
        /// GetSourcesInAlbum(int albumIndex)
        /// returns ArrayList of IIPRSourceInfo objects
        /// </summary>
        ArrayList GetSourcesInAlbum(int albumIndex);

        // Lets client apps know how many images can be selected at a time from this device
        int ImageTransferLimit { get; }

        /// <summary>
        /// GetSources(IPRItemType itemType)
        /// returns ArrayList
        /// initteria criteria is located in the private member of interface implementation
        /// </summary>
        ArrayList GetSources(IPRItemType itemType);

        /// <summary>
        /// E1086/X3: Get the ItemTime from IPR
        /// </summary>
        /// <param name="sourceInfo"></param>
        /// <returns>that IPR item datetime</returns>
        DateTime GetItemDateTime(IIPRSourceInfo sourceInfo);
        
        // Overload for Lynks 1 only
        void GetImage(ImageSize resSize, IIPRImageInfo imageInfo, String suggestedHighResFolder, out string fileName);

        /// <summary>
        /// The core GetSize method is kept backwards compatible for the Lynks 1 and EZ P4000 apps 
        /// and since the resIndexToGet value has no easterEgg abilities, the direct imageInfo.ArrRes[] 
        /// array index can be used as the GetSize core method's resIndexToGet value.
        /// </summary>
        /// <param name="imageInfo"></param>
        void GetSize(IIPRImageInfo imageInfo, Int32 resIndexToGet);

        /// <summary>
        /// Is certain device capable of returning Hi Resopution image with exact dimentions
        /// or byte count before transfering the image
        /// </summary>
        bool HasAccurateHiResDimensions { get; }

        string GetImageMetaData(IIPRImageInfo imageInfo, string keyName);

        string GetDownloadFileName(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder);
        void DownloadImage(ImageSize resSize, IIPRImageInfo imageInfo, string fileName);
   }
}
