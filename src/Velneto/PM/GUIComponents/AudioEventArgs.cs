using System;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The audio a kiosk form posts to itself to play (instead of its own AudioKey).
	/// </summary>
	public class AudioEventArgs : EventArgs
	{
		public string AudioKey { get; set; }
	}
}
