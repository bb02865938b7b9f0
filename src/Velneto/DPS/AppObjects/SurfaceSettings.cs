namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Class to hold the surface finish selected.
	/// </summary>
	public class SurfaceSettings
	{
		private bool _bGlossy;
		private bool _bSatin;
		public SurfaceSettings()
		{}
		public bool GlossyFinish
		{
			get{return _bGlossy; }
			set{_bGlossy = value;}
		}

		public bool SatinFinish
		{
			get{return _bSatin; }
			set{_bSatin = value;}
		}
	}
}
