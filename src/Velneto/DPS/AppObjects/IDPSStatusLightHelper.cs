/*
 * Declares a contract that takes alarm raise and clear notifications and four order-presence
 * flags, and refreshes the status lights through UpdateStatusLights.
 */
using ALARMOBJECTSLib;

namespace Velneto.DPS.AppObjects
{
    public interface IDPSStatusLightHelper
    {
        void NotifyOfRaisedAlarm(IEpxAlarm alarmObj);

        void NotifyOfAlarmCleared(IEpxAlarm alarmObj);

        bool NetworkOrdersExist { get; set; }

        bool PreviewedOrderExists { get; set; }

        bool ActiveOrdersExist { get; set; }

        bool HeldOrdersExist { get; set; }

        void UpdateStatusLights();
    }
}
