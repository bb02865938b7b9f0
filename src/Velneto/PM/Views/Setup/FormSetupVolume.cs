/*
 * Declares a volume setup form. Its controller contract has paired getters and setters for master,
 * attract, voice, button and DVD levels. It also exposes the master limits and SaveAllSettings to
 * persist everything.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
	public class FormSetupVolume : SetupKioskFormBase
	{
		private IController MyController
		{
			get {return this.Controller as IController;}
		}

		public FormSetupVolume()
		{
		}


		public interface IController
		{
			void EnteringForm();
			void SetMasterVolume(int mv);
			void SetAttractVolume(int av);
			void SetVoiceVolume(int vv);
			void SetButtonVolume(int bv);
			void SetDVDVolume(int dv);
            int GetMasterVolume();
            int GetDVDVolume();
            int GetAttractVolume();
            int GetVoiceVolume();
            int GetButtonVolume();
            int GetMasterVolMin();
            int GetMasterVolMax();
            void SaveAllSettings();
		}
	}
}
