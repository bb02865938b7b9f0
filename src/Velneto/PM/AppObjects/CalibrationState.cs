/*
 * Exposes fixed calibration state strings through one shared instance, created on first use, so
 * callers read them as instance properties.
 */
namespace Velneto.PM.AppObjects
{
	public sealed class CalibrationState
	{
		private static CalibrationState calibrationState = null;
		
		private CalibrationState() 
		{
			
		}

		public static CalibrationState Instance
		{
			get
			{
				// Built on the first read of Instance; every later read returns that same object.
				if (calibrationState == null)
				{
					calibrationState = new CalibrationState();
				}
				return calibrationState;
			}
		}
		

		public string CalStateUnknown
		{
			get { return "";}
		}

		public string CalStateSuccess
		{
			get { return "Success"; }
		}

		public string CalStateDefault
		{
			get { return "Default"; }
		}
	}
}
