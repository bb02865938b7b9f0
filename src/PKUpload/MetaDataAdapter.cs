/*
 * Builds the upload service's ImageInfo record for one image file, with one builder for each of
 * the three service schemas (1.0, 1.1, 1.2). Each builder first fills every field with placeholder
 * defaults and fresh GUIDs. It then overwrites fields with whatever the image's user comment
 * supplies through RpUserCommentHelper, and finally lets non-empty values from the IEKCGenericInfo
 * object override the guest list (and, for 1.2, the purchased and vehicle IDs). As a side effect
 * the builders store the acquisition GUID and image number in this object's properties. Matching
 * LogResult overloads write a built record and the upload outcome to the log, and ImageIsModerated
 * reads the moderation flag from any of the three record types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PKUpload.UploadWSDL_1_0;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.RpUserCommentHelper;
using EKCGENERICINFOLib;

namespace PKUpload
{
    /// <summary>
    /// This class builds ImageInfo (data model) objects, containing all the
    /// metadata for an image that's to be uploaded.
    /// </summary>
    class MetaDataAdapter
    {
        /// <summary>
        /// Called without a null check by the moderation warnings, the LogResult overloads and the
        /// Get...Info helpers; only the builders' outer catch blocks and the image-size catch
        /// blocks test it for null.
        /// </summary>
        private Logger _logger;

        public MetaDataAdapter(Logger logger)
        {
            _logger = logger;
        }

        // Inputs:
        public string AcquisitionGuid { get; set; }
        /// <summary>
        /// Like AcquisitionGuid above, this is written only when the user comment supplies the
        /// value and is never cleared at the start of a build, so a value from an earlier image
        /// remains if the next image lacks it.
        /// </summary>
        public int ImageNumber { get; set; }

        /// <summary>
        /// True only when the record's flag character is '1'. The 1.0 schema calls the field
        /// ModerationFlag, while 1.1 and 1.2 call it Moderated. Any other object, including null,
        /// gives false.
        /// </summary>
        public bool ImageIsModerated(object info)
        {
            if (info is UploadWSDL_1_0.ImageInfo)
            {
                return ((UploadWSDL_1_0.ImageInfo)info).ModerationFlag == '1';
            }
            else if (info is UploadWSDL_1_1.ImageInfo)
            {
                return ((UploadWSDL_1_1.ImageInfo)info).Moderated == '1';
            }
            else if (info is UploadWSDL_1_2.ImageInfo)
            {
                return ((UploadWSDL_1_2.ImageInfo)info).Moderated == '1';
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a 1.0 record in three layers: defaults, then user-comment values, then
        /// generic-info guest IDs. Later layers win only where they have data. For example, with no
        /// guests in the comment and a GuestIds value of "A,B", PhotoPassIDList becomes ["A","B"];
        /// with neither, it stays ["LSTPHOTO"]. This version never reads the image dimensions, so
        /// both resolutions go out as 0.
        /// </summary>
        public PKUpload.UploadWSDL_1_0.ImageInfo CreateTestImageInfo_1_0(string fileName, IEKCGenericInfo genericInfo)
        {
            PKUpload.UploadWSDL_1_0.ImageInfo result = new PKUpload.UploadWSDL_1_0.ImageInfo();
            // AcqGuid may be replaced from the comment below, but ID keeps this random GUID in
            // every schema version.
            result.AcqGuid = Guid.NewGuid();
            result.AcqSourceCode = "NoSiteOp";
            result.CompressionType = "none";
            // Local current time stands in for the capture date when the comment has none.
            result.Date = DateTime.Now;
            result.CyteraImageID = "NoAcquisitionGUID";
            result.ID = Guid.NewGuid();
            result.LocationCode = "NoSystemLoc";
            result.MimeType = "image/jpg";
            result.ModerationFlag = '0';
            result.OPCode = "NoLabel";
            // This one-entry placeholder remains whenever neither the comment nor the generic info
            // yields a guest ID.
            result.PhotoPassIDList = new string[1] { "LSTPHOTO" };
            result.Property = "NoParkId";
            result.SubjectIDList = new string[0];
            result.SubLocationCode = "NoLocation";
            result.XResolution = 0;
            result.YResolution = 0;
            result.NotificationEmailAddress = "";

            try
            {
                RpUserCommentHelper reader = new RpUserCommentHelper();
                // When the comment can't be read, every comment field keeps its default, but the
                // generic-info step below still runs.
                if (reader.ReadInUserComment(fileName))
                {
                    if (reader.AcquisitionGUID.HasValue)
                    {
                        result.AcqGuid = reader.AcquisitionGUID.Value;
                        // CyteraImageID gets the GUID text without braces, while the
                        // AcquisitionGuid property gets the same text wrapped in "{" and "}".
                        result.CyteraImageID = reader.AcquisitionGUID.ToString();
                        this.AcquisitionGuid = "{" + reader.AcquisitionGUID.ToString() + "}";
                    }

                    if (reader.ImageNumber.HasValue)
                    {
                        this.ImageNumber = reader.ImageNumber.Value;
                    }

                    if (reader.AcquisitionSource != null)
                    {
                        result.AcqSourceCode = reader.AcquisitionSource;
                    }

                    if (reader.CaptureDateTime.HasValue)
                    {
                        result.Date = reader.CaptureDateTime.Value;
                    }

                    if (reader.Partner != null)
                    {
                        result.Property = reader.Partner;
                    }

                    if (reader.Venue != null)
                    {
                        result.LocationCode = reader.Venue;
                    }

                    if (reader.CaptureLocation != null)
                    {
                        result.SubLocationCode = reader.CaptureLocation;
                    }

                    if (reader.Moderated.HasValue)
                    {
                        // true maps to '1' and false to '0'; an absent value logs a warning and
                        // leaves the default '0'.
                        result.ModerationFlag = reader.Moderated.Value ? '1' : '0';
                    }
                    else
                    {
                        _logger.LogEvent(LogLevel.Warning, "UserComment does not contain moderation information for image " + fileName + ".");
                    }
                    // We don't support DonorName.

                    if (reader.Photographer != null)
                    {
                        result.OPCode = reader.Photographer;
                    }

                    // An empty guest list is ignored so the placeholder survives, whereas Subjects
                    // below is taken whenever it is non-null, even if it is empty.
                    if (reader.Guests != null && reader.Guests.Count > 0)
                    {
                        result.PhotoPassIDList = reader.Guests.ToArray();
                    }

                    if (reader.Subjects != null)
                    {
                        result.SubjectIDList = reader.Subjects.ToArray();
                    }

                    if (reader.GuestEmails != null && reader.GuestEmails.Count > 0)
                    {
                        // This schema has room for only one address, so only the first guest email
                        // is sent.
                        result.NotificationEmailAddress = reader.GuestEmails[0];
                    }
                }

                // Runs after the comment step, so a non-empty GuestIds value replaces any guests
                // taken from the comment.
                if (genericInfo != null)
                {
                    List<string> guestIDs = GetGuestInfo(genericInfo);
                    if (guestIDs.Count > 0)
                    {
                        result.PhotoPassIDList = guestIDs.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // Fields set before the failure keep their values, and the partly filled record is
                // still returned.
                if (_logger != null)
                    _logger.LogEvent(LogLevel.Error, "Error creating ImageInfo object: " + ex.Message);
            }

            return result;
        }
        
        /// <summary>
        /// Writes one Info entry listing the 1.0 record's fields and the upload outcome. The line
        /// labelled Acquisition GUID shows CyteraImageID. The outcome reads "Success" only when
        /// Succeeded equals true and "Failure" otherwise, followed by the result's message.
        /// </summary>
        public void LogResult(UploadResult result, PKUpload.UploadWSDL_1_0.ImageInfo info)
        {
            try
            {
                _logger.LogEvent(LogLevel.Info, string.Format("Upload contains the following metadata:" +
                    "\n\r" +
                    "\n\tAcquisition GUID\t  = {0}" + 
                    "\r\n\tAcquisition Source = {1}" +
                    "\r\n\tDate               = {2}" +
                    "\r\n\tLocation           = {3}" +
                    "\r\n\tModerationFlag     = {4}" +
                    "\r\n\tOPCode             = {5}" +
                    "\r\n\tProperty           = {6}" +
                    "\r\n\tX Resolution       = {7}" +
                    "\r\n\tY Resolution       = {8}" +
                    "\r\n\tEmail Address      = {9}" +
                    "\r\n\tUpload Result      = {10}" +
                    "\r\n\t {11}",
                    info.CyteraImageID,
                    info.AcqSourceCode,
                    info.Date,
                    info.LocationCode,
                    info.ModerationFlag,
                    info.OPCode,
                    info.Property,
                    info.XResolution,
                    info.YResolution,
                    info.NotificationEmailAddress,
                    (result.Succeeded == true ? "Success" : "Failure"),
                    result.Message));
            }
            catch (Exception)
            {
                // If building the message throws, a short fallback entry is written instead.
                _logger.LogEvent(LogLevel.Info, "Upload contains the following metadata:\nError parsing metadata");
            }

        }

        /// <summary>
        /// Same three-layer build as the 1.0 version, but for the richer 1.1 schema. It adds
        /// download date, station, event, group, scoring, name and creative-content fields, and
        /// keeps every guest email instead of only the first. After a successful comment read, it
        /// also reads the pixel width and height from the file.
        /// </summary>
        public PKUpload.UploadWSDL_1_1.ImageInfo CreateTestImageInfo_1_1(string fileName, IEKCGenericInfo genericInfo)
        {
            PKUpload.UploadWSDL_1_1.ImageInfo result = new PKUpload.UploadWSDL_1_1.ImageInfo();
            result.AcquisitionGUID = Guid.NewGuid();
            result.AcquisitionSource = "NoSiteOp";
            result.CompressionType = "none";
            result.CaptureDateTime = DateTime.Now;
            // Both dates default to the local current time; each is replaced separately if the
            // comment has it.
            result.DownloadDateTime = DateTime.Now;
            result.ID = Guid.NewGuid();
            // In this schema the image number is text, so this placeholder string stands until the
            // comment supplies a number.
            result.ImageNumber = "NoImageNumber";
            result.Venue = "NoSystemLoc";
            result.MimeType = "image/jpg";
            result.Moderated = '0';
            result.Photographer = "NoLabel";
            result.Guests = new string[1] { "LSTPHOTO" };
            result.Partner = "NoParkId";
            result.Subjects = new string[0];
            result.CaptureLocation = "NoLocation";
            result.XResolution = 0;
            result.YResolution = 0;
            result.MediumXResolution = 0;
            result.MediumYResolution = 0;
            result.GuestEmails = new string[0];
            result.Station = "NoStation";
            result.Groups = new string[0];
            result.Event = "NoEventID";
            result.EventCategory = "NoEventCategory";
            result.CreativeContents = new string[0];
            result.ScoringData = new string[0];
            result.GuestNames = new string[0];
            result.RoyaltyNames = new string[0];

            try
            {
                RpUserCommentHelper reader = new RpUserCommentHelper();
                if (reader.ReadInUserComment(fileName))
                {
                    if (reader.AcquisitionGUID.HasValue)
                    {
                        result.AcquisitionGUID = reader.AcquisitionGUID.Value;
                        this.AcquisitionGuid = "{" + reader.AcquisitionGUID.ToString() + "}";
                    }

                    if (reader.ImageNumber.HasValue)
                    {
                        // The nullable number is formatted as plain digits, e.g. 42 becomes "42",
                        // while the property keeps the integer.
                        result.ImageNumber = reader.ImageNumber.ToString();
                        this.ImageNumber = reader.ImageNumber.Value;
                    }

                    if (reader.AcquisitionSource != null)
                    {
                        result.AcquisitionSource = reader.AcquisitionSource;
                    }

                    if (reader.CaptureDateTime.HasValue)
                    {
                        result.CaptureDateTime = reader.CaptureDateTime.Value;
                    }

                    if (reader.DownloadDateTime.HasValue)
                    {
                        result.DownloadDateTime = reader.DownloadDateTime.Value;
                    }

                    if (reader.CaptureLocation != null)
                    {
                        result.CaptureLocation = reader.CaptureLocation;
                    }

                    if (reader.Moderated.HasValue)
                    {
                        result.Moderated = reader.Moderated.Value ? '1' : '0';
                    }
                    else
                    {
                        // The warning is the only trace of a missing flag; the record still goes
                        // out with the default '0'.
                        _logger.LogEvent(LogLevel.Warning, "UserComment does not contain moderation information for image " + fileName + ".");
                    }
                    // We don't support DonorName.

                    if (reader.Photographer != null)
                    {
                        result.Photographer = reader.Photographer;
                    }

                    if (reader.Guests != null && reader.Guests.Count > 0)
                    {
                        result.Guests = reader.Guests.ToArray();
                    }

                    if (reader.Venue != null)
                    {
                        result.Venue = reader.Venue;
                    }

                    if (reader.Partner != null)
                    {
                        result.Partner = reader.Partner;
                    }

                    if (reader.Subjects != null && reader.Subjects.Count > 0)
                    {
                        result.Subjects = reader.Subjects.ToArray();
                    }

                    if (reader.GuestEmails != null && reader.GuestEmails.Count > 0)
                    {
                        result.GuestEmails = reader.GuestEmails.ToArray();
                    }

                    if (reader.ScoringData != null && reader.ScoringData.Count > 0)
                    {
                        result.ScoringData = reader.ScoringData.ToArray();
                    }

                    if (reader.GuestNames != null && reader.GuestNames.Count > 0)
                    {
                        result.GuestNames = reader.GuestNames.ToArray();
                    }

                    if (reader.RoyaltyNames != null && reader.RoyaltyNames.Count > 0)
                    {
                        result.RoyaltyNames = reader.RoyaltyNames.ToArray();
                    }

                    if (reader.Station != null)
                    {
                        result.Station = reader.Station;
                    }

                    if (reader.Event != null)
                    {
                        result.Event = reader.Event;
                    }

                    if (reader.EventCategory != null)
                    {
                        result.EventCategory = reader.EventCategory;
                    }

                    if (reader.Groups != null && reader.Groups.Count > 0)
                    {
                        result.Groups = reader.Groups.ToArray();
                    }

                    if (reader.CreativeContents != null && reader.CreativeContents.Count > 0)
                    {
                        result.CreativeContents = reader.CreativeContents.ToArray();
                    }

                    // A file that can't be decoded as an image only logs an error and leaves 0 by
                    // 0. The inner catch keeps that failure from reaching the outer catch, so the
                    // comment fields already set are kept either way.
                    try
                    {
                        Image theImage = Image.FromFile(fileName);
                        result.XResolution = theImage.Width;
                        result.YResolution = theImage.Height;
                        // Image.FromFile keeps the file open until the image is disposed, so
                        // disposing here releases it for the upload.
                        theImage.Dispose();
                        theImage = null;
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogEvent(LogLevel.Error, "Error finding image size: " + ex.Message);
                        }
                    }
                }

                // As in 1.0, non-empty generic-info guest IDs replace the comment's guests.
                if (genericInfo != null)
                {
                    List<string> guestIDs = GetGuestInfo(genericInfo);
                    if (guestIDs.Count > 0)
                    {
                        result.Guests = guestIDs.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_logger != null)
                    _logger.LogEvent(LogLevel.Error, "Error creating ImageInfo object: " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Logs the 1.1 record. Location shows CaptureLocation and Venue is listed separately.
        /// Subjects, groups, scoring data, guest and royalty names, and creative contents are not
        /// part of the entry.
        /// </summary>
        public void LogResult(UploadResult result, PKUpload.UploadWSDL_1_1.ImageInfo info)
        {
            try
            {
                _logger.LogEvent(LogLevel.Info, string.Format("Upload contains the following metadata:" +
                    "\n\r" +
                    "\n\tAcquisition GUID\t  = {0}" +
                    "\r\n\tAcquisition Source = {1}" +
                    "\r\n\tCapture Date       = {2}" +
                    "\r\n\tDownload Date      = {3}" +
                    "\r\n\tImage Number       = {4}" +
                    "\r\n\tLocation           = {5}" +
                    "\r\n\tModeration Flag    = {6}" +
                    "\r\n\tPhotographer       = {7}" +
                    "\r\n\tVenue              = {8}" +
                    "\r\n\tStation            = {9}" +
                    "\r\n\tPartner            = {10}" +
                    "\r\n\tEvent              = {11}" +
                    "\r\n\tEvent Category     = {12}" +
                    "\r\n\tX Resolution       = {13}" +
                    "\r\n\tY Resolution       = {14}" +
                    "\r\n\tEmail Address      = {15}" +
                    "\r\n\tUpload Result      = {16}" +
                    "\r\n\t {17}",
                    info.AcquisitionGUID.ToString(),
                    info.AcquisitionSource,
                    info.CaptureDateTime,
                    info.DownloadDateTime,
                    info.ImageNumber,
                    info.CaptureLocation,
                    info.Moderated,
                    info.Photographer,
                    info.Venue,
                    info.Station,
                    info.Partner,
                    info.Event,
                    info.EventCategory,
                    info.XResolution,
                    info.YResolution,
                    info.GuestEmails,
                    (result.Succeeded == true ? "Success" : "Failure"),
                    result.Message));
            }
            catch (Exception)
            {
                _logger.LogEvent(LogLevel.Info, "Upload contains the following metadata:\nError parsing metadata");
            }

        }

        /// <summary>
        /// Extends the 1.1 build with the 1.2 schema's vehicle, purchased and geolocation fields.
        /// Generic info may override three things here: guests, purchased IDs and vehicle ID. Image
        /// dimensions are read the same way, after a successful comment read.
        /// </summary>
        public PKUpload.UploadWSDL_1_2.ImageInfo CreateTestImageInfo_1_2(string fileName, IEKCGenericInfo genericInfo)
        {
            PKUpload.UploadWSDL_1_2.ImageInfo result = new PKUpload.UploadWSDL_1_2.ImageInfo();
            result.AcquisitionGUID = Guid.NewGuid();
            result.AcquisitionSource = "NoSiteOp";
            result.CompressionType = "none";
            result.CaptureDateTime = DateTime.Now;
            result.DownloadDateTime = DateTime.Now;
            result.ID = Guid.NewGuid();
            result.ImageNumber = "NoImageNumber";
            result.Venue = "NoSystemLoc";
            result.MimeType = "image/jpg";
            result.Moderated = '0';
            result.Photographer = "NoLabel";
            result.Guests = new string[1] { "LSTPHOTO" };
            result.Partner = "NoParkId";
            result.Subjects = new string[0];
            result.CaptureLocation = "NoLocation";
            result.XResolution = 0;
            result.YResolution = 0;
            result.MediumXResolution = 0;
            result.MediumYResolution = 0;
            result.GuestEmails = new string[0];
            result.Station = "NoStation";
            result.Groups = new string[0];
            result.Event = "NoEventID";
            result.EventCategory = "NoEventCategory";
            result.CreativeContents = new string[0];
            result.ScoringData = new string[0];
            result.GuestNames = new string[0];
            result.RoyaltyNames = new string[0];
            // New 1.2 fields default to empty strings, an empty array and zero coordinates.
            result.VehicleID = "";
            result.Purchased = new string[0];
            result.geoLocation = "";
            result.geoLongitude = 0;
            result.geoLatitude = 0;

            try
            {
                RpUserCommentHelper reader = new RpUserCommentHelper();
                if (reader.ReadInUserComment(fileName))
                {
                    if (reader.AcquisitionGUID.HasValue)
                    {
                        result.AcquisitionGUID = reader.AcquisitionGUID.Value;
                        this.AcquisitionGuid = "{" + reader.AcquisitionGUID.ToString() + "}";
                    }

                    if (reader.ImageNumber.HasValue)
                    {
                        result.ImageNumber = reader.ImageNumber.ToString();
                        this.ImageNumber = reader.ImageNumber.Value;
                    }

                    if (reader.AcquisitionSource != null)
                    {
                        result.AcquisitionSource = reader.AcquisitionSource;
                    }

                    if (reader.CaptureDateTime.HasValue)
                    {
                        result.CaptureDateTime = reader.CaptureDateTime.Value;
                    }

                    if (reader.DownloadDateTime.HasValue)
                    {
                        result.DownloadDateTime = reader.DownloadDateTime.Value;
                    }

                    if (reader.CaptureLocation != null)
                    {
                        result.CaptureLocation = reader.CaptureLocation;
                    }

                    if (reader.Moderated.HasValue)
                    {
                        result.Moderated = reader.Moderated.Value ? '1' : '0';
                    }
                    else
                    {
                        _logger.LogEvent(LogLevel.Warning, "UserComment does not contain moderation information for image " + fileName + ".");
                    }
                    // We don't support DonorName.

                    if (reader.Photographer != null)
                    {
                        result.Photographer = reader.Photographer;
                    }

                    if (reader.Guests != null && reader.Guests.Count > 0)
                    {
                        result.Guests = reader.Guests.ToArray();
                    }

                    if (reader.Venue != null)
                    {
                        result.Venue = reader.Venue;
                    }

                    if (reader.Partner != null)
                    {
                        result.Partner = reader.Partner;
                    }

                    if (reader.Subjects != null && reader.Subjects.Count > 0)
                    {
                        result.Subjects = reader.Subjects.ToArray();
                    }

                    if (reader.GuestEmails != null && reader.GuestEmails.Count > 0)
                    {
                        result.GuestEmails = reader.GuestEmails.ToArray();
                    }

                    if (reader.ScoringData != null && reader.ScoringData.Count > 0)
                    {
                        result.ScoringData = reader.ScoringData.ToArray();
                    }

                    if (reader.GuestNames != null && reader.GuestNames.Count > 0)
                    {
                        result.GuestNames = reader.GuestNames.ToArray();
                    }

                    if (reader.RoyaltyNames != null && reader.RoyaltyNames.Count > 0)
                    {
                        result.RoyaltyNames = reader.RoyaltyNames.ToArray();
                    }

                    if (reader.Station != null)
                    {
                        result.Station = reader.Station;
                    }

                    if (reader.Event != null)
                    {
                        result.Event = reader.Event;
                    }

                    if (reader.EventCategory != null)
                    {
                        result.EventCategory = reader.EventCategory;
                    }

                    if (reader.Groups != null && reader.Groups.Count > 0)
                    {
                        result.Groups = reader.Groups.ToArray();
                    }

                    if (reader.CreativeContents != null && reader.CreativeContents.Count > 0)
                    {
                        result.CreativeContents = reader.CreativeContents.ToArray();
                    }

                    if (reader.Vehicle != null)
                    {
                        result.VehicleID = reader.Vehicle;
                    }

                    if (reader.Purchased != null && reader.Purchased.Count > 0)
                    {
                        result.Purchased = reader.Purchased.ToArray();
                    }

                    if (reader.GeoLocation != null)
                    {
                        result.geoLocation = reader.GeoLocation;
                    }

                    if (reader.GeoLongitude.HasValue)
                    {
                        // The HasValue test has already passed, so the fallback to 0 is never used
                        // here; a missing coordinate keeps the 0 default.
                        result.geoLongitude = reader.GeoLongitude ?? 0;
                    }
                    if (reader.GeoLatitude.HasValue)
                    {
                        result.geoLatitude = reader.GeoLatitude ?? 0;
                    }

                    try
                    {
                        Image theImage = Image.FromFile(fileName);
                        result.XResolution = theImage.Width;
                        result.YResolution = theImage.Height;
                        theImage.Dispose();
                        theImage = null;
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogEvent(LogLevel.Error, "Error finding image size: " + ex.Message);
                        }
                    }
                }

                // Each of the three generic-info values replaces the comment's value only when
                // non-empty. They are read in this order: guests, purchased, vehicle.
                if (genericInfo != null)
                {
                    List<string> guestIDs = GetGuestInfo(genericInfo);
                    if (guestIDs.Count > 0)
                    {
                        result.Guests = guestIDs.ToArray();
                    }

                    List<string> purchasedIDs = GetPurchasedInfo(genericInfo);
                    if (purchasedIDs.Count > 0)
                    {
                        result.Purchased = purchasedIDs.ToArray();
                    }

                    string vehicleID = GetVehicleInfo(genericInfo);
                    // A whitespace-only vehicle ID, such as "  ", is treated as absent and leaves
                    // the comment's value.
                    if (!string.IsNullOrWhiteSpace(vehicleID))
                    {
                        result.VehicleID = vehicleID;
                    }
                }
            }
            catch (Exception ex)
            {
                if (_logger != null)
                    _logger.LogEvent(LogLevel.Error, "Error creating ImageInfo object: " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same layout as the 1.1 log entry; the vehicle, purchased and geolocation fields are not
        /// logged.
        /// </summary>
        public void LogResult(UploadResult result, PKUpload.UploadWSDL_1_2.ImageInfo info)
        {
            try
            {
                _logger.LogEvent(LogLevel.Info, string.Format("Upload contains the following metadata:" +
                    "\n\r" +
                    "\n\tAcquisition GUID\t  = {0}" +
                    "\r\n\tAcquisition Source = {1}" +
                    "\r\n\tCapture Date       = {2}" +
                    "\r\n\tDownload Date      = {3}" +
                    "\r\n\tImage Number       = {4}" +
                    "\r\n\tLocation           = {5}" +
                    "\r\n\tModeration Flag    = {6}" +
                    "\r\n\tPhotographer       = {7}" +
                    "\r\n\tVenue              = {8}" +
                    "\r\n\tStation            = {9}" +
                    "\r\n\tPartner            = {10}" +
                    "\r\n\tEvent              = {11}" +
                    "\r\n\tEvent Category     = {12}" +
                    "\r\n\tX Resolution       = {13}" +
                    "\r\n\tY Resolution       = {14}" +
                    "\r\n\tEmail Address      = {15}" +
                    "\r\n\tUpload Result      = {16}" +
                    "\r\n\t {17}",
                    info.AcquisitionGUID.ToString(),
                    info.AcquisitionSource,
                    info.CaptureDateTime,
                    info.DownloadDateTime,
                    info.ImageNumber,
                    info.CaptureLocation,
                    info.Moderated,
                    info.Photographer,
                    info.Venue,
                    info.Station,
                    info.Partner,
                    info.Event,
                    info.EventCategory,
                    info.XResolution,
                    info.YResolution,
                    info.GuestEmails,
                    (result.Succeeded == true ? "Success" : "Failure"),
                    result.Message));
            }
            catch (Exception)
            {
                _logger.LogEvent(LogLevel.Info, "Upload contains the following metadata:\nError parsing metadata");
            }

        }

        /// <summary>
        /// Reads the GuestIds entry and splits it on commas without trimming or dropping blanks.
        /// For example, "A, B,,C" gives ["A"," B","","C"]. A missing, empty or non-string value
        /// yields an empty list, and an exception is logged as a warning and also yields an empty
        /// list.
        /// </summary>
        private List<string> GetGuestInfo(IEKCGenericInfo genericInfo)
        {
            List<string> guestIDs = new List<string>();

            try
            {
                object guestIDsObj = genericInfo.GetValue("GuestIds");
                if (!string.IsNullOrEmpty(guestIDsObj as string))
                {
                    guestIDs = new List<string>(((string)guestIDsObj).Split(','));
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent(LogLevel.Warning, "Error parsing guest ids from generic info:\n" + ex.ToString());
            }

            return guestIDs;
        }

        /// <summary>
        /// Same parsing as GetGuestInfo, but for the Purchased entry.
        /// </summary>
        private List<string> GetPurchasedInfo(IEKCGenericInfo genericInfo)
        {
            List<string> guestIDs = new List<string>();

            try
            {
                object guestIDsObj = genericInfo.GetValue("Purchased");
                if (!string.IsNullOrEmpty(guestIDsObj as string))
                {
                    guestIDs = new List<string>(((string)guestIDsObj).Split(','));
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent(LogLevel.Warning, "Error parsing purchased ids from generic info:\n" + ex.ToString());
            }

            return guestIDs;
        }

        /// <summary>
        /// Returns the VehicleIds entry as one unsplit string, so "V1,V2" stays a single ID.
        /// Missing, empty or non-string values give an empty string.
        /// </summary>
        private string GetVehicleInfo(IEKCGenericInfo genericInfo)
        {
            string vehicleID = "";

            try
            {
                object vehicleIDObj = genericInfo.GetValue("VehicleIds");
                if (!string.IsNullOrEmpty(vehicleIDObj as string))
                {
                    vehicleID = (string)vehicleIDObj;
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent(LogLevel.Warning, "Error parsing vehicle ids from generic info:\n" + ex.ToString());
            }

            return vehicleID;
        }
    }
}
