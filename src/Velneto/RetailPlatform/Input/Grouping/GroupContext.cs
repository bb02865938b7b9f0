using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Sorting;

namespace Velneto.RetailPlatform.Input.Grouping
{
    public class GroupContext : IGroupContext2
    {
        protected static Hashtable _extIsImageTable;
        private LoggingHelper _eventLogger;
        private IInputMedia _media;
        private string _searchRoot;
        private string _fileExtensionsMappingsKey;
        private IGroupInfo _rootGroup;
        private int _numImagesFound;
        private int _totalNumGroupsWithSources;
        private bool _sortingErrReceived;
        private int _sortingTimeoutInMS;
        private int _percentOfFileFindingWork;
        private int _percentOfFileSortingWork;
        private int _percentOfFileGroupingWork;
        private IIPRCaptureDevice _IIPRCaptureDevice;
        private string _deviceName;
        private ArrayList _exclusionFilterList = new ArrayList();
        private ArrayList _extensionsList = new ArrayList();
        private ArrayList _sources = new ArrayList();
        private AutoResetEvent _sortDone = new AutoResetEvent(false);

        public GroupContext()
        {
            try // Read configuration values
            {
                _eventLogger = new LoggingHelper("GroupContext");

                // If the configured value is 50, half of it (25 percent) of the find sources activity will be
                // spent finding files, the other half (25 percent) will be spent doing the sorting and the
                // remaining 50 percent will be spent organizing the groups.
                // Default value = 50.
                _percentOfFileFindingWork = Cfg.GetInt(GroupSortAlgBase.GROUP_SORT_ALG_PRIVATE,
                                                       GroupSortAlgBase.PERCENT_WORK_FOR_FINDING_FILES, 50);

                if ((_percentOfFileFindingWork < 0) || (_percentOfFileFindingWork > 99))
                {
                    _eventLogger.LogWarn(GroupSortAlgBase.PERCENT_WORK_FOR_FINDING_FILES + " config value is out of range, so it will be set at 50.");
                    _percentOfFileFindingWork = 50;
                }

                _percentOfFileGroupingWork = 100 - _percentOfFileFindingWork;  // Order matter here.

                _percentOfFileSortingWork = _percentOfFileFindingWork/2;  // Order matter here.

                _percentOfFileFindingWork /= 2; // Order matters here.
                
                _sortingTimeoutInMS = Cfg.GetInt(GroupSortAlgBase.GROUP_SORT_ALG_PRIVATE,
                                                 GroupSortAlgBase.SORTING_TIMEOUT_IN_MS, -1);
            }
            catch (Exception exc)
            {
                if (_eventLogger != null)
                    _eventLogger.LogErr("Exception caught when constructing a GroupContext object : {1}", exc.ToString());
            }
        }

        // This clears any contents so that it can be reused
        public void Clear()
        {
            if (null != _rootGroup)
            {
                _rootGroup.Clear();  // This will clear the root group and all of its children and source references.
                _rootGroup = null;
            }

            _sources.Clear();

            _totalNumGroupsWithSources = 0;
            _numImagesFound = 0;
            _IIPRCaptureDevice = null;
        }

        public ArrayList ExclusionFilterList
        {
            get
            {
                return _exclusionFilterList;
            }
            set
            {
                if (value == null)
                {
                    _exclusionFilterList.Clear();
                }
                else
                {
                    _exclusionFilterList = value;
                }
            }
        }

        public ArrayList ExtensionsList
        {
            get
            {
                return _extensionsList;
            }
            set
            {
                if (value == null)
                {
                    _extensionsList.Clear();
                }
                else
                {
                    _extensionsList = value;
                }
            }
        }

        public IInputMedia Media
        {
            get
            {
                return _media;
            }
            set
            {
                _media = value;
            }
        }

        public string SearchRoot
        {
            get
            {
                return _searchRoot;
            }
            set
            {
                    _searchRoot = value;
            }
        }
        public string FileExtensionsMappingsKey
        {
            get
            {
                return _fileExtensionsMappingsKey;
            }
            set
            {
                _fileExtensionsMappingsKey = value;
            }

        }


        public int TotalNumberOfImages
        {
            get
            {
                return _numImagesFound;
            }
        }

        public int TotalNumberOfSources
        {
            get
            {
                return _sources.Count;
            }
        }

        public int TotalNumberOfGroupsWithSources
        {
            get
            {
                return _totalNumGroupsWithSources;
            }
        }

        public System.Collections.ArrayList SourceList
        {
            get
            {
                return _sources;
            }
        }

        // This event is generated by this object as it goes about finding its sources
        public event FindSourcesEventHandler FindSourcesEvent;

        public Velneto.RetailPlatform.Input.ISource this[int index]
        {
            get
            {
                if ((index < 0) || (index >= _sources.Count))
                {
                    throw new IndexOutOfRangeException("Number of sources is " + _sources.Count + " but indexer specified was " + index);
                }
                return (Velneto.RetailPlatform.Input.ISource)_sources[index];
            }
        }

        public IGroupInfo RootGroup
        {
            get
            {
                return _rootGroup;
            }
        }

        // This initiates the reading of all sources and all the sorting and all ObjectGroup creation
        // Returns true if the thread that is crawling the directory was created.
        // Returns false if there are missing parameters or there is a problem starting the directory
        // crawl thread.
        public bool FindSources()
        {
            try
            {
                if ((_searchRoot == null) || (_searchRoot.Length == 0))
                {
                    _eventLogger.LogErr("FindSources method cannot be called before setting SearchRoot.");
                    return false;
                }

                if (_media == null)
                {
                    _eventLogger.LogErr("FindSources method cannot be called before setting Media.");
                    return false;
                }

                if ((_fileExtensionsMappingsKey == null) || (_fileExtensionsMappingsKey.Length == 0))
                {
                    _eventLogger.LogErr("FindSources method cannot be called before setting FileExtensionsMappingsKey.");
                    return false;
                }

                Thread findDirFilesThread = new Thread(new ThreadStart(InternalFindSources));
                findDirFilesThread.Name = "InternalFindSourcesThread";
                findDirFilesThread.Start();

                return true;
            }
            catch (Exception exc)
            {
                _eventLogger.LogErr("Exception caught in GroupContext.FindSources(): {0}", exc.ToString());
            }
            return false;
        }

        // Add Individual Files (good for streaming cameras)
        // Returns the index of the new source, -1 on error.
        // WARNING :  You SHOULD call this only after calling FindSources since FindSources will clear
        // all existing files and sources which would then delete this file.
        public int AddFile(string fName)
        {
            try
            {
                if ((fName == null) || (fName.Length == 0))
                    throw new Exception("AddFile recieved a null or 0 length filename");

                if ((_searchRoot == null) || (_searchRoot.Length == 0))
                    throw new Exception("AddFile method cannot be called before setting SearchRoot.");

                if (_media == null)
                    throw new Exception("AddFile method cannot be called before setting Media.");

                Velneto.RetailPlatform.Input.ISource source = SourceCreator.CreateInputSource(_fileExtensionsMappingsKey, fName);
                source.MediaObj = _media;

                int index = _sources.Add( (object)source );

                bool bIsImage;
                GroupContext.CheckExtension(fName, _extensionsList, out bIsImage, this);
                if (bIsImage)
                    _numImagesFound++;

                // Now create a new group for this single source and return
                if (_rootGroup == null)
                {
                    string rootName = _searchRoot.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                    _rootGroup = new GenericGroup(rootName, null, null, null);
                    _totalNumGroupsWithSources = 1;
                }
                _rootGroup.SourceList.Add((object)source);

                return index;
            }
            catch (Exception excptn)
            {
                _eventLogger.LogErr("Exception caught in GroupContext.AddFile : {0}", excptn.ToString());
                throw excptn; // rethrowing so that clients can get the informaiton about the exception.
            }
        }

        // This will try and resort the grouping without searching through the storage
        // Useful after, for example, the user updates all the names in an IAN peer grouping
        public void ReOrganize()
        {
            SortSources(false);  
            FillInGroups(false);     
        }

        // This will try and resort the grouping without searching through the storage
        // Useful after, for example, a caller decides they want to resort sources by date instead
        // of just by source order.
        public void ReOrganizeByDate()
        {
            SortSources(true);  
            FillInGroups(true);     
        }

        // This will try and resort the grouping by reverse date
        // Useful after, for example, a caller decides they want to resort sources by date instead
        // of just by source order.
        public void ReOrganizeByReverseDate()
        {
            SortSourcesReverse(true);  
            FillInGroups(true);     
        }

        public IIPRCaptureDevice TheIIPRCaptureDevice
        {
            get
            {
                return _IIPRCaptureDevice;
            }
            set
            {
                _IIPRCaptureDevice = value;
            }
        }

        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            set 
            {
                _deviceName = value;
            }
        }

        // Returns the index of the new source, -1 on error.
        // WARNING :  You SHOULD call this only after calling FindSources since FindSources will clear
        // all existing files and sources which would then delete this file.
        public int AddIPRSource( IIPRSource source, IPRItemType itemType )
        {
            if (source == null)
                throw new ArgumentException( "AddIPRSource method was called with a null source", "source" );

            if (_media == null)
                throw new Exception("AddIPRSource method cannot be called before setting Media.");

            try
            {
                ((Velneto.RetailPlatform.Input.ISource)source).MediaObj = _media;
                
                int index = _sources.Add( source );

                if ((itemType == IPRItemType.Photo) || (itemType == IPRItemType.Screenshot))
                    _numImagesFound++;

                // Now create a new group for this single source and return
                if (_rootGroup == null)
                {
                    string rootName;
                    if ((_searchRoot != null) && (_searchRoot.Length > 0))
                        rootName = _searchRoot.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                    else
                        rootName = "GroupContextRootGroup";

                    _rootGroup = new GenericGroup(rootName, null, null, null);
                    _totalNumGroupsWithSources = 1;
                }
                _rootGroup.SourceList.Add(source);

                return index;
            }
            catch (Exception excptn)
            {
                _eventLogger.LogErr("Exception caught in GroupContext.AddIPRSource : {0}", excptn.ToString());
                throw excptn; // rethrowing so that clients can get the informaiton about the exception.
            }
        }


        private void InternalFindSources()
        {
            try
            {
                SendFindSourcesStartEvent();

                Clear();  // make sure we empty out anything that was there already.

                _eventLogger.LogInfo("Starting to fill in sources");
                FillInSources();  // puts the objects in the list for sorting
                
                _eventLogger.LogInfo("Starting to sort the sources");
                SortSources(false);  
                
                _eventLogger.LogInfo("Starting to make groups");
                FillInGroups(false);     
                
                _eventLogger.LogInfo("Finished making groups");
            }
            catch (Exception excptn)
            {
                _eventLogger.LogErr("Exception caught in GroupContext.InternalFindSources : {0}", excptn.ToString());
                SendFindSourcesErrorEvent("Exception caught in GroupContext.InternalFindSources");
            }
            finally
            {
                SendFindSourcesCompleteEvent();
            }
        }

        private void FillInSources()
        {
            try
            {
                string curDirName = _searchRoot;
                IList dirCollObj = new ArrayList();

                while (curDirName != null)
                {
                    string[] subDirNames = GetDirectories(curDirName);
                    for (int i = 0; i < subDirNames.Length; i++)
                    {
                        dirCollObj.Add(subDirNames[i]);
                    }
                    string[] fileNames = GetFiles(curDirName);

                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        bool bIsImage = false;
                        bool keepThisFile = false;
                        bool extensionRecognized = CheckExtension(fileNames[i], _extensionsList, out bIsImage, this);
                        bool fileIsExcluded = extensionRecognized && ExcludeFile(fileNames[i], _exclusionFilterList);
                        keepThisFile = (extensionRecognized && (!fileIsExcluded));
                        if (keepThisFile)
                        {
                            Velneto.RetailPlatform.Input.ISource source = SourceCreator.CreateInputSource(_fileExtensionsMappingsKey, fileNames[i]);
                            source.MediaObj = _media;
                            _sources.Add(source);

                            if (bIsImage)
                                _numImagesFound++;

                            // Estimate progress - do not use % certain percent of the available time
                            // to get the files and there can be an unknown number of files.
                            if (_sources.Count % 10 == 0)
                            {
                                int percentage = (int)(_percentOfFileFindingWork * ((double) _sources.Count / (double)fileNames.Length));
                                SendFindSourcesProgressEvent(percentage);
                            }
                        }
                    }
                    
                    curDirName = null;  // setup for possible while loop exit
                    if (dirCollObj.Count > 0)
                    {
                        // grab one off the front
                        curDirName = (string)dirCollObj[0];
                        dirCollObj.RemoveAt(0);
                    }
                }
            }
            catch (Exception excptn)
            {
                _eventLogger.LogErr("Exception caught in GroupContext.FillInSourceColl : {0}", excptn.ToString());
                SendFindSourcesErrorEvent("Exception caught in GroupContext.FillInSourceColl");
            }
        }


        // Sort sources so that directories will be grouped together
        private void SortSources(bool sortByDate)
        {
            try
            {
                if (_sources.Count == 0)
                    return;

                // One might sort by date from a capture device or date modified on a file
                // or one might sort by name.
                Velneto.RetailPlatform.Input.Sorting.ISort sortAlg = null;
                if (sortByDate)
                {
                    sortAlg = new Velneto.RetailPlatform.Input.Sorting.SortByDateAlg("SortByDate");
                }
                else
                {
                    sortAlg = new Velneto.RetailPlatform.Input.Sorting.SortByNameAlg(GroupSortAlgBase.SORT_BY_NAME_ALG_NAME);
                }

                _sortingErrReceived = false;
                sortAlg.SortEvent +=new Velneto.RetailPlatform.Input.Sorting.SortEventHandler(HandleSortEvent);

                if (!sortAlg.Sort(ref _sources))
                    throw new Exception("Helper Sorting Algorithm failed to spin a sorting thread.");

                // We can do a more forced wait here without a lot of effect on the engine since we are already
                // using our own thread created in the caller to this function.
                bool timeoutDidNotHappen = _sortDone.WaitOne(_sortingTimeoutInMS, false);

                sortAlg.SortEvent -= new Velneto.RetailPlatform.Input.Sorting.SortEventHandler(HandleSortEvent);

                if (!timeoutDidNotHappen)
                    throw new Exception("Call to Helper Sort timed out.");

                if (_sortingErrReceived)
                    throw new Exception("HandleSortEvent ran into a problem.");
            }
            catch (Exception excp)
            {
                _sources.Clear();
                _eventLogger.LogErr("Exception caught in GroupContext.SortSourceColl : {0}", excp.ToString());
                SendFindSourcesErrorEvent("Exception caught in GroupContext.SortSourceColl");
            }
        }

        // Sort sources so that directories will be grouped together with newest sources listed first
        private void SortSourcesReverse(bool sortByDate)
        {
            try
            {
                if (_sources.Count == 0)
                    return;

                // One might sort by date from a capture device or date modified on a file
                // or one might sort by name.
                Velneto.RetailPlatform.Input.Sorting.ISort sortAlg = null;
                if (sortByDate)
                {
                    sortAlg = new Velneto.RetailPlatform.Input.Sorting.SortByDateReverseAlg("SortByDate");
                }
                else
                {
                    sortAlg = new Velneto.RetailPlatform.Input.Sorting.SortByNameAlg(GroupSortAlgBase.SORT_BY_NAME_ALG_NAME);
                }

                _sortingErrReceived = false;
                sortAlg.SortEvent += new Velneto.RetailPlatform.Input.Sorting.SortEventHandler(HandleSortEvent);

                if (!sortAlg.Sort(ref _sources))
                    throw new Exception("Helper Sorting Algorithm failed to spin a sorting thread.");

                // We can do a more forced wait here without a lot of effect on the engine since we are already
                // using our own thread created in the caller to this function.
                bool timeoutDidNotHappen = _sortDone.WaitOne(_sortingTimeoutInMS, false);

                sortAlg.SortEvent -= new Velneto.RetailPlatform.Input.Sorting.SortEventHandler(HandleSortEvent);

                if (!timeoutDidNotHappen)
                    throw new Exception("Call to Helper Sort timed out.");

                if (_sortingErrReceived)
                    throw new Exception("HandleSortEvent ran into a problem.");
            }
            catch (Exception excp)
            {
                _sources.Clear();
                _eventLogger.LogErr("Exception caught in GroupContext.SortSourceColl : {0}", excp.ToString());
                SendFindSourcesErrorEvent("Exception caught in GroupContext.SortSourceColl");
            }
        }



        private void FillInGroups(bool sortByDate)
        {
            try
            {
                if (_sources.Count == 0)
                    return;

                string rootName = _searchRoot.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                _rootGroup = new GenericGroup(rootName, null, null, null);
                _totalNumGroupsWithSources = 0;

                IGroupInfo currentGroup = _rootGroup;

                // Use part of the remaning progress for group creation events.
                int numGroupSegments;
                int groupingProgressPercent;
                if (_sources.Count < 10)
                {
                    numGroupSegments = 1;
                    // _percentOfFileGroupingWork should not be 0.
                    groupingProgressPercent = _percentOfFileGroupingWork/_sources.Count;
                }
                else
                {
                    numGroupSegments = _sources.Count / 10;
                    groupingProgressPercent = _percentOfFileGroupingWork / 10;
                }

                int progress = _percentOfFileFindingWork + _percentOfFileSortingWork;
                int i = 0;
                while (i < _sources.Count)
                {
                    if ((i % numGroupSegments) == 0)
                    {
                        progress += groupingProgressPercent;
                        SendFindSourcesProgressEvent(progress);
                    }

                    // Break the name into a source and an export name
                    string originalFullName = ((Velneto.RetailPlatform.Input.ISource)_sources[i]).OriginalFileName;

                    // Separate out the Directory Name part of the file name
                    string parentDirFullPath = System.IO.Path.GetDirectoryName(originalFullName);

                    // Trim any directory delimiters from the end of the name if there are any.
                    string trimmedParentFullPath = parentDirFullPath.TrimEnd(System.IO.Path.DirectorySeparatorChar);

                    if (0 == string.Compare(trimmedParentFullPath, currentGroup.Name, true))  // true = case insensitive
                    {
                        // This source is at the same level as the current group
                        currentGroup.SourceList.Add(_sources[i]);
                        if (currentGroup.SourceList.Count == 1)
                        {
                            _totalNumGroupsWithSources++;  // First source will trigger this count
                        }
                        i++;
                    }
                    else if ((currentGroup.Name.Length < trimmedParentFullPath.Length) &&
                             (trimmedParentFullPath.Substring(0, currentGroup.Name.Length + 1) == currentGroup.Name + System.IO.Path.DirectorySeparatorChar))
                    {
                        // This source is a new group which is a direct child of the current container
                        // This group is a subgroup of currentContainer
                        string subGroupFullPath = trimmedParentFullPath.Substring(currentGroup.Name.Length + 1);  // Needs to include delimeter
                        string[] splitNames = subGroupFullPath.Split(GroupSortAlgBase.DIR_DELIMETER_ARR);

                        bool alreadyExistsInTree = false;
                        string childName = currentGroup.Name;

                        // Add at each new level of the name until the full name is added
                        foreach (string subDirName in splitNames)
                        {
                            alreadyExistsInTree = false;
                            IGroupInfo subGroup = null;

                            childName = childName + System.IO.Path.DirectorySeparatorChar + subDirName;
                            if ( ( currentGroup.NumberOfSubGroups > 0) & sortByDate )
                            {
                                // Only have to search siblings if this is not
                                // the first subgroup being added.
                                // Don't need to do this if sorting by name
                                // because names are sibling sorted.
                                foreach (IGroupInfo testGroup in currentGroup.SubGroups)
                                {
                                    if (testGroup.Name.Equals(childName))
                                    {
                                        alreadyExistsInTree = true;
                                        subGroup = testGroup;
                                        break;
                                    }
                                }
                            }

                            if (alreadyExistsInTree)
                            {
                                // Go down to the next level of the group already in the
                                // tree as the current group.
                                currentGroup = subGroup;
                            }
                            else
                            {
                                // Create a new group all the way down the hierarcy, one level at a time.
                                IGroupInfo newGroup = new GenericGroup(childName, currentGroup, null, null);
                                currentGroup.SubGroups.Add(newGroup);
                                currentGroup = newGroup; // prepare to add the next child
                            }
                        }
                        currentGroup.SourceList.Add(_sources[i]);
                        if (!alreadyExistsInTree)
                            _totalNumGroupsWithSources++;
                        i++;
                    }
                    else if (currentGroup == _rootGroup)
                    {
                        // A source outside the search root is kept in the root group.
                        currentGroup.SourceList.Add(_sources[i]);
                        if (currentGroup.SourceList.Count == 1)
                        {
                            _totalNumGroupsWithSources++;
                        }
                        i++;
                    }
                    else
                    {
                        // Go up one level at a time, but never above the root group, until a group
                        // whose name starts this source's directory path is found.
                        while (currentGroup != _rootGroup)
                        {
                            currentGroup = currentGroup.Parent;
                            if ((currentGroup.Name.Length < trimmedParentFullPath.Length) &&
                                (trimmedParentFullPath.Substring(0, currentGroup.Name.Length) == currentGroup.Name))
                                break;
                        }
                    }
                }
            }
            catch (Exception excptn)
            {
                _eventLogger.LogErr("Exception caught in GroupContext.FillInGroups : {0}", excptn.ToString());
                SendFindSourcesErrorEvent("Exception caught in GroupContext.FillInGroups");
            }
        }


        // pattern can be * for matching n chars and ? for matching 1 char.
        // target is the name or filepath
        // Will return true on a match, false if no match.
        bool MatchesPattern(string target, string pattern)
        {
            if ((target == null) || (target.Length == 0))
            {
                if ((pattern == null) || (pattern.Length == 0))
                {
                    return true;
                }
                for (int i = 0; i < pattern.Length; ++i)
                {
                    if (pattern[i] != '*')
                        return false;
                }
                return true;
            }

            // We've ruled out the case of a null or empty target already

            if ((pattern == null) || (pattern.Length == 0))
                return false;

            return MatchesPattern(target, 0, pattern, 0);
        }

        // This is the recursive part of the function, I broke it out so users don't call the
        // wrong function with bad parameters
        bool MatchesPattern(string target, int tIndex, string pattern, int pIndex)
        {

            // Run through all the target chars as long as either the end of the
            // target is reached or the end of the pattern is reached.
            while ((tIndex < target.Length) && (pIndex < pattern.Length))
            {
                if (pattern[pIndex] == '*')
                {
                    // If we're at the end of the pattern and have matched so far, we have a match.
                    if (pIndex == pattern.Length - 1)
                    {
                        return true; // match found
                    }
                    // consume the token
                    pIndex++;
                    // try to get a rest-of-string match here for each
                    // successive offset in the target
                    for (int i = tIndex; i < target.Length; i++)
                    {
                        if (MatchesPattern(target, i, pattern, pIndex))
                        {
                            return true; // match found
                        }
                    }
                    return false; // no match found
                }
                else if (pattern[pIndex] == '?')
                {
                    // Allow any single char wild card from the target and go -
                    // hope that the rest matches in the next iteration.
                    tIndex++;
                    pIndex++;
                }
                else if (target[tIndex] == pattern[pIndex])
                {
                    tIndex++;
                    pIndex++;
                }
                else
                {
                    return false; // no match
                }
            }
            if (tIndex < target.Length)
                return false; // we didn't reach the end of the target for the rest of the pattern - no match

            // The rest of the pattern must be * characters in order to let it match.
            for (int i = pIndex; i < pattern.Length; ++i)
            {
                if (pattern[i] != '*')
                    return false;
            }
            return true; // match found
        }

        // Returns true if the pathname input matches any one of the exclusionFilterList
        // entries or if the exclusionFilterList contains a zero length string and the
        // specified pathname starts with a .
        bool ExcludeFile( string pathname, ArrayList exclusionFilterList )
        {
            try
            {
                if (exclusionFilterList != null)
                {
                    string testName = Path.GetFileName(pathname);
                    testName = testName.ToLower();

                    for (int i = 0; i < exclusionFilterList.Count; ++i)
                    {
                        string pattern = (string)exclusionFilterList[i];
                        if (pattern.Length == 0)
                        {
                            if ((testName.Length > 0) && (testName[0] == '.'))
                                return true;
                            else
                                continue;
                        }
                        if (MatchesPattern(testName, pattern))
                            return true;
                    }
                }
            }
            catch (Exception exc)
            {
                _eventLogger.LogWarn("Exception caught in ExcludeFile(\"{0}\"): {1}", pathname, exc.ToString());
            }
            return false;
        }


        private string[] GetDirectories(string dir)
        {
            string[] dirNames = null;
            string[] visibleDirs = null;

            List<string> vlist = new List<string>();

            try
            {
                //  Get subdirectories of the given directory
                dirNames = Directory.GetDirectories(dir);

                // Remove hidden directories
                foreach (var d in dirNames)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(d);

                    // If folder is not hidden, don't exclude it
                    if ((dirInfo.Attributes.HasFlag(FileAttributes.Hidden)) == false)
                    {
                        vlist.Add(d);
                    }
                    else
                    {
                        _eventLogger.LogWarn("GetDirectories() skipping hidden folder {0}", d);
                    }
                }

                visibleDirs = vlist.ToArray();

            }
            catch (System.Exception exc)
            {
                _eventLogger.LogWarn("Exception caught when calling Directory.GetDirectories(\"{0}\"): {1}", dir, exc.ToString());
                SendFindSourcesErrorEvent("Exception caught when calling Directory.GetDirectories");
                return new string[0];
            }
            return visibleDirs;
        }

        private string[] GetFiles(string dir)
        {
            string[] rName = null;
            try
            {
                rName = Directory.GetFiles(dir, "*.*");
                if (rName == null)
                    rName = new string[0];
            }
            catch (System.Exception exc)
            {
                _eventLogger.LogWarn("Exception caught when calling Directory.GetDirectories(\"{0}\",\"*.*\"): {1}", dir, exc.ToString());
                SendFindSourcesErrorEvent("Exception caught when calling Directory.GetFiles");
                return new string[0];
            }
            return rName;
        }

        public static bool CheckExtension(string filename, ArrayList extensions, out bool isImage, GroupContext gc)
        {
            isImage = false;
            try
            {
                if (filename == null || filename.Length == 0)
                {
                    return false;
                }

                string ext = Path.GetExtension(filename);
                if (ext == null || ext.Length == 0)
                {
                    return false;
                }

                ext = ext.ToLower();

                // Caller checks for exclusions separately.

                // See if this is one of the valid extensions
                for (int i = 0; i < extensions.Count; ++i)
                {
                    if ((extensions[i] != null) && ((string)extensions[i] == ext))
                    {
                        isImage = IsImage(ext, gc);
                        return true;
                    }
                }
                // Did not find it in the list, return false.
            }
            catch (System.Exception exc)
            {
                LoggingHelper eventLogger = new LoggingHelper("GroupContext");
                eventLogger.LogErr("Exception caught in static CheckExtension for file \"{0}\": {1}", filename, exc.ToString());
                if (gc != null)
                    gc.SendFindSourcesErrorEvent("Exception caught when checking file extension");
            }
            return false;
        }

        public static bool IsImage(string ext, GroupContext gc)
        {
            try
            {
                if ((ext == null) || (ext.Length == 0))
                    return false;

                // First time in lets get the mapping from the resources registry
                if (_extIsImageTable == null)
                {
                    _extIsImageTable = new Hashtable();

                    // Get all the keys from our current configuration
                    string[] keyNames = Cfg.GetSubKeyNames(GroupSortAlgBase.FILE_EXTENSIONS_MAPPINGS_KEY);
                    foreach (string extKeyName in keyNames)
                    {
                        string extKey = extKeyName.ToLower();

                        string isImg = Cfg.GetString(GroupSortAlgBase.FILE_EXTENSIONS_MAPPINGS_KEY + "\\" + extKeyName, GroupSortAlgBase.FILE_TYPE, "");

                        _extIsImageTable[extKey] = (isImg == "image");
                    }
                }

                ext = ext.TrimStart(new char[] { '.' });

                if (!_extIsImageTable.ContainsKey(ext))
                {
                    LoggingHelper eventLogger = new LoggingHelper("GroupContext");
                    eventLogger.LogErr("The extention \"{0}\" was not in the {1} config information so it will be treated as non-image", ext, GroupSortAlgBase.FILE_EXTENSIONS_MAPPINGS_KEY);

                    _extIsImageTable[ext] = false;
                }
                return (bool)_extIsImageTable[ext];
            }
            catch (System.Exception exc)
            {
                LoggingHelper eventLogger = new LoggingHelper("GroupContext");
                eventLogger.LogErr("Exception caught IsImage when building extension list from {0} for extenion \"{1}\" : {2}",
                                    GroupSortAlgBase.FILE_CAPTURE_DATASTORE_PRIVATE + "\\" + GroupSortAlgBase.FILE_EXTENSIONS, ext, exc.ToString());
                if (gc != null)
                    gc.SendFindSourcesErrorEvent("Exception caught when checking if extension is an image extension");
                return false;
            }
        }

        protected void SendFindSourcesStartEvent()
        {
            SendFindSourcesEvent(FindSourcesEventArgs.FindSourcesEventType.FindSourcesStart, 0, null);
        }

        protected void SendFindSourcesErrorEvent(string errorDesc)
        {
            SendFindSourcesEvent(FindSourcesEventArgs.FindSourcesEventType.FindSourcesError, 0, errorDesc);
        }

        protected void SendFindSourcesProgressEvent(int progress)
        {
            // Only send progress less than 100%.  When FindSourcesComplete
            // is sent, set progress to 100% in one event.
            if ( progress < 100 )
            {
                SendFindSourcesEvent(FindSourcesEventArgs.FindSourcesEventType.FindSourcesProgress, progress, null);
            }
        }

        protected void SendFindSourcesCompleteEvent()
        {
            SendFindSourcesEvent(FindSourcesEventArgs.FindSourcesEventType.FindSourcesComplete, 100, null);
        }

        protected void SendFindSourcesEvent(FindSourcesEventArgs.FindSourcesEventType ev, int progress, string err)
        {
            if (FindSourcesEvent == null)
                return;  // Caller won't be notified of the event

            try
            {
                FindSourcesEventArgs e = new FindSourcesEventArgs();
                e._FindSourcesEventType = ev;
                e._progress = progress;
                e._error = err;
                e._numberOfSources = _sources.Count;
                FindSourcesEvent(this, e);
            }
            catch (Exception exc)
            {
                // do not rethrow since this is just event related
                _eventLogger.LogErr("GroupContext:SendFindSourcesEvent - Exception caught sending FindSourcesEvent of type " + ev.ToString() + " : " + exc.ToString());
            }
        }

        private void HandleSortEvent(Object sender, System.EventArgs args)
        {
            if (!(args is Velneto.RetailPlatform.Input.Sorting.SortEventArgs))
            {
                _eventLogger.LogErr("HandleSortEvent args parameter was not of type SortEventArgs");
                return;
            }

            if (((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._sortEventType == Velneto.RetailPlatform.Input.Sorting.SortEventArgs.SortEventType.SortingStart)
                return; // Just ignore it.

            if (((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._sortEventType == Velneto.RetailPlatform.Input.Sorting.SortEventArgs.SortEventType.SortingError)
            {
                _sortingErrReceived = true;
                _eventLogger.LogErr("HandleSortEvent received an error event : " + ((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._error);
            }
            else if (((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._sortEventType == Velneto.RetailPlatform.Input.Sorting.SortEventArgs.SortEventType.SortingProgress)
            {
                double sortCompletionPercentage = (double)_percentOfFileSortingWork * (((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._progress * 0.01);
                int overallprogress = (int)((double)_percentOfFileFindingWork + sortCompletionPercentage);
                SendFindSourcesProgressEvent(overallprogress);
            }
            else if (((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._sortEventType == Velneto.RetailPlatform.Input.Sorting.SortEventArgs.SortEventType.SortingComplete)
            {
                _sortDone.Set();
            }
            else
            {
                _eventLogger.LogErr("HandleSortEvent event is not supported : " + ((Velneto.RetailPlatform.Input.Sorting.SortEventArgs)args)._sortEventType.ToString());
            }
        }
    }
}
