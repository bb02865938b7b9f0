using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// The settings of the ID photos whose biometric check the kiosk leaves to a manual adjustment: whether the
	/// retailer offers biometric ID photos (Cfg ManualBiometricIDPrivate BiometricIDEnabled), the service levels
	/// they can be ordered with (ServiceLevels, a comma list), and the store's choices (ManualBiometricIDValues:
	/// ManualAdjustEnabled, DefaultServiceLevel); the text key that names a service level.
	/// </summary>
	public sealed class ManualBiometricIDHelper
	{
		private const string ValuesKey = "ManualBiometricIDValues";
		private const string PrivateKey = "ManualBiometricIDPrivate";
		private static readonly ManualBiometricIDHelper _instance = new ManualBiometricIDHelper();

		private ManualBiometricIDHelper()
		{
		}

		public static ManualBiometricIDHelper Instance
		{
			get { return _instance; }
		}

		public bool BiometricIDEnabled
		{
			get { return Cfg.GetBool(PrivateKey, "BiometricIDEnabled", false); }
		}

		public bool ManualAdjustEnabled
		{
			get { return Cfg.GetBool(ValuesKey, "ManualAdjustEnabled", false); }
			set { Cfg.SetString(ValuesKey, "ManualAdjustEnabled", value ? "true" : "false"); }
		}

		/// <summary>The service levels biometric ID photos can be ordered with (1 when none is set).</summary>
		public List<int> BiometricServiceLevels
		{
			get
			{
				List<int> levels = new List<int>();
				foreach (string part in Cfg.GetString(PrivateKey, "ServiceLevels", "1").Split(','))
				{
					int level;
					if (int.TryParse(part.Trim(), out level) && !levels.Contains(level))
						levels.Add(level);
				}
				if (levels.Count == 0)
					levels.Add(1);
				return levels;
			}
		}

		/// <summary>The service level an ID photo order gets unless the customer picks another (the first offered when unset).</summary>
		public int DefaultServiceLevel
		{
			get { return Cfg.GetInt(ValuesKey, "DefaultServiceLevel", BiometricServiceLevels[0]); }
			set { Cfg.SetString(ValuesKey, "DefaultServiceLevel", value.ToString()); }
		}

		/// <summary>The text key that names a kiosk service level.</summary>
		public string KPKServiceLevelToString(int serviceLevel)
		{
			return "ManualBiometricID.ServiceLevel" + serviceLevel;
		}
	}
}
