using System.Collections.Generic;
using System.IO;

namespace Velneto.PM.DiskDrives
{
	/// <summary>
	/// The kiosk's hard disks, for the health checks' disk space report.
	/// </summary>
	public class DiskDrives
	{
		/// <summary>
		/// The root folders of the fixed (hard) disks that are ready.
		/// </summary>
		public static string[] PhysicalDrives
		{
			get
			{
				List<string> drives = new List<string>();
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.DriveType == DriveType.Fixed && drive.IsReady)
					{
						drives.Add(drive.RootDirectory.FullName);
					}
				}
				return drives.ToArray();
			}
		}
	}
}
