using System;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary> Image selection group. </summary>
    public class SelectionFolderViewModel : ImageDataViewModel
    {
        /// <summary>the folder's input source group info</summary>
        private IInputSourceGroupInfo _groupInfo;

        /// <summary>the source group for this folder</summary>
        private IInputSourceGroup _group;
        private IInputSource[] _inputSourceArray;

        /// <summary>the count of how many input sources have been selected in this group</summary>
        private int _imagesSelectedCount;

        /// <summary>the input source sort type for this folder</summary>
        private ImageSortType _imageSortType;

        /// <summary>an input source for this folder that we can use to get a renderable object or the thumbnail size</summary>
        private IInputSource _renderableSource;

        /// <summary>
        /// if true, include videos in the folder count of contents that aren't corrupt 
        ///  (corrupt videos were previously removed from the group)
        /// </summary>
        private bool _canShowVideo = true;

        private bool _firstTimeEntry = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="groupInfo">The source group.</param>
        public SelectionFolderViewModel(IInputSourceGroupInfo groupInfo, IInputSourceGroup isGroup, string sequenceID)
            : base(sequenceID, "folder")
        {
            
            if (groupInfo == null)
            {
                throw new ArgumentNullException("groupInfo", "Invalid IGroupInfo object");
            }

            _groupInfo = groupInfo;

            if (groupInfo is AlbumGroup)
            {
               AlbumGroup albumGroup = groupInfo as AlbumGroup;
               if (albumGroup.TheIIPRAlbumInfo != null)
                   FolderName = PathNameHelper.StripLeadingFolders(albumGroup.TheIIPRAlbumInfo.IRPid);
               else
                   FolderName = PathNameHelper.StripLeadingFolders(groupInfo.Name);
            }
            else if(isGroup.GroupingTypeName.Contains("All"))
            {
                FolderName = MediaSupport.Instance.GetTextString("GroupNameXL6.GroupAll");
            }
            else
            {
                FolderName = PathNameHelper.StripLeadingFolders(groupInfo.Name);
            }

            CountContents();
        }

        public SelectionFolderViewModel(IInputSource[] inputSourceArray, IInputSourceGroup isGroup, string sequenceID)
            : base(sequenceID, "folder")
        {
            if (inputSourceArray == null)
            {
                throw new ArgumentNullException("groupInfo", "Invalid IGroupInfo object");
            }

            _inputSourceArray = inputSourceArray;

            if (isGroup != null && isGroup.GroupingTypeName.Contains("All"))
            {
                FolderName = MediaSupport.Instance.GetTextString("GroupNameXL6.GroupAll");
            }
            CountContents();
        }

        private void CountContents()
        {
            int imageCount = 0;
            int videoCount = 0;
            if (_groupInfo == null && _inputSourceArray != null)
            {
                foreach (IInputSource inputSource in _inputSourceArray)
                {
                    if (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource)
                    {
                        imageCount++;
                    }
                    else if (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource && _canShowVideo)
                    {
                        videoCount++;
                    }
                }
            }
            else
            {
                // iterate input sources to count images and videos (when we can handle videos)
                foreach (IInputSource inputSource in _groupInfo.InputSourceList)
                {
                    if (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource)
                    {
                        imageCount++;
                    }
                    else if (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource && _canShowVideo)
                    {
                        videoCount++;
                    }
                }
            }
            FolderImageCount = imageCount;
            FolderVideoCount = videoCount;
        }

        /// <summary>Gets the input source list for this group.</summary>
        public IInputSource[] InputSourceList
        {
            get 
            {
                if (_groupInfo == null && _inputSourceArray != null)
                {
                    return _inputSourceArray;
                }
                else
                {
                    return _groupInfo.InputSourceList.ToArray(); 
                }
            }
        }

        /// <summary> Gets the source group.</summary>
        public IInputSourceGroupInfo GroupInfo
        {
            get { return _groupInfo; }
        }

        /// <summary> Gets the source group.</summary>
        public IInputSourceGroup Group
        {
            get { return _group; }
        }

        /// <summary>Gets/sets the folder name.</summary>
        public string FolderName
        {
            get;
            set;
        }

        public string FolderContentsCountText
        {
            get
            {
                string text = null;

                if ((FolderImageCount > 0) && (FolderVideoCount == 0))
                {
                    if (FolderImageCount == 1)
                    {
                        text = MediaSupport.Instance.GetTextString("FileSelection.Folder1Image");
                    }
                    else
                    {
                        text = MediaSupport.Instance.GetTextStringSubst("FileSelection.FolderImages", FolderImageCount.ToString());
                    }
                }
                else if ((FolderImageCount == 0) && (FolderVideoCount > 0))
                {
                    if (FolderVideoCount == 1)
                    {
                        text = MediaSupport.Instance.GetTextString("FileSelection.Folder1Video");
                    }
                    else
                    {
                        text = MediaSupport.Instance.GetTextStringSubst("FileSelection.FolderVideos", FolderVideoCount.ToString());
                    }
                }
                else if ((FolderImageCount > 0) && (FolderVideoCount > 0))
                {
                    int totalItems = FolderImageCount + FolderVideoCount;

                    text = text = MediaSupport.Instance.GetTextStringSubst("FileSelection.FolderItems", totalItems.ToString());
                }

                return text;
            }
        }

        /// <summary>Gets/sets the folder contents count.</summary>
        public int FolderContentsCount
        {
            get;
            set;
        }

        /// <summary>Gets/sets the image count within the folder.</summary>
        public int FolderImageCount
        {
            get;
            set;
        }

        /// <summary>Gets/sets the video count within the folder.</summary>
        public int FolderVideoCount
        {
            get;
            set;
        }

        /// <summary>Gets/sets the count of how many images have been selected in this group.</summary>
        public int ImagesSelectedCount
        {
            get
            {
                return _imagesSelectedCount;
            }
            set
            {
                _imagesSelectedCount = value;
                RaisePropertyChanged("ImagesSelectedCount");
            }
        }

        /// <summary>Can show videos.</summary>
        public bool CanShowVideo
        {
            get
            {
                return _canShowVideo;
            }
            set
            {
                _canShowVideo = value;
                CountContents();
            }
        }

        public ImageSortType ImageSortType
        {
            get
            {
                return _imageSortType;
            }
            set
            {
                _imageSortType = value;
            }
        }

        /// <summary>Gets/sets firstTimeEntry.</summary>
        public bool FirstTimeEntry
        {
            get
            {
                return _firstTimeEntry;
            }
            set
            {
                _firstTimeEntry = value;
            }
        }

        /// <summary>
        /// Gets the renderable object that can be used to render the thumbnail.
        /// </summary>
        public override Velneto.RetailPlatform.Input.IRenderable Renderable
        {
            get
            {
                if (_renderableSource == null)
                {
                    // iterate input sources to get the first image input source, or video input source when videos can be shown
                    if (_groupInfo == null && _inputSourceArray != null)
                    {
                        foreach (IInputSource inputSource in _inputSourceArray)
                        {
                            if (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource || (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource && _canShowVideo))
                            {
                                _renderableSource = inputSource;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // iterate input sources to get the first image input source, or video input source when videos can be shown
                        foreach (IInputSource inputSource in _groupInfo.InputSourceList)
                        {
                            if (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource || (inputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource && _canShowVideo))
                            {
                                _renderableSource = inputSource;
                                break;
                            }
                        }
                    }
                }
                // delegate the creation of the renderable to the input source
                return _renderableSource != null ? _renderableSource.Source as Velneto.RetailPlatform.Input.IRenderable : null;
            }
        }

        /// <summary>
        /// Gets the image size to use when getting an image from the source to render when getting the thumbnail.
        /// </summary>
        public override ImageSize ThumbnailInputResolution
        {
            get
            {
                ImageSize size = ImageSize.Half;

                if (_renderableSource != null && ProductItemEditHelper.InputSourceHasLocalHighResImagery(_renderableSource))
                {
                    size = ImageSize.Full;
                }

                return size;
            }
        }

        /// <summary>
        /// Gets the original file name.
        /// </summary>
        public override string FileName
        {
            get
            {
                return this.FolderName;
            }
        }

    }
}
