/*
 * Declares a setup form whose controller contract provides an entry hook and a way to save to a
 * given filename.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
	public class FormSetupViewActivityLog : SetupKioskFormBase
	{
		private IController MyController
		{
			get {return this.Controller as IController;}
		}

		public FormSetupViewActivityLog()
		{
		}

		public interface IController
		{
			void EnteringForm();
			void SaveTo(string filename);
		}
	}
}
