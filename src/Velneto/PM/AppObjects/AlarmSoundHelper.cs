namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's alarm sound (new-order and system alarms): the platform's alarm sound helper over the
    /// settings in AlarmSound\Settings, one for the whole kiosk.
    /// </summary>
    public class AlarmSoundHelper : Velneto.DPS.AppObjects.AlarmSoundHelper
    {
        private static readonly object _lock = new object();
        private static AlarmSoundHelper _instance;

        public AlarmSoundHelper(string strConfigKey)
            : base(strConfigKey)
        {
        }

        public static AlarmSoundHelper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new AlarmSoundHelper(@"AlarmSound\Settings");
                    }
                    return _instance;
                }
            }
        }
    }
}
