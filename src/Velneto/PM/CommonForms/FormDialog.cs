/*
 * Defines a kiosk dialog form whose controller contract is split into separate interfaces. Each
 * private property casts the inherited Controller to one of those interfaces, so a controller can
 * implement any subset of them and each one it lacks reads as null.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.CommonForms
{
	public class FormDialog : KioskFormBase
	{
		/// <summary>
		/// The as cast never throws; it yields null when the controller does not implement
		/// IController, and the other six properties behave the same way for their interfaces.
		/// </summary>
		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		private IController2 MyController2
		{
			get
			{
				return Controller as IController2;
			}
		}

		private IController3 MyController3
		{
			get
			{
				return Controller as IController3;
			}
		}

		private IController4 MyController4
		{
			get
			{
				return Controller as IController4;
			}
		}

		private IController5 MyController5
		{
			get
			{
				return Controller as IController5;
			}
		}

		private IController6 MyController6
		{
			get
			{
				return Controller as IController6;
			}
		}
		
		private IController7 MyController7
		{
			get
			{
                return Controller as IController7;
            }
        }

		public FormDialog()
		{
		}

		/// <summary>index of the button pressed, as ThinkAndNavigate gets it</summary>
		public new enum DialogResult
		{
			/// <summary>
			/// By default enum numbering Ok is 0 and Cancel is 1, so button index 0 matches Ok and
			/// index 1 matches Cancel.
			/// </summary>
			Ok,
			Cancel
		}


		public interface IController
		{
			ViewChange InitializeKioskFormView();
			void ThinkAndNavigate(ViewSettings settings, int buttonpressed);
			string[] GetMessageArgs();
		}
		
		public interface IController2
		{
			/// <summary>
			/// The controller decides per button, given its index and label key, whether that
			/// button appears.
			/// </summary>
			bool ShouldShowButton(int index, string labelKey);
		}
		
		public interface IController3
		{
			string[] GetButtonLabelArgs(int index, string labelKey);
		}
		
		public interface IController4
		{
			/// <summary>
			/// Unlike the other interface members this property has a setter, so the message text
			/// can also be assigned through the controller.
			/// </summary>
			string DisplayedMessageText {set;get;}
		}
		
		public interface IController5
		{
			string MessageTextDBKey {get;}
		}
		
		public interface IController6
		{
			void EnteringForm();
			string ChangedTextMsg();
		}

        public interface IController7
        {
            bool ResetSetupDone();
        }

    }
}
