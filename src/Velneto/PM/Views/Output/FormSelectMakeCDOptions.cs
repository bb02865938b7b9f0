using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	///	This view is designed for the end customer. It is used to select between an
	///	automatic CD (single button) and a custom CD (advanced mode). 
	/// </summary>
	public class FormSelectMakeCDOptions : KioskFormBase
	{
		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		public FormSelectMakeCDOptions()
		{
		}

		/// <summary>
		/// Interface of Controller functionlity that form class is dependent upon.
		/// </summary>
		public interface IController
		{
			/// <summary>
			/// Controller Function:		ThinkAndNavigate
			/// Description:				Process the form's button input
			/// Parameters:					string btnpressed
			///	Return:						none
			/// </summary>
			void ThinkAndNavigate(string btnpressed);


            /// <summary>
            /// Controller Function:		EnteringForm
            /// Description:				Called just before the form is shown.
            /// Parameters:					none (null)
            ///	Return:						void   
            /// </summary>
			void EnteringForm();

			/// <summary>
			/// Controller Function:		ShouldShowForm
			/// Description:				Should this form be shown??
			/// Parameters:					none (null)
			///	Return:						bool - bool returned based on checks done in the Controller of child class.
			/// </summary>
			bool ShouldShowForm();

			/// <summary>
			/// Controller Function:		GetArchiveCDSizeStr
			/// Description:				Gets the media size of the product.
			/// Parameters:					none (null)
			///	Return:						string - media size
			/// </summary>
			string[] GetArchiveCDSizeStr();        

            /// <summary>
            ///		handle setting the Custom CD options
            /// </summary>
            /// <returns>string array with values of Number of max pictures and Max Cds</returns>
            string[] GetCustomCDNumPictandMaxCDs(bool bRetailCD);

        }
	}
}
