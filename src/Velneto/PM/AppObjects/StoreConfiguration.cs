using System;
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The following classes are used to define the JSON format used to carry Store Configuration data.
    /// </summary>
    public class StoreConfiguration
    {
        public class EventSetting_t
        {
            public string EventType;
            public bool   Enabled;
            public bool   Notify;
            public string UserData;
            public System.DateTime modified;
        }

        public class StoreConfigurationData_t
        {
            public string StoreId;
            public List<EventSetting_t> EventSettings = new List<EventSetting_t>();
        }

        public class StoreConfigurationResponseData : StoreConfigurationData_t
        {
            public int ErrorCode;
            public string Message;
        }

        public class StoreConfigurationRequestData : StoreConfigurationData_t
        {
        }
    }
}
