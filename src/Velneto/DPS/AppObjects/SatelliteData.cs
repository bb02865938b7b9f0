namespace Velneto.DPS.AppObjects
{
    public class SatelliteData
    {
        public SatelliteData()
        {
        }

        public string WorkstationName
        {
            get;
            set;
        }

        public SatelliteDataStatus Status                           // see enum SatelliteDataStatus
        {
            get;
            set;
        }

        public string KNumber                                       // the K-number of the satellite
        {
            get;
            set;
        }

        public uint SlotNumber                                       // the slot number of the satellite
        {
            get;
            set;
        }
    }
}
