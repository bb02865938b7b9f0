using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Alarm;
using ALARMOBJECTSLib;
using System.Xml.Serialization;


namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Entry struct for tracking individual active alarms
    /// </summary>
    class AlarmTrackingEntry : IEquatable<AlarmTrackingEntry>
    {

        #region Constructor
        /// <summary>
        /// Standard constructor
        /// </summary>
        public AlarmTrackingEntry()
        {
        }
        #endregion // Constructor

        #region Properties
        /// <summary>
        /// ID that is unique between all alarms -- It's the address of the alarm
        /// </summary>
        public int UniqueID { get; set; }

        /// <summary>
        /// Alarm Identifier
        /// </summary>
        public string AlarmID { get; set; }
        #endregion // Properties

        #region IEquatable
        /// <summary>
        /// Standard equality function
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(AlarmTrackingEntry other)
        {
            bool bEqual = false;

            if (other != null)
            {
                if ((this.AlarmID.Equals(other.AlarmID))
                    &&(this.UniqueID == other.UniqueID))
                {
                    bEqual = true;
                }
            }

            return bEqual;
        }
        #endregion // IEquatable

    }

}
