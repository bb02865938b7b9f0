using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// The DPS "simple mode" (a reduced order station with simple alerts): whether the station is set up for it
    /// (Cfg DPSSimpleMode Enabled) and whether the views show it now (SimpleModeOn, which a view may switch for a while).
    /// </summary>
    public class SimpleModeHelper
    {
        private static SimpleModeHelper _instance;
        private bool _simpleModeOn;

        private SimpleModeHelper()
        {
            _simpleModeOn = SimpleModeEnabled;
        }

        public static SimpleModeHelper Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SimpleModeHelper();
                return _instance;
            }
        }

        public bool SimpleModeEnabled
        {
            get { return Cfg.GetBool("DPSSimpleMode", "Enabled", false); }
        }

        public bool SimpleModeOn
        {
            get { return _simpleModeOn; }
            set { _simpleModeOn = value; }
        }
    }
}
