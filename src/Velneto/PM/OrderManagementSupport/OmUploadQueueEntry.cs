/*
 * Holds one queued order upload as a mutable record: integer state and request-type codes, error
 * details, order and customer identifiers, output data, release time and sheet counters. The
 * constants define the codes, and the two string arrays are indexed by those codes to give display
 * names. Status turns the state and request type into a media text key, or into localized text
 * that includes the release time for fixed-time requests. ErrorTag maps the error code through
 * configuration to localized text. Every setter except CurrentSheet stores its value unchecked, so
 * callers must keep the codes within the defined ranges.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using System;
using System.Data;
using System.Text;

namespace Velneto.PM.OrderManagementSupport
{
    #region class OmUploadQueueEntry
    /// <summary>
    /// Each OmUploadQueueEntry object represents one order to be uploaded to GUS
    /// </summary>
    public class OmUploadQueueEntry
    {
        #region Constants

        /// <summary>
        /// State codes 0 to 9 also serve as indexes into UQEntryStates, so the order of that array
        /// must match these values.
        /// </summary>
        public const int UQE_DEFINED = 0;
        public const int UQE_QUEUED = 1;
        public const int UQE_UPLOADED = 2;
        public const int UQE_FAILED = 3;
        public const int UQE_LIMBO = 4;
        public const int UQE_UPLOADING = 5;
        public const int UQE_CANCELING = 6;
        public const int UQE_CANCELLED = 7;
        public const int UQE_UNKNOWN = 8;
        public const int UQE_RETRYING = 9;

        /// <summary>
        /// Request-type codes 0 to 5 also serve as indexes into UQEntryRequestTypes, so the order
        /// of that array must match these values.
        /// </summary>
        public const int UQET_IMMEDIATE = 0;
        public const int UQET_FIXED_TIME = 1;
        public const int UQET_HOURLY = 2;
        public const int UQET_AGED_BASED = 3;
        public const int UQET_ONHOLD = 4;
        public const int UQET_UNKNOWN = 5;

        #endregion

        #region Local vars

        /// <summary>
        /// A new entry starts in UQE_UNKNOWN, which Status reports with its default key because
        /// that state has no case there.
        /// </summary>
        private int m_state = UQE_UNKNOWN;
        private uint m_errorCode;
        private bool m_errorFatal;
        /// <summary>
        /// A new entry starts as UQET_UNKNOWN; a queued entry of this type keeps the default Status
        /// key.
        /// </summary>
        private int m_requestType = UQET_UNKNOWN;
        private DateTime m_date;
        private uint m_errorComponent;
        private string m_orderID = "";
        /// <summary>
        /// This field has no initializer, so it is null until set, while the other string fields
        /// start as empty strings.
        /// </summary>
        private string m_errorSubComponent;
        private string m_customerID = "";
        private string m_outputType = "";
        private string m_outputContent = "";
        private DateTime m_releaseDate;
        private string m_fsProdCookie = "";
        private int m_sheets;
        /// <summary>
        /// Sheets are counted from 1, but the total starts at 0 until NumberOfSheets is set.
        /// </summary>
        private int m_currentSheet = 1;

        #endregion

        #region LoggingHelper
        /// <summary>
        /// Each access builds a new LoggingHelper instance.
        /// </summary>
        private LoggingHelper GetLoggingHelper
        {
            get { return new LoggingHelper("OmUploadQueueEntry"); }
        }
        #endregion

        #region UQEntryStates [ static array of string]
        /// <summary>
        /// This array is static and shared by all entries. Index it by a state constant, e.g.
        /// UQEntryStates[UQE_FAILED] gives "Job Failed"; a code outside 0 to 9 throws
        /// IndexOutOfRangeException.
        /// </summary>
        static public string[] UQEntryStates = { "Job Defined",     //UQE_DEFINED
	    		                                 "Job Queued",      //UQE_QUEUED	  
			                                     "Job Uploaded",    //UQE_UPLOADED
			                                     "Job Failed",      //UQE_FAILED
                                                 "Job Limbo",       //UQE_LIMBO
                                                 "Job Uploading",   //UQE_UPLOADING
                                                 "Job canceling",   //UQE_CANCELING
                                                 "Job canceled",    //UQE_CANCELLED					         
			                                     "Unknown",         //UQE_UNKNOWN
			                                     "Job retrying"     //UQE_RETRYING
	    		                               };
        #endregion

        #region UQEntryRequestTypes[ array of string]
        /// <summary>
        /// Unlike the state names, this is an instance field, so each entry allocates its own
        /// array; index it by a UQET_ constant.
        /// </summary>
        public string[] UQEntryRequestTypes = { "Immediate",    //UQET_IMMEDIATE
			                                    "Fixed Time",   //UQET_FIXED_TIME
			                                    "Hourly",       //UQET_HOURLY
			                                    "Age Based",    //UQET_AGED_BASED
			                                    "On Hold",      //UQET_ONHOLD
			                                    "Unknown"       //UQET_UNKNOWN
		                                      };
        #endregion

        #region Property CustomerID, OutputType, CreationDate, CurrentSheet, ErrorCode, ErrorComponent, OrderID, OutputContent, RequestType, NumberOfSheets
        public string CustomerID
        {
            get { return this.m_customerID; }
            set { this.m_customerID = value; }
        }

        public string OutputType
        {
            get { return this.m_outputType; }
            set { this.m_outputType = value; }
        }

        public DateTime CreationDate
        {
            get
            {
                return this.m_date;
            }

            set
            {
                this.m_date = value;
            }
        }

        public int CurrentSheet
        {
            get { return this.m_currentSheet; }
            // Zero or negative values are clamped to 1, e.g. setting 0 stores 1 and setting 3
            // stores 3. The value is not checked against NumberOfSheets.
            set { m_currentSheet = (value > 0) ? value : 1; }
        }

        #endregion

        #region Property ErrorCode, ErrorComponent

        public uint ErrorCode
        {
            get
            {
                return this.m_errorCode;
            }

            set
            {
                this.m_errorCode = value;
            }
        }

        public string ErrorTag
        {
            get
            {
                // An error code of 0 means no error, so the configuration lookup is skipped.
                if (m_errorCode == 0) return null;

                // The decimal form of the code is the key, e.g. code 42 looks up "42" in the
                // GUSErrorCode section.
                string tag = Cfg.GetString("OmAlarmMap\\GUSErrorCode", m_errorCode.ToString(), (string)null);
                if (tag == null || tag.Length == 0)
                {
                    // Codes with no mapping fall back to the section's "Otherwise" entry.
                    tag = Cfg.GetString("OmAlarmMap\\GUSErrorCode", "Otherwise", (string)null);
                }
                // Only a non-empty tag goes through the media text lookup. When both lookups miss,
                // the raw null or empty value is returned.
                if (tag != null && tag.Length > 0)
                {
                    tag = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(tag);
                }

                return tag;
            }
        }

        public uint ErrorComponent
        {
            get
            {
                return this.m_errorComponent;
            }

            set
            {
                this.m_errorComponent = value;
            }
        }

        #endregion

        #region Property OrderID, OutputContent, RequestType, NumberOfSheets, State, Status

        public string OrderID
        {
            get { return this.m_orderID; }
            set { this.m_orderID = value; }
        }

        public string OutputContent
        {
            get { return this.m_outputContent; }
            set { this.m_outputContent = value; }
        }

        public int RequestType
        {
            get { return this.m_requestType; }
            set { this.m_requestType = value; }
        }

        /// <summary>
        /// Not clamped, and 0 until set.
        /// </summary>
        public int NumberOfSheets
        {
            get { return this.m_sheets; }
            set { this.m_sheets = value; }
        }

        public int State
        {
            get { return this.m_state; }
            set { this.m_state = value; }
        }

        /// <summary>
        /// Most branches return an unresolved media key; only the fixed-time branch returns
        /// resolved text.
        /// </summary>
        public string Status
        {
            get
            {
                // This default covers DEFINED, UPLOADED, LIMBO, CANCELLED, UNKNOWN and any other
                // code. It also covers queued entries whose type is HOURLY, AGED_BASED or UNKNOWN.
                string result = "FormOmOrderQueueBase.UNKNOWN";
                try
                {
                    switch (m_state)
                    {
                        case UQE_UPLOADING:
                            // An upload in progress with a nonzero error code is shown as an error
                            // instead of sending.
                            result = ((m_errorCode == 0) ? "FormOmOrderQueueBase.Sending" : "FormOmOrderQueueBase.StatusError");
                            break;

                        // Retrying is shown to the user the same way as sending.
                        case UQE_RETRYING:
                            result = "FormOmOrderQueueBase.Sending";
                            break;

                        case UQE_QUEUED:
                            switch (m_requestType)
                            {
                                case UQET_IMMEDIATE: result = "FormOmOrderQueueBase.WaitingToSend"; break;
                                case UQET_ONHOLD: result = "FormOmOrderQueueBase.Hold"; break;
                                case UQET_FIXED_TIME:
                                    {
                                        // Only the minute is zero-padded, e.g. 9:05 gives min "5",
                                        // which becomes "05", producing "9:05". The hour is left
                                        // unpadded.
                                        string min = this.ReleaseDate.Minute.ToString();
                                        if (min.Length == 1) { min = "0" + min; }
                                        // The formatted time is substituted into the ReleaseAt
                                        // text.
                                        result = MediaSupport.Instance.GetTextStringSubst(
                                            "FormOmOrderQueueBase.ReleaseAt",
                                            new string[] { (this.ReleaseDate.Hour + ":" + min) });
                                    }
                                    break;
                            }
                            break;

                        case UQE_CANCELING:
                            result = "FormOmOrderQueueBase.Canceling";
                            break;

                        case UQE_FAILED:
                            result = "FormOmOrderQueueBase.StatusError";
                            break;
                    }
                }
                catch (Exception x)
                {
                    // Any exception, such as one from the media lookup, is logged as a warning,
                    // and the default or already-set key is returned.
                    GetLoggingHelper.LogWarn("Exception while getting the OrderStatus.  " + x.ToString());
                }
                return result;
            }
        }

        #endregion

        #region Property ReleaseDate, FSProductCookie

        /// <summary>
        /// Only Status reads this value, and only for fixed-time queued entries. If it is never
        /// set, it is DateTime.MinValue, which shows as "0:00".
        /// </summary>
        public DateTime ReleaseDate
        {
            get
            {
                return this.m_releaseDate;
            }

            set
            {
                this.m_releaseDate = value;
            }
        }

        public string FSProductCookie
        {
            get { return m_fsProdCookie; }
            set { this.m_fsProdCookie = value; }
        }

        #endregion

        #region Property ErrorSubComponent, isFatal

        public string ErrorSubComponent
        {
            get
            {
                return this.m_errorSubComponent;
            }

            set
            {
                this.m_errorSubComponent = value;
            }
        }

        public bool isFatal
        {
            get
            {
                return this.m_errorFatal;
            }
            set
            {
                this.m_errorFatal = value;
            }
        }

        #endregion
    }
    #endregion
}
