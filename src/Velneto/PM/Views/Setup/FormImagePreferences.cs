/*
 * Declares what the image preferences form needs from its controller. That covers the colour
 * adjustment values and their bounds, index-based choices over two processing option lists, two
 * red-eye flags, and a SaveAllSettings call that commits the edits.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormImagePreferences.
	/// </summary>
	public class FormImagePreferences : SetupKioskFormBase
	{
		/// <summary>
		/// The `as` cast returns null when the attached controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}
		#region Interface
		public interface IController
		{
			int Blue { get; set; }
			int Red { get; set; }
			int Green { get; set; }
			int Brightness { get; set; }
			int Contrast { get; set; }

			int MinNumberIDPhotoColorAdjust { get; }
			int MaxNumberIDPhotoColorAdjust { get; }

			int ImageProcessingIndex { get; set; }
			int IDImageProcessingIndex { get; set; }
			string[] ImageProcessingOptions { get; }
			string[] IDImageProcessingOptions { get; }
			bool AutoRedeye { get; set; }
			bool IDAutoRedeye { get; set; }
			bool SaveAllSettings();
		}
		#endregion
	}
}
