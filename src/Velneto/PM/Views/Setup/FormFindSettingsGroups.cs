/*
 * Setup form that reaches its controller through two interfaces: IController for entering, exiting
 * and choosing the next node, and IController2, which adds GetMedia. Each property casts the base
 * Controller and yields null when it lacks that interface.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using System.Security.Cryptography;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup
{
	public class FormFindSettingsGroups: SetupKioskFormBase
	{
		private FormFindSettingsGroups.IController MyController
		{
			get
			{
				return Controller as FormFindSettingsGroups.IController;
			}
		}
		private FormFindSettingsGroups.IController2 MyController2
		{
			get
			{
				return Controller as FormFindSettingsGroups.IController2;
			}
		}
		public FormFindSettingsGroups()
		{
		}
		public interface IController
		{
			void EnteringForm();
			void ExitingForm();
			void SetNextNode(string nxt);
		}
		public interface IController2:IController
		{
			string GetMedia();
		}
	}
}
