/*
 * Declares a setup form whose controller contract consists solely of an entry hook, with no data
 * members.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
	public class FormViewRemoteOrderHistory : SetupKioskFormBase
	{
		private IController MyController
		{
			get {return this.Controller as IController;}
		}

		public FormViewRemoteOrderHistory()
		{
		}

		public interface IController
		{
			void EnteringForm();
		}
	}
}
