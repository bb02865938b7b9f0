/*
 * Maps remote album, photo and order responses onto album and photo objects. Each public operation
 * stores request values with SetStateData, runs a named method through DoMethod, and turns the XML
 * response into albums, photos or order XML; an XSLT is applied first when the response data names
 * one. Configuration under CfgBaseKey supplies the page size, index base and per-album limit, plus
 * virtual albums that each map an id to their own configuration subkey and method. GetAlbums
 * fetches real albums and merges virtual ones in; AddPhotosToAlbums and AddPhotosToAlbum then fill
 * albums page by page. Counts come back through out parameters and Total_* entries added to the
 * response data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.InternetConnector;
using Velneto.RetailPlatform.Media;


namespace Velneto.RetailPlatform.IPRConnector
{
    /// <summary>
    /// Photo connector built on InternetConnectorBase, whose Cfg, CfgBaseKey, state and DoMethod
    /// members drive every call here.
    /// </summary>
    public class IprConnectorBase : InternetConnectorBase, IIprConnectorPhoto
    {
        /// <summary>
        /// Page size kept as text because it is written directly into state data; callers run
        /// int.Parse on it, so a non-numeric configured value throws there.
        /// </summary>
        private const string _DEFAULT_NUMBER_ENTRIES_TO_GET = "50";
        /// <summary>
        /// "0" turns resolution filtering off: FilterOutResources and AddPhotosToAlbum act only on
        /// values above zero.
        /// </summary>
        private const string _DEFAULT_IMAGE_HIGH_RESOLUTION_LIMIT = "0";
        /// <summary>
        /// Any value of zero or less means no per-album limit, because AddPhotosToAlbum checks the
        /// limit only when it is above zero.
        /// </summary>
        private const int _DEFAULT_PHOTOS_PER_ALBUM_LIMIT = -1;
        private const String _CFG_VIRTUAL_ALBUM_KEY = "virtual_album_method";
        /// <summary>
        /// Built lazily on first use and never rebuilt, so configuration changes after that are not
        /// seen by this instance.
        /// </summary>
        private Dictionary<String, String> _cfgVirtualAlbumMethodKeys;
        /// <summary>
        /// Null until IsIprIpcProcess first runs; after that it holds the cached answer.
        /// </summary>
        private bool? _isIprIpcProcess;
        /// <summary>
        /// Maps each virtual album id to the name of the configuration subkey that defines it. That
        /// subkey name is also passed to DoMethod as the method name for the album's photos.
        /// </summary>
        protected Dictionary<String, String> CfgVirtualAlbumMethodKeys
        {
            get
            {
                if (_cfgVirtualAlbumMethodKeys == null)
                {
                    _cfgVirtualAlbumMethodKeys = new Dictionary<String, String>();
                    // Only subkeys that contain a virtual_album_method key count; the album id is
                    // read from that key's "id" value.
                    foreach (String cfgKey in Cfg.GetSubKeyNames(CfgBaseKey))
                    {
                        String methodCfgKey = CfgBaseKey + "\\" + cfgKey + "\\" + _CFG_VIRTUAL_ALBUM_KEY;
                        if (Cfg.KeyExists(methodCfgKey))
                        {
                            // Uses Add, so two subkeys declaring the same id make the first read
                            // of this property throw.
                            _cfgVirtualAlbumMethodKeys.Add(Cfg.GetString(methodCfgKey, "id"), cfgKey);
                        }
                    }
                }

                return _cfgVirtualAlbumMethodKeys;
            }
        }

        /// <summary>
        /// True only for ids configured as virtual albums; those albums take separate paths in the
        /// photo-loading methods.
        /// </summary>
        protected bool IsVirtualAlbumID(String albumId)
        {
            return CfgVirtualAlbumMethodKeys.Keys.Contains(albumId);
        }

		/// <summary>
		/// Offset added to the caller's entry index before it is sent. For example, entryIndex 0
		/// with a base of 1 sends "1" for services that count from one.
		/// </summary>
		protected virtual int EntryIndexBase
		{
			get
			{
				int value = 0;
				if(Cfg.ValueExists(CfgBaseKey, @"entry_index_base"))
				{
					value = Cfg.GetInt(CfgBaseKey, @"entry_index_base");
				}
				return value;
			}
		}
		
        protected virtual String NumberOfEntriesToGet
        {
            get
            {
                String value = _DEFAULT_NUMBER_ENTRIES_TO_GET;
                if(Cfg.ValueExists(CfgBaseKey, @"number_of_entries_to_get"))
                {
                    value = Cfg.GetString(CfgBaseKey, @"number_of_entries_to_get");
                }
                return value;
            }
        }

        /// <summary>
        /// -1 when entry max_photos_per_album is absent, so the limit check in AddPhotosToAlbum
        /// never fires.
        /// </summary>
        protected virtual int PhotosPerAlbumLimit
        {
            get
            {
                int value = _DEFAULT_PHOTOS_PER_ALBUM_LIMIT;
                if (Cfg.ValueExists(CfgBaseKey, @"max_photos_per_album"))
                {
                    value = Cfg.GetInt(CfgBaseKey, @"max_photos_per_album");
                }
                return value;
            }
        }

        /// <summary>
        /// Read from CfgBaseKeySettings rather than CfgBaseKey, unlike the other settings here.
        /// </summary>
        protected virtual String ImageHighResolutionLimit
        {
            get
            {
                String value = _DEFAULT_IMAGE_HIGH_RESOLUTION_LIMIT;
                if(Cfg.ValueExists(CfgBaseKeySettings, @"image_high_resolution_limit"))
                {
                    value = Cfg.GetString(CfgBaseKeySettings, @"image_high_resolution_limit");
                }
                return value;
            }
        }

        /// <summary>
        /// True when the current process name contains "IprIpc". In that case AddVirtualAlbums
        /// skips the MediaSupport title lookup.
        /// </summary>
        protected bool IsIprIpcProcess
        {
            get
            {
                if (_isIprIpcProcess == null)
                {
                    // The process name is read only once per instance, and the result is cached.
                    _isIprIpcProcess = Process.GetCurrentProcess().ProcessName.Contains("IprIpc");
                }

                return _isIprIpcProcess == null ? false : (bool)_isIprIpcProcess;
            }
        }

        /// <summary>
        /// Builds albums from the GetAlbums response and records the album total as
        /// Total_User_Albums in the response data. Returns null when there is no XML, without
        /// adding that entry.
        /// </summary>
        protected virtual IPhotoAlbum[] CreatePhotoAlbums(IInternetResponseData response)
        {
            String xml = "";
            
            if (response.Data.ContainsKey(@"XSLT_File_Name"))
            {
                // When XSLT_File_Name is present, the raw XML_Response is run through that
                // stylesheet first, so later parsing sees the transformed shape.
                xml = XmlTransformer.TransformXML((String)response.Data[@"XML_Response"], (String)response.Data[@"XSLT_File_Name"]);
            }
            else
            {
                xml = (String)response.Data[@"XML_Response"];
            }

            if(string.IsNullOrEmpty(xml))
            {
                Logger.LogWarning("IPRConnectorBase", "CreatePhotoAlbums", "xml is null or empty. Albums will not be created.");
                return null;
            }

            int total = 0;
            PhotoAlbum[] albums = null;
            // Load or parse failures are caught and logged; albums stays null and a total of 0 is
            // still recorded.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                // The reported total may exceed the albums in this page, because it is the count
                // the service returns, not the page length.
                String total_albums = XmlTransformer.GetSingleNodeInnerText(doc.DocumentElement, "total_albums");
                if (string.IsNullOrEmpty(total_albums) == false)
                {
                    int.TryParse(total_albums, out total);
                }

                albums = PhotoAlbum.CreatePhotoAlbumsFromXML(xml);
                Logger.LogDebug("IPRConnectorBase", "CreatePhotoAlbums", "albums.Length={0}", albums.Length);
                // A missing, unparsable or zero total_albums falls back to the number of parsed
                // albums. For example, an absent node with 12 albums records "12".
                if(total < 1)
                {
                    total = albums.Length;
                }
            }
            catch(Exception e)
            {
                Logger.LogWarning("IPRConnectorBase", "CreatePhotoAlbums", "XML doc failed to load: {0}", e.ToString());
            }
            // Uses Add, so the response data must not already hold Total_User_Albums.
            response.Data.Add("Total_User_Albums", total.ToString());
            return albums;
        }

        /// <summary>
        /// Convenience overload that discards the filtered-out count.
        /// </summary>
        protected virtual IPhoto[] CreatePhotosForAlbum(IPhotoAlbum album, IInternetResponseData response)
        {
            int total_filtered_out = 0;
            return CreatePhotosForAlbum(album, response, out total_filtered_out);
        }

        /// <summary>
        /// Builds photos from a single-album response. It records Total_Photos_In_Album and returns
        /// the service's total_filtered_out through the out parameter.
        /// </summary>
        protected virtual IPhoto[] CreatePhotosForAlbum(IPhotoAlbum album, IInternetResponseData response, out int totalFilteredOut)
        {
            totalFilteredOut = 0;

            String xml = "";

            if (response.Data.ContainsKey(@"XSLT_File_Name"))
            {
                xml = XmlTransformer.TransformXML((String)response.Data[@"XML_Response"], (String)response.Data[@"XSLT_File_Name"]);
            }
            else
            {
                xml = (String)response.Data[@"XML_Response"];
            }

            if (string.IsNullOrEmpty(xml))
            {
                Logger.LogWarning("IPRConnectorBase", "CreatePhotosForAlbum", "xml is null or empty. Photos will not be created.");
                return null;
            }

            XmlDocument doc = new XmlDocument();
            // Not wrapped in try, so malformed XML throws to the caller, unlike CreatePhotoAlbums.
            doc.LoadXml(xml);
            String total_photos = XmlTransformer.GetSingleNodeInnerText(doc.DocumentElement, "total_photos");
            int total = 0;
            if (string.IsNullOrEmpty(total_photos) == false)
            {
                int.TryParse(total_photos, out total);
            }
            String total_filteredOut = XmlTransformer.GetSingleNodeInnerText(doc.DocumentElement, "total_filtered_out");
            if (string.IsNullOrEmpty(total_filteredOut) == false)
            {
                // TryParse writes 0 on failure, so an unparsable total_filtered_out reports zero.
                int.TryParse(total_filteredOut, out totalFilteredOut);
            }

            System.Type photoResourceType = null;
            // AddPhotosToAlbum places an ActionCfgData here. Its ResourceType names the photo
            // resource class to create; when the name cannot be resolved, Type.GetType yields
            // null.
            if (response.Data.ContainsKey("ActionCfgData_Obj") && response.Data["ActionCfgData_Obj"] != null)
            {
                String resourceTypeStr = ((ActionCfgData)response.Data["ActionCfgData_Obj"]).ResourceType;
                if(string.IsNullOrEmpty(resourceTypeStr) == false)
                {
                    photoResourceType = System.Type.GetType(resourceTypeStr);
                }
            }
            var photos = Photo.CreatePhotos(xml, photoResourceType);
            if (photos == null || photos.Length == 0)
            {
                Logger.LogWarning("IPRConnectorBase", "CreatePhotosForAlbum", "Photo.CreatePhotos returned zero photos");
            }
            // As with albums, a missing or zero total_photos falls back to the length of the page
            // just parsed.
            if (total < 1)
            {
                total = photos.Length;
            }
            response.Data.Add("Total_Photos_In_Album", total.ToString());
            return photos;
        }

        /// <summary>
        /// Fills several real albums from one GetPhotosInMultipleAlbums response. Each album's
        /// photos are read from the album element whose id matches, and the summed photo count is
        /// stored as Total_Photos_In_Album.
        /// </summary>
        protected virtual void CreatePhotosForAlbums(List<IPhotoAlbum> albums, IInternetResponseData response)
        {
            String xml = "";
            if (response.Data.ContainsKey(@"XSLT_File_Name"))
            {
                xml = XmlTransformer.TransformXML((String)response.Data[@"XML_Response"], (String)response.Data[@"XSLT_File_Name"]);
            }
            else
            {
                xml = (String)response.Data[@"XML_Response"];
            }
            
            if(string.IsNullOrEmpty(xml))
            {
                Logger.LogWarning("IPRConnectorBase", "CreatePhotosForAlbums", "xml is null or empty. Photos will not be created.");
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            int totalCount = 0;
            foreach (IPhotoAlbum album in albums)
            {
                Logger.LogDebug("IPRConnectorBase", "CreatePhotosForAlbums", "album ID {0}", album.ID);
                // Virtual albums are not part of the batched request; AddPhotosToAlbums pages them
                // separately.
                if (IsVirtualAlbumID(album.ID))
                {
                    continue;
                }

                // The id goes into the XPath without quotes; for an ID of 42 the predicate is
                // id=42, a numeric comparison against the id element's text.
                var albumNode = doc.DocumentElement.SelectSingleNode(String.Format(@"/albums/album[id={0}]", album.ID));
                if (albumNode == null)
                {
                    // An album missing from the response still receives an empty photo array.
                    album.AddPhotos(new Photo[0]);
                    continue;
                }

                var photos = Photo.CreatePhotos(albumNode.SelectSingleNode(@"photos").OuterXml);
                if (photos != null)
                {
                    // Resolution filtering happens here for batched albums; for single albums it
                    // happens in AddPhotosToAlbum.
                    FilterOutResources(photos);
                    album.AddPhotos(photos);
                    totalCount = totalCount + photos.Length;
                }
            }
            response.Data.Add("Total_Photos_In_Album", totalCount.ToString());
        }

        /// <summary>
        /// Returns the real albums plus one album for each configured virtual id. A null input is
        /// treated as empty, and a failure in one virtual album is logged and skipped without
        /// stopping the others.
        /// </summary>
        protected virtual IPhotoAlbum[] AddVirtualAlbums(IPhotoAlbum[] albums)
        {
            if (albums == null)
            {
                albums = new IPhotoAlbum[0];
            }

            // Set by GetAlbums just before this runs; used as the owner of each generated album
            // and to choose the You/Friend title suffix.
            String albumOwnerId = GetStateValue("album_owner_id");
            var albumList = new List<IPhotoAlbum>(albums.ToList());
            foreach (String id in CfgVirtualAlbumMethodKeys.Keys)
            {
                try
                {
                    String cfgKey = CfgBaseKey + "\\" + CfgVirtualAlbumMethodKeys[id] + "\\" + _CFG_VIRTUAL_ALBUM_KEY;
                    IPhotoAlbum album = null;
                    // A configured creator type takes over construction entirely. It is created
                    // with its parameterless constructor and given its configuration key and this
                    // connector before CreateAlbum runs.
                    if (Cfg.ValueExists(cfgKey, "ivirtual_album_creator"))
                    {
                        String creatorTypeName = Cfg.GetString(cfgKey, "ivirtual_album_creator");
                        IVirtualAlbumCreator creator = (IVirtualAlbumCreator) System.Activator.CreateInstance(System.Type.GetType(creatorTypeName));
                        creator.VirtualAlbumCfgKey = cfgKey;
                        creator.Connector = this;
                        album = creator.CreateAlbum();
                    }
                    else
                    {
                        String title = Cfg.GetString(cfgKey, "title");
                        // Titles under the Who prefix gain "You" when the owner is empty, "me" or
                        // the current user, and "Friend" otherwise. For example, owner "me" gives
                        // "IPR.VirtualAlbum.Who.You".
                        if (!string.IsNullOrEmpty(title) &&  title.StartsWith("IPR.VirtualAlbum.Who."))
                        {
                            title += (string.IsNullOrEmpty(albumOwnerId)) || albumOwnerId.Equals("me") || albumOwnerId.Equals(CurrentUserID) ? "You" : "Friend";
                        }
                        try
                        {
                            if (IsIprIpcProcess == false)
                            { 
                                Logger.LogDebug("IPRConnectorBase", "AddVirtualAlbums", " this is NOT an IprIpc process, MediaSupport is available.");
                                //move the call into threadpool to avoid delay in retrieving virtual album titles
                                var wait = new AutoResetEvent(false);

                                // The lookup runs on a pool thread and waits at most 250 ms. If it
                                // has not finished, the title built so far is used for the album.
                                ThreadPool.QueueUserWorkItem(state =>
                                {
                                    title = MediaSupport.Instance.GetTextString(title);
                                    wait.Set();
                                });

                                if (!wait.WaitOne(250)) //waitone will return t/f after specific ms
                                {
                                    Logger.LogWarning("IPRConnectorBase", "AddVirtualAlbums", "MediaSupport is not available in this process.");
                                }
                            }
                            else
                            {
                                Logger.LogWarning("IPRConnectorBase", "AddVirtualAlbums", " this is an IprIpc process, MediaSupport is not available.");
                            }
                        }
                        catch (Exception mse)
                        {
                            StringBuilder desc = new StringBuilder();
                            desc.AppendLine("exception using MediaSupport.");
                            desc.AppendLine(mse.ToString());
                            Logger.LogWarning("IPRConnectorBase", "AddVirtualAlbums", desc.ToString());
                        }
                        // The album is built by wrapping id, title and owner_id in a one-album
                        // albums document. It then goes through the same XML parser as real albums
                        // and takes the first result.
                        album = PhotoAlbum.CreatePhotoAlbumsFromXML(new XElement("albums",
                                                                                new XElement("album",
                                                                                             new XElement("id", id),
                                                                                             new XElement("title", title),
                                                                                             new XElement("owner_id", albumOwnerId))).ToString())[0];
                    }

                    if (album == null)
                    {
                        continue;
                    }

                    // album_index places the album before the first real album, or earlier when
                    // the index falls within the leading virtual ones. With [V1, R1, R2] and index
                    // 3, the loop stops at R1 and inserts at 1, giving [V1, new, R1, R2].
                    if (Cfg.ValueExists(cfgKey, "album_index"))
                    {
                        int index = 0;
                        // If the loop ends without a break, because the list is empty or holds
                        // only virtual albums before the index, index stays 0 and the album goes
                        // first.
                        for (int index2 = 0; index2 < albumList.Count; index2++)
                        {
                            if (!IsVirtualAlbumID(albumList[index2].ID))
                            {
                                index = index2;
                                break;
                            }
                            if (index2 == Cfg.GetInt(cfgKey, "album_index"))
                            {
                                index = index2;
                                break;
                            }
                        }
                        albumList.Insert(index, album);
                    }
                    else
                    {
                        // Without album_index the virtual album goes after everything already in
                        // the list.
                        albumList.Add(album);
                    }
                }
                catch (Exception e)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendLine(String.Format("exception creating virtual album '{0}'.", (String.IsNullOrEmpty(id) ? String.Empty : id)));
                    message.Append(e);
                    Logger.LogError("IPRConnectorBase", "AddVirtualAlbums", message.ToString());
                }
            }

            return albumList.ToArray();
        }
        
        /// <summary>
        /// Marks, rather than removes, every resource whose height or width exceeds the limit. With
        /// a limit of 2048, a 3000x2000 resource is marked. A limit of zero or less, or a null
        /// array, leaves everything unchanged.
        /// </summary>
        protected virtual void FilterOutResources(IPhoto[] photos)
        {
            int highResLimit = int.Parse(ImageHighResolutionLimit);
            if (highResLimit > 0 && photos != null)
            {
                foreach (IPhoto photo in photos)
                {
                    for(int index = 0; index < photo.ResourceCount; index++)
                    {
                        // The cast requires every resource to be a PhotoResource; any other
                        // implementation throws InvalidCastException here.
                        PhotoResource pr = (PhotoResource)photo.GetResource(index);
                        if (pr.Height > highResLimit || pr.Width > highResLimit)
                        {
                            pr.IsFilteredOut = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the order XML, transformed when an XSLT is named, or null when it is empty.
        /// </summary>
        protected virtual String CreateOrder(IInternetResponseData response)
        {
            String xml = "";

            if (response.Data.ContainsKey(@"XSLT_File_Name"))
            {
                xml = XmlTransformer.TransformXML((String)response.Data[@"XML_Response"], (String)response.Data[@"XSLT_File_Name"]);
            }
            else
            {
                xml = (String)response.Data[@"XML_Response"];
            }
             
            if (string.IsNullOrEmpty(xml))
            {
                Logger.LogWarning("IPRConnectorBase", "CreateOrder", "xml is null or empty. Order will not be created.");
                return null;
            }
            return xml;
        }

        /// <summary>
        /// Parses order XML into a document. If loading fails, the error is logged and the document
        /// created before LoadXml is still returned.
        /// </summary>
        public XmlDocument CreateOrderFromXML(String orderXML)
        {
            XmlDocument doc = null;
            try
            {
                doc = new XmlDocument();
                doc.LoadXml(orderXML);
            }
            catch (Exception e)
            {
                Logger.LogWarning("IPRConnectorBase", "CreateOrderFromXML", "XML doc failed to load: {0}", e.ToString());
            }
            return doc;
        }

        #region IIprConnectorPhoto Members

        /// <summary>
        /// Passing a null user makes GetAlbums fall back to the current user.
        /// </summary>
        public virtual IInternetResponseData GetAlbums(int entryIndex, out int albumsRequested, out IPhotoAlbum[] albums)
        {
            return GetAlbums(null, entryIndex, out albumsRequested, out albums);
        }

        /// <summary>
        /// Fetches one page of albums for a user and then appends the virtual albums.
        /// albumsRequested starts at the configured page size and is raised to the final album
        /// count when that count is larger.
        /// </summary>
        public virtual IInternetResponseData GetAlbums(String userId, int entryIndex, out int albumsRequested, out IPhotoAlbum[] albums)
        {
            DateTime methodStart = DateTime.Now;
            albumsRequested = int.Parse(NumberOfEntriesToGet);
            albums = new IPhotoAlbum[0];

            String albumOwnerId = userId;
            // Owner is chosen in order: the userId argument, then CurrentUserID, then
            // default_album_owner_id from configuration.
            if (string.IsNullOrEmpty(albumOwnerId))
            {
                albumOwnerId = CurrentUserID;
                if(string.IsNullOrEmpty(albumOwnerId))
                {
                    if(Cfg.ValueExists(CfgBaseKey, @"default_album_owner_id"))
                    {
                        albumOwnerId = Cfg.GetString(CfgBaseKey, @"default_album_owner_id");
                    }
                }
            }
            // State values are stored before DoMethod is called; AddVirtualAlbums later reads
            // album_owner_id back from this state.
            SetStateData("album_owner_id", albumOwnerId);
            SetStateData("entry_index", (entryIndex + EntryIndexBase).ToString());
            SetStateData("number_of_entries", NumberOfEntriesToGet);
            IInternetResponseData response = DoMethod(@"GetAlbums", false);
            Logger.LogDebug("IPRConnectorBase", "GetAlbums", "response XML.{0}{1}", Environment.NewLine, response.Data.ContainsKey(@"XML_Response") ? (String)response.Data[@"XML_Response"] : @"[NONE]");

            // On a failed response albums stays empty, but the virtual albums are still added
            // below.
            if (response.ResponseError == Error.NoError)
            {
                albums = CreatePhotoAlbums(response);
            }

            albums = AddVirtualAlbums(albums);
            // For example, a page size of 50 with 48 real and 3 virtual albums returns 51 albums
            // and raises albumsRequested to 51.
            if (albumsRequested < albums.Length)
            {
                albumsRequested = albums.Length;
            }
            TimeSpan methodDuration = DateTime.Now - methodStart;
            Logger.LogInformation("IPRConnectorBase", "GetAlbums", "album count: {0}", albums.Length);
            // Only minutes, seconds and milliseconds are logged, so any hours in the duration are
            // dropped.
            Logger.LogInformation("IPRConnectorBase", "GetAlbums", "method duration: {0}:{1}.{2}", methodDuration.Minutes, methodDuration.Seconds, methodDuration.Milliseconds);
            return response;
        }

        /// <summary>
        /// Fills a list of albums in two ways. Virtual albums are paged one by one through
        /// AddPhotosToAlbum; real albums are batched into a single GetPhotosInMultipleAlbums call.
        /// Returns the batched response when one is made, else the last virtual album's response,
        /// or null for an empty list.
        /// </summary>
        public virtual IInternetResponseData AddPhotosToAlbums(int entryIndex, List<IPhotoAlbum> albums, out int photosRequested, out int photosReturned)
        {
            IInternetResponseData response = null;
            String id_list = null;

            photosRequested = int.Parse(NumberOfEntriesToGet);
            photosReturned = 0;
            
            foreach (IPhotoAlbum album in albums)
            {
                if (IsVirtualAlbumID(album.ID))
                {
                    int pageStart = entryIndex;
                    int photos_request;
                    int photos_returned;

                    // Paging stops at the first page returning fewer photos than requested.
                    // AddPhotosToAlbum forces that condition when the per-album limit is near.
                    while (true)
                    {
                        response = AddPhotosToAlbum(pageStart, album, out photos_request, out photos_returned);
                        // photosReturned counts only virtual-album photos; batched photos are
                        // counted in Total_Photos_In_Album instead.
                        photosReturned = photosReturned + photos_returned;

                        if (photos_returned < photos_request)
                        {
                            break;
                        }

                        pageStart = pageStart + photos_returned;
                    }
                }
                else
                {
                    // Builds a comma-separated id list, for example "12,15", sent as
                    // album_id_list.
                    id_list += (id_list == null) ? album.ID : ("," + album.ID);
                }
            }

            if (id_list != null)
            {
                SetStateData("album_id_list", id_list);
                response = DoMethod(@"GetPhotosInMultipleAlbums", false);
                if (response.ResponseError == Error.NoError)
                {
                    CreatePhotosForAlbums(albums, response);
                }
            }

            return response;
        }

        /// <summary>
        /// Convenience overload that discards the filtered-out count.
        /// </summary>
        public virtual IInternetResponseData AddPhotosToAlbum(int entryIndex, IPhotoAlbum album, out int photosRequested, out int photosReturned)
        {
            int totalPhotosFilteredOut = 0;
            return AddPhotosToAlbum(entryIndex, album, out photosRequested, out photosReturned, out totalPhotosFilteredOut);
        }

        /// <summary>
        /// Fetches one page of photos for an album and adds them to it. A virtual album uses its
        /// configured method; a real album uses GetPhotosInAlbum.
        /// </summary>
        public virtual IInternetResponseData AddPhotosToAlbum(int entryIndex, IPhotoAlbum album, out int photosRequested, out int photosReturned, out int totalPhotosFilteredOut)
        {
            photosRequested = int.Parse(NumberOfEntriesToGet);
            photosReturned = 0;
            totalPhotosFilteredOut = 0;

            SetStateData("entry_index", (entryIndex + EntryIndexBase).ToString());
            SetStateData("number_of_entries", NumberOfEntriesToGet);
            SetStateData("album_owner_id", album.OwnerID);
            SetStateData("album_id", album.ID);

            // The resolution limit is sent to the service only when it is active, that is above
            // zero.
            if (int.Parse(ImageHighResolutionLimit) > 0)
            {
                SetStateData("image_high_resolution_limit", ImageHighResolutionLimit);
            }

            IInternetResponseData response = null;
            var methodKey = IsVirtualAlbumID(album.ID) ? CfgVirtualAlbumMethodKeys[album.ID] : @"GetPhotosInAlbum";
            response = DoMethod(methodKey, false);
            Logger.LogDebug("IPRConnectorBase", "AddPhotosToAlbum", "response XML.{0}{1}", Environment.NewLine, response.Data.ContainsKey(@"XML_Response") ? (String)response.Data[@"XML_Response"] : @"[NONE]");

            if (response.ResponseError == Error.NoError)
            {
                // Set with the indexer so it replaces any earlier value. CreatePhotosForAlbum
                // reads this object to choose the photo resource type.
                response.Data[@"ActionCfgData_Obj"] = new ActionCfgData(State, CfgBaseKey, methodKey);
                IPhoto[] photos = CreatePhotosForAlbum(album, response, out totalPhotosFilteredOut);
                if (photos != null)
                {
                    FilterOutResources(photos);
                    photosReturned = photos.Length;
                    album.AddPhotos(photos);
                }
            }

            // Runs even after a failed call. The check uses the page size, not the photos just
            // added, so the limit is applied one page early. With limit 100, page size 50 and 60
            // photos held, 60 + 50 > 100 gives photosReturned 49, ending the paging loop.
            if (PhotosPerAlbumLimit > 0 && album.MediaCount + photosRequested > PhotosPerAlbumLimit)
            {
                photosReturned = photosRequested - 1;
            }

            return response;
        }

        /// <summary>
        /// Fetches the order file; orderXML stays null when the call fails or returns no XML.
        /// </summary>
        public virtual IInternetResponseData GetOrder(out String orderXML)
        {
            DateTime methodStart = DateTime.Now;
            orderXML = null;
            IInternetResponseData response = DoMethod(@"GetOrderFile", false);
            Logger.LogDebug("IPRConnectorBase", "GetOrder", "response XML.{0}{1}", Environment.NewLine, response.Data.ContainsKey(@"XML_Response") ? (String)response.Data[@"XML_Response"] : @"[NONE]");
            if (response.ResponseError == Error.NoError)
            {
                orderXML = CreateOrder(response);
            }
            TimeSpan methodDuration = DateTime.Now - methodStart;
            Logger.LogInformation("IPRConnectorBase", "GetOrder", "method duration: {0}:{1}.{2}", methodDuration.Minutes, methodDuration.Seconds, methodDuration.Milliseconds);
            return response;
        }

        /// <summary>
        /// Sends currency, revenue and the unfulfilled items list through the Results method. A
        /// failure is only logged, and no result is returned to the caller.
        /// </summary>
        public void Results(String currency, String revenue, String unfulfilledItemsList)
        {
            SetStateData("currency", currency);
            SetStateData("revenue", revenue);
            SetStateData("unfulfillables", unfulfilledItemsList);
            IInternetResponseData response = DoMethod(@"Results", false);
            if (response.ResponseError != Error.NoError)
            {
                Logger.LogError("IPRConnectorBase", "Results", "Failed: {0}", response.ResponseError.ToString());
            }
        }

        #endregion
    }
}
