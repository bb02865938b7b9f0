using Velneto.RetailPlatform.SlotBroker.Threading;

namespace Velneto.RetailPlatform.SlotBroker
{
    public class SlotBrokerWork
    {
        // type of work this is
        private SlotBrokerWorkType _sbWorkType;

        // contains the wire protocol we've receieved
        private string _sbWorkData;

        /// <summary>
        /// SlotBrokerWork - empty ctor
        /// </summary>
        public SlotBrokerWork(){}

        /// <summary>
        /// WorkType - get/set the work type
        /// </summary>
        public SlotBrokerWorkType WorkType
        {
            get { return _sbWorkType; }
            set { _sbWorkType = value; }
        }

        /// <summary>
        /// WorkData - get/set the work data
        /// </summary>
        public string WorkData
        {
            get { return _sbWorkData; }
            set { _sbWorkData = value; }
        }
    }
}
