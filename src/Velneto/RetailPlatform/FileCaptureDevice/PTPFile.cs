/*
 * Holds a string identifier and a creation timestamp in public, mutable fields.
 */
using System;

namespace Velneto.RetailPlatform.FileCaptureDevice {
    public class PTPFile
    {
        public DateTime creation;
        /// <summary>
        /// The only constructor overwrites this empty default.
        /// </summary>
        public String ID = "";
        public PTPFile(String uniqueID, DateTime creationDate)
        {
            ID = uniqueID;
            creation = creationDate;
        }

    }
}
