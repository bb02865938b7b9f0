/*
 * Applies the lab's order-release setting as the default upload schedule for lab output types,
 * through an upload service object created only when the "AnyLab" device is enabled. A lazily
 * created shared instance is reached through Instance. Each reset overload builds an array of
 * output-type names and passes it to the array overload. That overload picks a schedule type from
 * LabSettings and calls setDefaultSchedType once per name.
 */
using EKCGENERICUPLOADSERVICELib;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Summary description for GUSSupport.
    /// </summary>
    public class OmGUSSupport
    {
        public enum OutputTypes
        {
            DLS,
            BrilanixFrontier,
            Masterworld,
            Opccli,
            NoritsuQssNet,
            CT,
            CIS,
            BrilanixDIC,
            MFD
        }

        /// <summary>
        /// Entries follow the order of OutputTypes, because the single-type overload indexes this
        /// array with the enum's integer value.
        /// </summary>
        private string[] OutputTypesStrings = new string[] { "DLS", "BrilanixFrontier", "Masterworld", "Opccli", "NoritsuQssNet", "CT", "CIS", "BrilanixDIC", "MFD" };
        private IEkcUploadService m_us;
        private LoggingHelper _logger;
        private static OmGUSSupport _gusSupport;

        public OmGUSSupport()
        {
            _logger = new LoggingHelper("OmGUSSupport");

            if (EnablerManagement.EnablerManager.IsDeviceEnabled("AnyLab"))
            {
                try
                {
                    // If creation throws, m_us stays null, and later reset calls only log an error
                    // and return.
                    m_us = new EkcUploadServiceClass();
                }
                catch (System.Exception e)
                {
                    _logger.LogInfo("No GUSService. " + e);
                }
            }
            else
            {
                _logger.LogInfo("No Lab enabled.  No need to instantiate GUS");
            }
        }



        /// <summary>
        /// The first read creates the instance, and every later read returns that same object.
        /// </summary>
        public static OmGUSSupport Instance
        {
            get
            {
                if (_gusSupport == null)
                    _gusSupport = new OmGUSSupport();
                return _gusSupport;
            }
        }

        /************************************************
		 * 
		 * resetDefaultSchedType	June 2005
		 * 
		 * This was written to set the Default Sched Type for GUS with the settings the customer selected for Release.
		 * There is not a way to do these in the config file, because the gus service has to be stopped to set.
		 * 
		 * Note: This has a lot of risk.  We need to test twice the settings are set before the customer begins to use the Collector.
		 * 
		 * *************************************************/
        public void resetDefaultSchedType()
        {
            // Applies the release setting to all nine output types at once.
            resetDefaultSchedType(OutputTypesStrings);
        }

        /************************************************
		 * 
		 * resetDefaultSchedType	May 2006
		 * 
		 * Method overloads of resetDefaultSchedType for
		 * setting individual output types.
		 * 
		 * *************************************************/
        public void resetDefaultSchedType(OutputTypes outputType)
        {
            string[] types = new string[] { OutputTypesStrings[(int)outputType] };
            resetDefaultSchedType(types);
        }


        public void resetDefaultSchedType(string[] outputTypes)
        {
            if (m_us == null)
            {
                _logger.LogErr("GUSService was not started probably because a lab was not enabled.  This function should not be accessed");
                return;
            }

            try
            {
                // This default is kept when LabOptionOrderRelease matches none of the three cases
                // below.
                EkcRequestUploadScheduleType schedType = EkcRequestUploadScheduleType.E_SCHEDULE_RELEASE_IMMEDIATELY;

                switch (LabSettings.Instance.LabOptionOrderRelease)
                {
                    case "Release Immediately":
                        schedType = EkcRequestUploadScheduleType.E_SCHEDULE_RELEASE_IMMEDIATELY;
                        break;
                    case "Automatic Timed Release":
                        schedType = EkcRequestUploadScheduleType.E_SCHEDULE_RELEASE_DAILY;
                        break;
                    case "Hold For Manual Release":
                        schedType = EkcRequestUploadScheduleType.E_SCHEDULE_HOLD_FOR_RELEASE;
                        break;
                }

                // Each type is set on its own, and setDefaultSchedType catches its own errors, so
                // one failing type does not stop the rest.
                foreach (string outputType in outputTypes)
                {
                    setDefaultSchedType(outputType, schedType);
                }
            }
            catch (System.Exception e)
            {
                e.ToString();
            }

        }

        private void setDefaultSchedType(string outputType, EkcRequestUploadScheduleType schedType)
        {
            try
            {
                ((IEkcUploadConfig5)m_us).set_DefaultPerRequestScheduleType(outputType, schedType);
                // Only daily release needs a time of day, built as "HH:MM"; for example, hours 7
                // and minutes 5 give "07:05".
                if (schedType == EkcRequestUploadScheduleType.E_SCHEDULE_RELEASE_DAILY)
                {
                    string time = padTime(LabSettings.Instance.LabOptionReleaseHours) + ":" + padTime(LabSettings.Instance.LabOptionReleaseMinutes); ;
                    ((IEkcUploadConfig5)m_us).set_DefaultPerRequestScheduleDateTime(outputType, time);
                }
            }
            catch (System.Exception)
            {
                // The error is logged and the method returns normally, so the caller's loop moves
                // on to the next output type.
                _logger.LogErr("GM: supportUploadQueue: Exception setting default sched type  " + schedType);
            }
        }

        private string padTime(int time)
        {
            string ret = time.ToString();
            // Only one-digit values get a leading zero: 7 becomes "07", while 12 stays "12".
            if (ret.Length == 1)
                ret = "0" + ret;
            return ret;
        }
    }
}
