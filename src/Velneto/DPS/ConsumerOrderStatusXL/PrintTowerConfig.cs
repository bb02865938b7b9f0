using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.ConsumerOrderStatusXL
{
    /// <summary>
    /// The order status display's alert blinking (configuration set PrintTower): how long an order's border (an order
    /// that needs attention) or its message (one that needs immediate attention, or in error) stays on and off, in
    /// milliseconds; without settings, the blinking animation's own 2000 on / 1000 off.
    /// </summary>
    public class PrintTowerConfig
    {
        private const string CFG_SET = "PrintTower";
        private static readonly PrintTowerConfig _instance = new PrintTowerConfig();

        public static PrintTowerConfig Instance
        {
            get { return _instance; }
        }

        public int BorderAlertAnimationBlinkOnDurationMS
        {
            get { return Cfg.GetInt(CFG_SET, "BorderAlertAnimationBlinkOnDurationMS", 2000); }
        }

        public int BorderAlertAnimationBlinkOffDurationMS
        {
            get { return Cfg.GetInt(CFG_SET, "BorderAlertAnimationBlinkOffDurationMS", 1000); }
        }

        public int MessageAlertAnimationBlinkOnDurationMS
        {
            get { return Cfg.GetInt(CFG_SET, "MessageAlertAnimationBlinkOnDurationMS", 2000); }
        }

        public int MessageAlertAnimationBlinkOffDurationMS
        {
            get { return Cfg.GetInt(CFG_SET, "MessageAlertAnimationBlinkOffDurationMS", 1000); }
        }
    }
}
