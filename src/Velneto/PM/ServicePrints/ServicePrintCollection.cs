using System;
using System.Collections;

namespace Velneto.PM.ServicePrints
{
    /// <summary>
    /// The kiosk's service prints by ServicePrintID. Initialize (re)reads them all from the settings; an id asked
    /// for before that is read when it is first asked for.
    /// </summary>
    public class ServicePrintCollection : DictionaryBase
    {
        /// <summary>
        /// Reads every service print (One to Ten) from the settings.
        /// </summary>
        public void Initialize()
        {
            Dictionary.Clear();
            foreach (ServicePrintID id in Enum.GetValues(typeof(ServicePrintID)))
            {
                if (id != ServicePrintID.NONE)
                    Dictionary[id] = new ServicePrint(id);
            }
        }

        public object this[ServicePrintID id]
        {
            get
            {
                if (id == ServicePrintID.NONE)
                    return null;
                if (!Dictionary.Contains(id))
                    Dictionary[id] = new ServicePrint(id);
                return Dictionary[id];
            }
            set { Dictionary[id] = value; }
        }

        public bool Contains(ServicePrintID id)
        {
            return Dictionary.Contains(id);
        }

        public ICollection Keys
        {
            get { return Dictionary.Keys; }
        }

        public ICollection Values
        {
            get { return Dictionary.Values; }
        }
    }
}
