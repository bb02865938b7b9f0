/*
 * Drives a kiosk form where the user picks capture-device sources organised by a grouping
 * algorithm, then turns those picks, or every source, into a new input source collection on the
 * session's MIKE object. ShouldShowForm runs first: it decides whether to skip the form, reads
 * which file types count, and binds _device and _device2, which EnteringForm and the grouping
 * calls then rely on. The view starts a grouper through BeginGrouping, hears its progress through
 * GroupEvent, and pages thumbnails through a ThumbnailCache that calls back into Count and
 * GetRenderableImage for the slot layout. Caches live in a table kept in State, keyed by tab index
 * and grouper name, and are torn down on timeout, previous, start over or a skip. Selection is
 * held as a "selected" attribute on each source, collected in group order when the user continues.
 */
using System;
using System.Collections;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// Controller for selecting input images by groups.
    /// </summary>
    public class ControllerSelectInputsByGroupChoices2 : KioskFormController, FormSelectInputsByGroupChoices2.IController, FormSelectInputsByGroupChoices2.IController2, FormSelectInputsByGroupChoices2.IIPRController, ThumbnailCache.ISupplyRenderables
    {
        public ControllerSelectInputsByGroupChoices2(Navigator navigator) : base(navigator) 
        {
            _logger = new LoggingHelper("ControllerSelectInputsByGroupChoices2");
        }

        /// <summary>
        /// Stores the paging and thumbnail sizes used by the cache and the layout, then chooses the
        /// starting grouper tab. It reads _device2, which is assigned only in ShouldShowForm, so
        /// that method must have run first. _maxThumbsPerGroup is used as a divisor in Count,
        /// GetRenderableImage and OpenGroupClicked, so it must be positive.
        /// </summary>
        public virtual void EnteringForm(int maxThumbsPerPage, int maxThumbsPerGroup, int maxGroupsPerPage, int futurePageCacheCount, int pastPageCacheCount, int thumbnailSize)
        {
			_maxThumbsPerPage = maxThumbsPerPage;
			_maxThumbsPerGroup = maxThumbsPerGroup;
			_maxGroupsPerPage = maxGroupsPerPage;
			_futurePageCacheCount = futurePageCacheCount;
			_pastPageCacheCount = pastPageCacheCount;
			_thumbnailSize = thumbnailSize;

            bool timestampGroupingAlgorithmIsAvailable = false;

			// control which grouper is available to the user
            for (int algNumber = 0; algNumber < _device2.NumUsableGroupAlgs; ++algNumber)
            {
                // Every usable algorithm is visited; if one is named GroupByStoryShare, both
                // indices point at its position, and after the loop _grouper holds the last
                // algorithm visited.
                _grouper = _device2.GetUsableGroupAlg(algNumber);
                string groupername = ((IGroupSortAlg)_grouper).Name;
                if (groupername.CompareTo("GroupByStoryShare") == 0)
                {
                    timestampGroupingAlgorithmIsAvailable = true;
                    _activeTabIndex = algNumber;
                    _activeGroupIndex = algNumber;
                }
            }

            // When a story-share grouper exists, none of this runs and _showGroupChoiceDialog
            // keeps the value it already had, true on a new instance.
            if (!timestampGroupingAlgorithmIsAvailable)
            {
                // retrieve back the stored values as we come back from strip window or Group form
                // (not the fresh load)
                if (State.Contains("grouping-active-tab-index"))
                {
                    // Int32.Parse expects the decimal string written by HandleAction or
                    // GroupAllPressed; any other stored value throws.
                    _activeTabIndex = Int32.Parse(State["grouping-active-tab-index"].ToString());
                }
                else
                {
                    _activeTabIndex = 0;
                }

                if (State.Contains("grouping-active-group-index"))
                {
                    _activeGroupIndex = Int32.Parse(State["grouping-active-group-index"].ToString());
                }
                else
                {
                    _activeGroupIndex = 0;
                }

                // The FormSelectInputByGroupChoices2 key is set by HandleAction and removed by
                // HandlePrevious, so the dialog appears again only after backing out of the form
                // or on a first visit with more than one grouper.
                if (State.Contains("FormSelectInputByGroupChoices2") || State.Contains("BypassLISNDialog") || _device2.NumUsableGroupAlgs == 1)
                {
                    _showGroupChoiceDialog = false;
                }
                else
                {
                    _showGroupChoiceDialog = true;
                }
            }
        }

        /// <summary>
        /// Decides whether the view is shown or skipped.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            //show form if Large Image Set Navigation UserModeSetting is Enabled.
            UserModeSettings.UserModeSetting MaxNumOfPagesSetting = new UserModeSettings.UserModeSetting("UM_LARGE_IMAGE_SET_NAV_ENABLED");
            // Each skip path below flushes all thumbnail caches and redirects with
            // ActionNavigateValue before returning Skip, so no cache outlives a form the user
            // never saw. This first one skips when the large image set navigation setting is
            // hidden or disabled.
            if (
                MaxNumOfPagesSetting.Hidden ||
                (!MaxNumOfPagesSetting.IsEnabled("UM_LARGE_IMAGE_SET_NAV_ENABLED"))
                )
            {
                DeleteThumbnailCaches();
                //Go to next form using action or condition.
                Redirect(ActionNavigateValue);
                return ViewChange.Skip;

            }

            // Expects State to hold a string under default-product; the PictureDVDArchive product
            // never shows this form.
            if (((string)State["default-product"]).ToString() == "PictureDVDArchive")
            {
                DeleteThumbnailCaches();
                //Go to next form using action or condition.
                Redirect(ActionNavigateValue);
                return ViewChange.Skip;
            }

			// The list is split on commas only, so each entry must exactly match Image, Video,
			// Audio or All with no spaces; without this key the default list holding only Image
			// stays.
			if ( State.Contains("input-file-types") &&
				(State["input-file-types"] != null) )
			{
				string fileTypes = ((string)State["input-file-types"]).ToString();
				_sourceTypes = fileTypes.Split(',');
			}

			// Both flags are reset and rebuilt from the list, with All turning on both. They must
			// be set before NumberOfSourceFilesInGroup below, because IncludeSource consults them.
			_videoSourceSupported = false;
			_audioSourceSupported = false;
			for ( int typeCount = 0; typeCount < _sourceTypes.Length; typeCount++ )
			{
				if ( _sourceTypes[typeCount].Equals("Video") ||
				     _sourceTypes[typeCount].Equals("All")
				   )
				{
					_videoSourceSupported = true;
				}

				if ( _sourceTypes[typeCount].Equals("Audio") ||
				     _sourceTypes[typeCount].Equals("All")
				   )
				{
					_audioSourceSupported = true;
				}
			}

            UserModeSetting VideoSerupSetting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
            bool isHidden = VideoSerupSetting.Hidden;
            bool isEnable = VideoSerupSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED");
            // Video sources become allowed when the extraction setting is enabled and not hidden,
            // or otherwise when media-type is CD. _allowVideoSources is only ever raised to true
            // here, never cleared.
            if(isEnable == true && isHidden == false)
            {
                _allowVideoSources = true;
            }
            else
            {
                if (State.Contains("media-type") && (State["media-type"] != null))
                {
                    string mediaType = ((string)State["media-type"]).ToString();
                    if (mediaType.Equals("CD"))
                    {
                        _allowVideoSources = true;
                    }
                }
            }

			// _device is cast directly and throws if the device is not an ICaptureDevice, while
			// _device2 uses as and is null for devices without that interface; that null case is
			// the skip a few lines down.
			_device = (ICaptureDevice)DeviceManager.Instance.GetDevice(CurrentDeviceIdentifier);
            _device2 = _device as IFileCaptureDevice2;

            int count = _device.NumberOfSources;
            ArrayList list = new ArrayList();
            for (int i = 0; i < count; i++)
            {
                list.Add(_device.GetSource(i));
            }
            // Counts only sources IncludeSource accepts: 120 sources of which 100 are images and
            // 20 videos, with only Image requested, give 100. The result feeds TotalImageSources
            // and IsGroupByAllAllowed.
            _sourceCount = NumberOfSourceFilesInGroup(list);

            // Read from configuration, 100 when the entry is absent; exposed as ImageThreshold.
            _imageThreshold = Cfg.GetInt("AppObjectsSettings\\FormSelectInputsByGroup", "NumberOfImagesThreshold", 100);

            if (_device2 == null)
            {
                DeleteThumbnailCaches();
                //Go to next form using action or condition.
                Redirect(ActionNavigateValue);
                return ViewChange.Skip;
            }

            // With fewer than two groupers the form is skipped only when the first usable one is
            // GroupAll, leaving nothing to choose between.
            if ((_device2.NumPotentialGroupAlgs < 2) || (_device2.NumUsableGroupAlgs < 2))
            {
                _grouper = _device2.GetUsableGroupAlg(0);
                string groupername = ((IGroupSortAlg)_grouper).Name;
                if (groupername.CompareTo("GroupAll") == 0)
                {
                    DeleteThumbnailCaches();
                    //Go to next form using action or condition.
                    Redirect(ActionNavigateValue);
                    return ViewChange.Skip;
                }

            }
            return ViewChange.Normal;
        }

        /// <summary>
        /// Reads current-capture-device from the session-state table, falling back to
        /// last-selected-capture-device and writing that back so later reads find it directly. An
        /// exception is logged and the value read so far is returned, the empty string if the
        /// session lookup itself failed; the result can be null when neither key holds a value.
        /// </summary>
        public virtual string CurrentDeviceIdentifier
        {
            get
            {
                string currDevID = string.Empty;
                try
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable info = (Hashtable)session.GetBusinessObject("session-state");
                    currDevID = (string)info["current-capture-device"];
                    if (string.IsNullOrEmpty(currDevID) && info.ContainsKey("last-selected-capture-device"))
                    {
                        currDevID = (string)info["last-selected-capture-device"];
                        info["current-capture-device"] = currDevID;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("get_CurrentDeviceIdentifier - exception.{0}{1}", Environment.NewLine, ex);
                }

                return currDevID;
            }
        }
                
		/// <summary>
		/// This is used to decide if the Group Choice dialog will be shown.
		/// </summary>
		public bool ShowChoiceDialog
		{
			get 
			{
				return _showGroupChoiceDialog;
			}
		}

		/// <summary>
		/// BeginGrouping starts creating the groups and raises
		/// events as it starts, discovers new groups, and finished.
		/// </summary>
		public void BeginGrouping(int groupIndex)
		{
			// Subscribing before Group() lets the start and new-group events reach the view;
			// HandleGroupEvent detaches itself on FinishedGrouping. The index selects among usable
			// algorithms and also becomes the active group index saved on leaving.
			_activeGroupIndex = groupIndex;
			_grouper = _device2.GetUsableGroupAlg(groupIndex);
			_grouper.GroupEvent += new GroupEventHandler(HandleGroupEvent);

			_grouper.Group();
		}

		/// <summary>
		/// Whenever the page changes, raise an event to the view so
		/// the components can load the thumbnails
		/// </summary>
		public virtual void PageChanged(int newPageNumber)
		{
			// StartCaching either moves a running cache to this page or starts the current cache
			// positioned here.
			StartCaching(newPageNumber);
		}


		/// <summary>
		/// Mark all the sources selected.
		/// </summary>
		public virtual void SelectAllSources()
		{
			// Collects every source in the tree with no type filter and no duplicate removal, then
			// marks each selected; a source found in two groups is simply set twice.
			IGroupInfo rootGroup = _grouper.RootGroup;
			if (_allSourcesArray == null)
			{
				_allSourcesArray = new ArrayList();
			}
			else
			{
				_allSourcesArray.Clear();
			}

			AddAllSourcesFromGroupToArray(rootGroup);

			foreach (ISource2 src in _allSourcesArray)
			{
				src.SetTrampAttribute("selected", "true");
			}

		}

		/// <summary>
		/// Mark all the sources deselected.
		/// </summary>
		public virtual void DeselectAllSources()
		{
			// AddSourcesFromGroupToArray gathers only sources already marked selected, and audio
			// only when audio is supported, so only those are reset to false. _sourceArray is
			// shared with SetupGroupedInputCollection, which rebuilds it.
			IGroupInfo rootGroup = _grouper.RootGroup;
			if (_sourceArray == null)
			{
				_sourceArray = new ArrayList();
			}
			else
			{
				_sourceArray.Clear();
			}
			AddSourcesFromGroupToArray(rootGroup);

			foreach (ISource2 src in _sourceArray)
			{
				src.SetTrampAttribute("selected", "false");
			}
		}

		/// <summary>
		/// GroupAllPressed - user has clicked "Next" and wants to group all sources
		/// </summary>
        public void GroupAllPressed(bool redirect)
        {
            // Caching stops first so no thumbnail events arrive while sources are handed over.
            StopCaching();
            
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = session.GetBusinessObject("mike") as MIKE;
            Hashtable info = (Hashtable)session.GetBusinessObject("session-state");

            try
            {
                // Unlike SetupGroupedInputCollection, every device source is added in device order
                // regardless of selection or grouping; a failure anywhere in this block is only
                // logged, and the tab and group indices are still saved.
                string newinputsourcecollection = CreateNewInputSourceCollection(mike, info);
                int count = _device.NumberOfSources;
                ISource[] sources = new ISource[count];
                for (int n = 0; n < count; ++n)
                {
                    sources[n] = _device.GetSource(n);
                }

                mike.AddSources(sources, newinputsourcecollection, (string)State["application-name"]);

                PreSelectInputsIfNeeded(mike, newinputsourcecollection);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception creating new input source collection batchapp exception message = " + ex.Message);
            }

            State["grouping-active-tab-index"] = _activeTabIndex.ToString();
            State["grouping-active-group-index"] = _activeGroupIndex.ToString();

            // With redirect false, base.HandleAction is called rather than this class's override,
            // so the grouped collection is not built a second time and the
            // FormSelectInputByGroupChoices2 key is not set.
            if (redirect)
            {
                DeleteThumbnailCaches();
                //because of a bug in the device/source/sourcelist the wrong thumbnail
                //could appear the next time around.
                //Go to next form using action or condition.
                Redirect(ActionNavigateValue);
            }
            else
            {
                base.HandleAction();
            }
        }

        /// <summary>
        /// Adjusts the thumbnail cache when a group expands or collapses, using the current
        /// GroupOpened attribute: true inserts slots from insertAtIndex onward, false removes the
        /// same number at insertAtIndex, each removal shifting the rest down. A null attribute
        /// changes nothing.
        /// </summary>
        public void OpenGroupClicked(IGroupInfo2 groupInfo, int insertAtIndex)
		{
			// Must preserve result of previous page cache to add new sources to.
			object attr_isOpen = (object)groupInfo.GetTrampAttribute("GroupOpened");
			if (attr_isOpen != null)
			{
				// Need to display a number of blank images that is a multiple of thumbs/page.
				// So figure out how many sources need to be added to the cache
				// in order to meet that requirement.
				ArrayList images = this.ImagesInGroup(groupInfo.SourceList);
				// Pads the images to whole rows: with 4 thumbs per group and 6 images, 6 % 4 = 2
				// gives padCount 2 and 8 slots; with 8 images the result 4 is reset to 0, matching
				// the blanks GetRenderableImage lays out.
				int padCount = _maxThumbsPerGroup - ( images.Count % _maxThumbsPerGroup );
				if ( padCount == _maxThumbsPerGroup )
				{
					padCount = 0;
				}

                for (int i = 0; i < images.Count + padCount; ++i)
                {
                    // Each slot is tried on its own, so a failing insert or remove is logged and
                    // the loop moves to the next slot.
                    try
                    {
                        if ((bool)attr_isOpen)
                        {
                            ThumbnailCache.InsertImage(insertAtIndex + i);
                        }
                        else
                        {
                            ThumbnailCache.RemoveImage(insertAtIndex);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("OpenGroupClicked - exception caught." + Environment.NewLine
                            + "opened:" + (bool)attr_isOpen + Environment.NewLine
                            + "insertAtIndex:" + insertAtIndex + Environment.NewLine
                            + "i:" + i + Environment.NewLine
                            + "images.Count:" + images.Count + Environment.NewLine
                            + "remainder:" + padCount + Environment.NewLine
                            + "" + ex.ToString());
                    }
                }
			}

		}


		/// <summary>
		/// Add and remove use a compare-and-swap loop: the new delegate list is built from a
		/// snapshot and stored only if the field still holds that snapshot, otherwise the attempt
		/// repeats, so concurrent calls do not lose each other's handlers.
		/// </summary>
		public event FormSelectInputsByGroupChoices2.ThumbNailReadyHandler ThumbnailReady
		{
			add
			{
				FormSelectInputsByGroupChoices2.ThumbNailReadyHandler current = _ThumbnailReady;
				FormSelectInputsByGroupChoices2.ThumbNailReadyHandler temp;
				do
				{
					temp = current;
					FormSelectInputsByGroupChoices2.ThumbNailReadyHandler tempToo = (FormSelectInputsByGroupChoices2.ThumbNailReadyHandler)Delegate.Combine(temp, value);
					current = System.Threading.Interlocked.CompareExchange(ref _ThumbnailReady, tempToo, temp);
				} while (current != temp);
			}
			remove
			{
				FormSelectInputsByGroupChoices2.ThumbNailReadyHandler current = _ThumbnailReady;
				FormSelectInputsByGroupChoices2.ThumbNailReadyHandler temp;
				do
				{
					temp = current;
					FormSelectInputsByGroupChoices2.ThumbNailReadyHandler tempToo = (FormSelectInputsByGroupChoices2.ThumbNailReadyHandler)Delegate.Remove(temp, value);
					current = System.Threading.Interlocked.CompareExchange(ref _ThumbnailReady, tempToo, temp);
				} while (current != temp);
			}
		}

		/// <summary>
		/// A missing attribute counts as closed.
		/// </summary>
		public bool GetGroupOpened(IGroupInfo2 groupInfo)
		{
			object attr_isOpen = groupInfo.GetTrampAttribute("GroupOpened");

			return (attr_isOpen != null && (bool)attr_isOpen);
		}

		/// <summary>
		/// Stops at the first source IncludeSource accepts; an empty list gives false.
		/// </summary>
		public bool GroupContainsDesiredSources( ArrayList sources )
		{
			bool containsDesired = false;
			foreach ( ISource src in sources )
			{
				if ( IncludeSource( src ) )
				{
					containsDesired = true;
					break;
				}
			}

			return containsDesired;
		}

		private int NumberOfSourceFilesInGroup(ArrayList sources)
		{
			int fileCount = 0;
			foreach (ISource src in sources)
			{
				if ( IncludeSource( src ) )
				{
					fileCount++;
				}
			}

			return fileCount;
		}

		/// <summary>
		/// Counts by IsFileType, which tests the one type passed in rather than the configured
		/// list; All counts every source.
		/// </summary>
		public int NumberOfFileTypesInGroup( ArrayList sources, string fileType )
		{
			int fileCount = 0;
			foreach (ISource src in sources)
			{
				if ( IsFileType( src, fileType ) )
				{
					fileCount++;
				}
			}

			return fileCount;
		}

		/// <summary>
		/// Counts distinct sources whose selected attribute reads true and that match fileType; the
		/// list drops a source seen twice, and an exception while reading a source's attributes is
		/// swallowed so that source goes uncounted.
		/// </summary>
		public int NumberOfSelectedFileTypesInGroup( ArrayList sources, string fileType )
		{
			System.Collections.Generic.List<ISource2> list = new System.Collections.Generic.List<ISource2>();
			int fileCount = 0;
			foreach ( ISource2 src in sources )
			{
				try 
				{
					if ( src.GetTrampAttribute("selected") != null )
					{
						string selected = src.GetTrampAttribute("selected").ToString();
						if ( selected == "true" && IsFileType( src, fileType ) && !list.Contains(src) )
						{
							list.Add(src);
							fileCount++;
						}
					}
				}
				catch
				{
				}
			}

			return fileCount;
		}

		/// <summary>
		/// Video matches only while _allowVideoSources is set; unlike IncludeSource this ignores
		/// _videoSourceSupported and _audioSourceSupported.
		/// </summary>
		private bool IsFileType( ISource src, string fileType )
		{
			bool isInRequestedFileType = false;

			if ( fileType.Equals( "Image" ) && 
				 src is ImageSource )
			{
				isInRequestedFileType = true;
			}

			if ( fileType.Equals ( "Video" ) && 
				_allowVideoSources &&
				src is VideoSource )
			{
				isInRequestedFileType = true;
			}

			if ( fileType.Equals( "Audio" ) && 
				 src is AudioSource )
			{
				isInRequestedFileType = true;
			}

			if ( fileType.Equals( "All" ) )
			{
				isInRequestedFileType = true;
			}

			return isInRequestedFileType;
		}

		/// <summary>
		/// Returns every source IncludeSource accepts in list order, which may include video and
		/// audio as well as images.
		/// </summary>
		public ArrayList ImagesInGroup(ArrayList sources)
		{
			ArrayList images = new ArrayList();

			foreach (ISource src in sources)
			{
				if ( IncludeSource( src ) )
				{
					images.Add(src);
				}
			}

			return images;
		}

		/// <summary>
		/// A source is included when any configured type accepts it: Image needs an ImageSource,
		/// Video needs a VideoSource plus both video flags, Audio needs an AudioSource plus audio
		/// support, and All accepts anything. With types Image and Video but video extraction
		/// disabled and media not CD, a VideoSource is rejected.
		/// </summary>
		private bool IncludeSource(ISource src)
		{
			bool isRequestedFileType = false;

			foreach(string requestedSourceType in _sourceTypes)
			{
				if(requestedSourceType.Equals( "Image" ) &&
					 src is ImageSource )
				{
					isRequestedFileType = true;
					break;
				}

				if(requestedSourceType.Equals ( "Video" ) &&
					_allowVideoSources &&
					_videoSourceSupported &&
					src is VideoSource )
				{
					isRequestedFileType = true;
					break;
				}

				if(requestedSourceType.Equals( "Audio" ) &&
					_audioSourceSupported &&
					 src is AudioSource )
				{
					isRequestedFileType = true;
					break;
				}

				if( requestedSourceType.Equals( "All" ) )
				{
					isRequestedFileType = true;
					break;
				}
			}

			return isRequestedFileType;
		}

		/// <summary>
		/// Same lock-free add and remove pattern as ThumbnailReady, guarding _GroupEvent.
		/// </summary>
		public event FormSelectInputsByGroupChoices2.GroupingEventHandler GroupEvent
		{
			add
			{
				FormSelectInputsByGroupChoices2.GroupingEventHandler current = _GroupEvent;
				FormSelectInputsByGroupChoices2.GroupingEventHandler temp;
				do
				{
					temp = current;
					FormSelectInputsByGroupChoices2.GroupingEventHandler tempToo = (FormSelectInputsByGroupChoices2.GroupingEventHandler)Delegate.Combine(temp, value);
					current = System.Threading.Interlocked.CompareExchange(ref _GroupEvent, tempToo, temp);
				} while (current != temp);
			}
			remove
			{
				FormSelectInputsByGroupChoices2.GroupingEventHandler current = _GroupEvent;
				FormSelectInputsByGroupChoices2.GroupingEventHandler temp;
				do
				{
					temp = current;
					FormSelectInputsByGroupChoices2.GroupingEventHandler tempToo = (FormSelectInputsByGroupChoices2.GroupingEventHandler)Delegate.Remove(temp, value);
					current = System.Threading.Interlocked.CompareExchange(ref _GroupEvent, tempToo, temp);
				} while (current != temp);
			}
		}

        #region "IController properties"
        public IGroup[] AvailableGroupers
        {
            get
            {
                // Builds a fresh typed array from the device's usable algorithm list on each read.
                return (IGroup[])_device2.UsableGroupAlgs.ToArray(typeof(IGroup));
            }
        }

        /// <summary>
        /// Supplied by the view and walked by Count and GetRenderableImage; a null value makes
        /// Count report 0.
        /// </summary>
        public ArrayList ActiveGroupArray
        {
            get
            {
                return _activeGroupArray;
            }

            set
            {
                _activeGroupArray = value;
            }
        }

        /// <summary>
        /// The tab index is part of the thumbnail cache key, so a new value selects a different
        /// cache on the next ThumbnailCache access.
        /// </summary>
        public int ActiveTabIndex
        {
            get
            {
                return _activeTabIndex;
            }

            set
            {
                _activeTabIndex = value;
            }
        }

        public int ActiveGroupIndex
        {
            get
            {
                return _activeGroupIndex;
            }

            // Setting the index also switches _grouper, which changes the cache key and the root
            // group used for selection.
            set
            {
                _activeGroupIndex = value;
                _grouper = _device2.GetUsableGroupAlg(_activeGroupIndex);
            }
        }

        public int TotalImageSources
        {
            get
            {
                return _sourceCount;
            }
        }

        public int ImageThreshold
        {
            get
            {
                return _imageThreshold;
            }
        }
        #endregion

	    #region "IController2 properties"
	    public virtual bool IsVideoSource(ISource2 imageSource)
	    {
            bool videoSource = false;
            videoSource = imageSource is VideoSource;

            return videoSource;
        }

		/// <summary>
		/// True only for a VideoSource that also implements IVideoSource and reports frame
		/// extraction support.
		/// </summary>
		public virtual bool IsVideoFrameExtractionSupported(ISource2 imageSource)
		{
            bool supportVideoExtraction = false;
			if ( imageSource is VideoSource )
			{
				IVideoSource src = imageSource as IVideoSource;

				if ( (src != null) && src.FrameExtractionSupported )
				{
					supportVideoExtraction = true;
				}
			}

			return supportVideoExtraction;
		}

		/// <summary>
		/// Formats the duration as hours:minutes:seconds, so 1 h 5 min 3 s gives 01:05:03 and whole
		/// days are dropped. Returns an empty string for non-video sources, sources without frame
		/// extraction, or after a logged exception.
		/// </summary>
		public virtual string VideoTime(ISource2 imageSource)
		{
            string time = "";
            try
            {
                if (imageSource is VideoSource)
                {
                    IVideoSource src = imageSource as IVideoSource;
                    if ((src != null) && src.FrameExtractionSupported)
                    {
                        TimeSpan span = src.Duration;
                        string s = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
                        time = s;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
            }
            return time;
        }
        #endregion

        #region "IIPRController properties"
        /// <summary>
        /// Devices that are not IIPRCaptureDevice always allow grouping all. For those that are, a
        /// limit of 0 means unlimited; otherwise the source count must not exceed the limit, so
        /// limit 50 allows 50 sources and refuses 51.
        /// </summary>
        public bool IsGroupByAllAllowed
        {
            get
            {
                if (_device is IIPRCaptureDevice)
                {
                    int imageTransferLimit = ((IIPRCaptureDevice)_device).ImageTransferLimit;
                    if (imageTransferLimit == 0)
                    {
                        return true;
                    }
                    else
                    {
                        if (_sourceCount <= imageTransferLimit)
                        {
                            return true;
                        }

                        return false;
                    }
                }

                return true;
            }

        }

		/// <summary>
		/// Only a positive transfer limit counts as limited.
		/// </summary>
		public bool IsImageTransferLimited
		{
			get
			{
				if ( _device is IIPRCaptureDevice )
				{
					int imageTransferLimit = ((IIPRCaptureDevice)_device).ImageTransferLimit;
					if ( imageTransferLimit > 0 )
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Tests the SearchFocusAlbum bit of the IPR device's search focus flags; other devices
		/// never allow album grouping.
		/// </summary>
		public bool IsGroupByAlbumAllowed
		{
			get
			{
				if (_device is IIPRCaptureDevice)
				{
					if ((((int)((IIPRCaptureDevice)_device).TheSearchCriteria.SearchFocus) & SearchFocusAlbum) == SearchFocusAlbum)
					{
						return true;
					}
				}

				return false;
			}

		}

		/// <summary>
		/// 0 comes back both for an unlimited IPR device and for any other device.
		/// </summary>
		public int ImageLimit
		{
			get
			{
				if (_device is IIPRCaptureDevice)
				{
					return ((IIPRCaptureDevice)_device).ImageTransferLimit;
				}

				return 0;
			}
		}

		/// <summary>
		/// Exceeding means strictly greater: with limit 50, 50 selected gives false and 51 gives
		/// true; a zero limit or a non-IPR device never exceeds.
		/// </summary>
		public bool NumberSourcesSelectedExceedsImageLimit(int selectedCount)
		{
			if (_device is IIPRCaptureDevice)
			{
				int imageTransferLimit = ((IIPRCaptureDevice)_device).ImageTransferLimit;
				if (imageTransferLimit == 0)
				{
					return false;
				}
				else
				{
					if (imageTransferLimit < selectedCount)
					{
						return true;
					}
				}
			}

			return false;
		}
        #endregion

		/// <summary>
		/// Every skip and redirect in this class navigates with this value.
		/// </summary>
		protected override string ActionNavigateValue { get { return "continue"; } }

		/// <summary>
		/// Caching stops before the caches are flushed and disposed, and both happen before the
		/// base timeout handling.
		/// </summary>
		public override void HandleTimeout()
		{
            StopCaching();
            DeleteThumbnailCaches();
            base.HandleTimeout();
        }

		/// <summary>
		/// Stopping first keeps thumbnail callbacks from running while SetupGroupedInputCollection
		/// reads selection state. The saved indices let EnteringForm restore the tab on return, and
		/// the FormSelectInputByGroupChoices2 key suppresses the group choice dialog then.
		/// </summary>
		public override void HandleAction()
		{
            // stop the caching
            StopCaching();

            SetupGroupedInputCollection();

            State["grouping-active-tab-index"] = ActiveTabIndex.ToString();
            State["grouping-active-group-index"] = ActiveGroupIndex.ToString();

			State["FormSelectInputByGroupChoices2"] = "true";
			base.HandleAction ();
		}

		public override void HandlePrevious()
		{
			// A failure to stop caching is ignored so the caches are still deleted and the saved
			// keys removed, making the next entry behave as a fresh load.
			try
			{
				StopCaching();
			}
			catch
			{}
            DeleteThumbnailCaches();

            if (State.Contains("grouping-active-tab-index"))
            {
                State.Remove("grouping-active-tab-index");
            }

            if (State.Contains("grouping-active-group-index"))
            {
                State.Remove("grouping-active-group-index");
            }

            if (State.Contains("FormSelectInputByGroupChoices2"))
            {
                State.Remove("FormSelectInputByGroupChoices2");
            }
            
			base.HandlePrevious ();
		}

		/// <summary>
		/// Same teardown as a timeout, before the base start-over.
		/// </summary>
		public override bool HandleStartOver()
		{
            StopCaching();
            DeleteThumbnailCaches();
			return base.HandleStartOver ();
		}

		/// <summary>
		/// Number of thumbnail slots the cache pages over: one row of _maxThumbsPerGroup per group,
		/// plus images / _maxThumbsPerGroup + 1 rows for each open group. With 4 per group and two
		/// groups, one open with 6 images: 2 + (6 / 4 + 1) = 4 rows, so 16 slots.
		/// </summary>
		public int Count
		{
			get
			{
				if (_activeGroupArray == null)
				{
					return 0;
				}

				int totalGroups = _activeGroupArray.Count;
				foreach (IGroupInfo2 groupInfo in _activeGroupArray)
				{
					// For each Group that is open, we need a folder thumbnail and item thumbnails
					// for each image in the group.
					if (GetGroupOpened(groupInfo))
					{
						totalGroups += ImagesInGroup(groupInfo.SourceList).Count / _maxThumbsPerGroup + 1;
					}
				}

				return totalGroups * _maxThumbsPerGroup;
			}
		}


        /// <summary>
        /// Maps a flat slot index to a source by walking the group layout: each group first has a
        /// row of _maxThumbsPerGroup preview slots holding its first images and nulls past its end,
        /// then, if open, one slot per image and blanks up to a full row. With 4 per group and
        /// group A open with 6 images, slots 0-3 preview A, 4-9 are its images, 10-11 are blank,
        /// and the next group starts at 12.
        /// </summary>
        public IRenderable GetRenderableImage(int index)
        {
            try
            {
                int groupWalkIndex = 0;
                bool found = false;
                IRenderable img = null;
                foreach (IGroupInfo2 groupInfo in _activeGroupArray)
                {
                    ArrayList images = this.ImagesInGroup(groupInfo.SourceList);
                    for (int groupChildIndex = 0; groupChildIndex < _maxThumbsPerGroup; ++groupChildIndex)
                    {
                        if (index == groupWalkIndex && groupChildIndex < images.Count)
                        {
                            img = images[groupChildIndex] as IRenderable;
                            found = true;
                            break;
                        }
                        else if (index == groupWalkIndex && groupChildIndex >= images.Count)
                        {
                            img = null;
                            found = true;
                            break;
                        }

                        ++groupWalkIndex;
                    }
                    if (found)
                    {
                        break;
                    }

                    // only if opened, look for group image thumbnails
                    object attr = groupInfo.GetTrampAttribute("GroupOpened");
                    if (attr != null && (bool)attr)
                    {
                        for (int groupImageIndex = 0; groupImageIndex < images.Count; ++groupImageIndex)
                        {
                            if (index == groupWalkIndex)
                            {
                                img = images[groupImageIndex] as IRenderable;
                                found = true;
                                break;
                            }

                            ++groupWalkIndex;
                        }
                        if (found)
                        {
                            break;
                        }

                        // Blanks needed to complete a multiple of the thumbnails per group.
                        for (int i = _maxThumbsPerGroup - images.Count % _maxThumbsPerGroup; i > 0 && i < _maxThumbsPerGroup; i--)
                        {
                            // The counter starts at _maxThumbsPerGroup - images.Count %
                            // _maxThumbsPerGroup and runs only while strictly between 0 and the
                            // row size, so 6 images in rows of 4 yield 2 blanks and an exact
                            // multiple or an empty group yields none.
                            if (index == groupWalkIndex)
                            {
                                img = null;
                                found = true;
                                break;
                            }
                            ++groupWalkIndex;
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                }

                // An index past the last slot leaves img null; any exception, including a null
                // _activeGroupArray, is logged and also gives null.
                return img;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in GetRenderableImage(): " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// If the current cache is already running, only its page moves, falling back to page 0
        /// when that throws. Otherwise the handler is removed before being added so it stays
        /// attached once, the page size and look-ahead and look-behind counts are applied, and
        /// caching starts at pageNumber.
        /// </summary>
        public virtual void StartCaching(int pageNumber)
		{
			if ( ThumbnailCache.IsCaching )
			{
                try
                {
                    _currentPage = pageNumber;
                    ThumbnailCache.CurrentPage = pageNumber;
                    _logger.LogInfo("Changing to page number " + pageNumber);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error setting CurrentPage on ThumbnailCache. Setting it to page 0. {0}", ex.ToString());
                    // as a last resort, just move back to page one - user's wont like it, but at least they will see something
                    ThumbnailCache.CurrentPage = 0;
                    _currentPage = 0;
                }
			}
			else
			{
                // Set before caching starts so ThumbnailCache_OnImageReady accepts images for this
                // page.
                _currentPage = pageNumber;

				ThumbnailCache.OnImageReady -=new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
				ThumbnailCache.OnImageReady +=new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

				ThumbnailCache.SetPageSize(_maxThumbsPerPage,
                    _futurePageCacheCount,
                    _pastPageCacheCount,
                    pageNumber);
				ThumbnailCache.StartCaching();
			}
		}

        /// <summary>
		/// Called when the user is finished with the Group Image selection process.
		/// </summary>
		protected void DeleteThumbnailCaches()
		{
			// Each pass takes a new enumerator and removes one key before flushing and disposing
			// its cache, since a Hashtable enumerator becomes invalid once the table changes.
			// Clearing _currentCacheKey keeps the ThumbnailCache property from stopping a disposed
			// cache on its next access.
			Hashtable cacheTable = ThumbnailCacheTable;

			while( cacheTable.Keys.Count > 0 )
			{
				IEnumerator enumerator = cacheTable.Keys.GetEnumerator();
				enumerator.MoveNext();
				object key = enumerator.Current;
				ThumbnailCache cache = (ThumbnailCache)cacheTable[key];
				cacheTable.Remove( key );
				cache.FlushCache();
				cache.Dispose();

			}

			_currentCacheKey = null;
		}

        public virtual void StopCaching()
        {
            try
            {
                // Reaching ThumbnailCache creates a cache when none exists for the current key;
                // any exception is logged only as a warning.
                ThumbnailCache.StopCaching();
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception trying to stop thumbnail caching.  This is OK if the user selected the Group All option on the initial dialog.\n" + ex.ToString());
            }
        }

		/// <summary>
		/// Sets up the Input Collection with the items in the same order as the groups currently appear
		/// and also marks the sources with the selection state.
		/// </summary>
		protected virtual void SetupGroupedInputCollection()
		{
            // when the form goes away, copy the selected input sources into a new input source
            // collection
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

            // Expects the session to hold a MIKE under mike; the as cast yields null for anything
            // else.
            MIKE mike = session.GetBusinessObject("mike") as MIKE;

            try
            {
                // we'll save the new input source collection name into the session state
                Hashtable info = (Hashtable)session.GetBusinessObject("session-state");

                // The new collection name is written into session state inside
                // CreateNewInputSourceCollection, before any source is added.
                string newinputsourcecollection = CreateNewInputSourceCollection(mike, info);
       			//This 'traversal' does not raise any group events
				IGroupInfo rootGroup = _grouper.RootGroup;
				if (_sourceArray == null)
				{
					_sourceArray = new ArrayList();
				}
				else
				{
					_sourceArray.Clear();
				}

				// Add all sources to source array in order of appearance in UI 
				// (because of random order of rootGroup.SourceList resulting from hash indexing.)
				AddSourcesFromGroupToArray(rootGroup);
       			// Only sources marked selected reach the array, in depth-first group order; an
       			// empty selection still creates the collection, just with no sources.
       			int count = _sourceArray.Count;
               
                ISource[] sources = new ISource[count];
				for (int n = 0; n < count; ++n)
				{
                    sources[n] = _sourceArray[n] as ISource;
				}

                mike.AddSources(sources, newinputsourcecollection, (string)State["application-name"]);

                PreSelectInputsIfNeeded(mike, newinputsourcecollection);
            }
            catch (Exception ex)
            {
                // A failure after creation leaves the new collection in place and only logs the
                // message.
                _logger.LogErr("Exception creating new input source collection batchapp exception message = " + ex.Message);
            }
		}

        /// <summary>
        /// Names the new collection by appending the number of existing collections to the
        /// configured base name, default source-collection: with two collections already present it
        /// becomes source-collection2. MaintainImageSource defaults to true and is lower-cased
        /// before comparing, so True also counts.
        /// </summary>
        private string CreateNewInputSourceCollection(MIKE mike, Hashtable sessionState)
        {
            string currentinputsourcecollection = (string)sessionState["current-input-source-collection"];

            // save the old source collection name so that we can continue to reference it when adding sources from database
            string capturedsourcecollectionname = Cfg.GetString("InputSource", "SourceCollectionString", "source-collection");

            //this makes sure that the sourcecollection name is unique so that both the Captured InputSource collection and this new input source collection are available.
            string sourceCollectionSuffix = "0";
            string[] sourceCollectionArray = mike.EnumInputSourceCollections();
            if (sourceCollectionArray != null)
            {
                sourceCollectionSuffix = sourceCollectionArray.Length.ToString();
            }

            string newinputsourcecollection = capturedsourcecollectionname + sourceCollectionSuffix;

            // Recording the name as current before creation means later readers of session state
            // use the grouped collection.
            sessionState[ "current-input-source-collection" ] = newinputsourcecollection;

            //if this state is not available, default to "Maintain" source.
            bool maintainImageSource = true;
            if (State.Contains("MaintainImageSource"))
            {
                maintainImageSource = ((string)State["MaintainImageSource"]).ToLower().Equals("true");
            }

            mike.CreateInputSourceCollection(newinputsourcecollection, maintainImageSource, true, _device);

            _logger.LogInfo("New grouped input source collection batchapp was created: " + newinputsourcecollection);

            return newinputsourcecollection;
        }

        /// <summary>
        /// Adds a selectedHint entry of true to every source of the new collection, but only in
        /// batch application mode with pre-select-images-in-group set to true; otherwise sources
        /// stay unmarked.
        /// </summary>
        private void PreSelectInputsIfNeeded(MIKE mike, string newinputsourcecollection)
        {
            // batch applications should be marking selected inputs sources from group selection dialog
            // for now preselect them
            if (State.Contains("application-mode") && ((string)State["application-mode"]).ToString() == "batch")
            {
                if (State.Contains("pre-select-images-in-group") && ((string)State["pre-select-images-in-group"]).ToString() == "true")
                {
                    IInputSource[] sources = mike.GetSources(newinputsourcecollection);
                    foreach (IInputSource source in sources)
                    {
                        source.ClientData.Add("selectedHint", true);
                    }
                }
            }
        }

		/// <summary>
		/// Depth-first walk in which a group's own selected sources come before its subgroups'.
		/// Non-audio sources are skipped when already present, while audio sources are added only
		/// when audio is supported and without that duplicate check. An exception from a source is
		/// swallowed, dropping that source; _sourceArray must already exist.
		/// </summary>
		protected void AddSourcesFromGroupToArray(IGroupInfo groupInfo)
		{
			foreach (ISource2 src in groupInfo.SourceList)
			{
				try
				{
					if (src.GetTrampAttribute("selected") != null)
					{
						string selected = src.GetTrampAttribute("selected").ToString();
						if (selected == "true")
						{
							if ( src is AudioSource )
							{
								if ( _audioSourceSupported )
								{
									_sourceArray.Add(src);
								}
							}
							else if ( !_sourceArray.Contains( src ) )
							{
								_sourceArray.Add(src);
							}
						}
					}
				}
				catch
				{
				}
			}

			System.Collections.ArrayList childNodes = groupInfo.SubGroups;
			foreach (IGroupInfo node in childNodes)
			{
				AddSourcesFromGroupToArray(node);
			}
		}

		/// <summary>
		/// Same depth-first walk but unfiltered: every source, duplicates included, goes into
		/// _allSourcesArray, which must already exist.
		/// </summary>
		protected void AddAllSourcesFromGroupToArray(IGroupInfo groupInfo)
		{
			foreach (ISource2 src in groupInfo.SourceList)
			{
				_allSourcesArray.Add(src);
			}

			System.Collections.ArrayList childNodes = groupInfo.SubGroups;
			foreach (IGroupInfo node in childNodes)
			{
				AddAllSourcesFromGroupToArray(node);
			}
		}

		/// <summary>
		/// Args that are not GroupEventArgs are logged and dropped. On FinishedGrouping the handler
		/// detaches from _grouper before forwarding, so a later BeginGrouping attaches a single
		/// handler again. Exceptions are logged and rethrown to the raiser.
		/// </summary>
		protected virtual void HandleGroupEvent(object sender, EventArgs args)
		{
			// Reraise the event to the view so it can know about the progress.
			try
			{
				GroupEventArgs groupArgs = args as GroupEventArgs;
				if (groupArgs == null)
				{
					_logger.LogWarn("Unknown event args received in HandleGroupEvent().");
					return;
				}
				
				if (groupArgs._groupEventType == GroupEventArgs.GroupEventType.FinishedGrouping)
				{
					_grouper.GroupEvent -= new GroupEventHandler(HandleGroupEvent);
				}
				RaiseGroupingEvent(groupArgs);
			}
			catch (Exception ex)
			{
				_logger.LogErr("HandleGroupEvent caught an exception : " + ex.ToString());
                throw (ex);
			}
		}

		private void RaiseGroupingEvent(GroupEventArgs args)
		{
			// With no view subscribed the event is dropped.
			if (_GroupEvent != null)
			{
				_GroupEvent(args);
			}
		}

		/// <summary>
		/// Each access picks the cache for the key formed from the tab index and the grouper's
		/// name, so tab 0 with GroupAll gives 0GroupAll. When the key differs from the last one,
		/// the previous cache is stopped but kept in the table, so returning to that tab reuses its
		/// thumbnails. A missing cache is created with this controller as its renderable supplier
		/// and stored. Requires _grouper to be set.
		/// </summary>
		protected virtual ThumbnailCache ThumbnailCache
		{
			get
			{
				Hashtable cacheTable = ThumbnailCacheTable;

				string key = _activeTabIndex.ToString() + ((IGroupSortAlg)_grouper).Name;
				if ( _currentCacheKey != null && key != _currentCacheKey && cacheTable.Contains( _currentCacheKey ) )
				{
					// stop the caching
					((ThumbnailCache)cacheTable[ _currentCacheKey ]).StopCaching();
				}

				_currentCacheKey = key;
				if( cacheTable.Contains( key ) )
				{
					return (ThumbnailCache)cacheTable[ key ];
				}

				ThumbnailCache cache = new ThumbnailCache(
					this,
					(uint)_thumbnailSize,
					_maxThumbsPerPage,
					_futurePageCacheCount,
					_pastPageCacheCount,
					0,
					1
					);

				// Source images are requested at thumbnail resolution.
				cache.SourceRes = ImageSize.thumbnail;

				cacheTable[ key ] = cache;
				return cache;
			}
		}

		/// <summary>
		/// The table lives in State under grouping-thumbnail-cache-table, so caches survive leaving
		/// and reentering the form until DeleteThumbnailCaches empties it; it is created on first
		/// use.
		/// </summary>
		protected Hashtable ThumbnailCacheTable
		{
			get
			{
				if ( State.Contains( "grouping-thumbnail-cache-table" ) )
				{
					return State[ "grouping-thumbnail-cache-table" ] as Hashtable;
				}

				Hashtable cacheTable = new Hashtable();
				State[ "grouping-thumbnail-cache-table" ] = cacheTable;

				return cacheTable;
			}
		}

		/// <summary>
		/// Called when the Thumbnail is ready.  This needs to update the view's list.
		/// </summary>
		protected virtual void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
		{
			// Active groups may have changed, so don't fire this event
			// if the pages are running behind.
			if (img != null )
			{
				try
				{
					// Reading Size throws for an image that can no longer be used, and such an
					// image is dropped; a null image passes through and is forwarded as null.
					Size imgSize = img.Size;
				}
				catch
				{
					return;
				}
			}

			// If our active page has changed, don't bother updating.
			if ( pageIndex != _currentPage )
			{
				return;
			}

			// imageIndexOverall is the flat slot index laid out by Count and GetRenderableImage.
			RaiseThumbnailReady(imageIndexOverall, img);
		}

		protected virtual void RaiseThumbnailReady(int index, Image img)
		{
			if (_ThumbnailReady != null)
			{
				_ThumbnailReady(index, img);
			}
		}

		/// <summary>
		/// Read through ShowChoiceDialog; EnteringForm sets it only when no story-share grouper
		/// exists.
		/// </summary>
		protected bool _showGroupChoiceDialog = true;
        private LoggingHelper _logger;

        /// <summary>
        /// Bit tested against the IPR device's search focus in IsGroupByAlbumAllowed.
        /// </summary>
        private const int SearchFocusAlbum = 4;

        #region "Protected members"
        protected ICaptureDevice _device;
        protected IFileCaptureDevice2 _device2;     // transitional class until deprecated stuff is removed
        /// <summary>
        /// Its root group and name drive selection, collection building and the cache key; set by
        /// EnteringForm, ShouldShowForm, BeginGrouping and the ActiveGroupIndex setter.
        /// </summary>
        protected IGroup _grouper;
        protected ArrayList _activeGroupArray;
        protected ArrayList _sourceArray;
        protected ArrayList _allSourcesArray;
        protected int _sourceCount;


        protected int _activeTabIndex;
        protected int _activeGroupIndex;
        /// <summary>
        /// Page last requested through StartCaching; thumbnails for other pages are ignored.
        /// </summary>
        protected int _currentPage;

        protected int _imageThreshold;
        #endregion

        /// <summary>
        /// State information
        /// </summary>
        protected string[] _sourceTypes = { "Image" };
		protected string _currentDeviceName;
		/// <summary>
		/// Key of the cache last returned by ThumbnailCache, null after DeleteThumbnailCaches.
		/// </summary>
		protected string _currentCacheKey = null;
		private bool _allowVideoSources = false;
		private bool _videoSourceSupported = false;
		private bool _audioSourceSupported = false;

        private int _maxThumbsPerPage;
        /// <summary>
        /// Row width of the group layout and divisor for padding; must be positive.
        /// </summary>
        private int _maxThumbsPerGroup;
        private int _maxGroupsPerPage;
        private int _futurePageCacheCount;
        private int _pastPageCacheCount;
        private int _thumbnailSize;

        private FormSelectInputsByGroupChoices2.ThumbNailReadyHandler _ThumbnailReady;

        private FormSelectInputsByGroupChoices2.GroupingEventHandler _GroupEvent;
    }
}
