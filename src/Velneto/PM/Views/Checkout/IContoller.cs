namespace Velneto.PM.Views.Checkout
{
	using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.CommonForms;

	#region FormDialogReceiptError
	/// <summary>
	/// Summary description for FormDialogReceiptError.
	/// </summary>
	public class FormDialogReceiptError : KioskFormBase
	{
		/// <summary>
		/// Controller need to implement this interface.
		/// </summary>
		public interface IController
		{
			/// <summary>
			/// Initialize the view.
			/// </summary>
			ViewChange InitializeKioskFormView();

			/// <summary>
			/// Process each button click 
			/// </summary>
			/// <param name="settings"></param>
			/// <param name="buttonpressed"></param>
			void ThinkAndNavigate(ViewSettings settings, int buttonpressed);

			/// <summary>
			/// Get the message arguments for Substitution.
			/// </summary>
			/// <returns></returns>
			string[] GetMessageArgs();
		}

		/// <summary>
		/// Optional Controller interface to add validation of buttons (addr, email, etc.)
		/// </summary>
		public interface IController2
		{
			/// <summary>
			/// Do special check for a button
			/// </summary>
			bool ShouldShowButton(int index, string labelKey);
		}

		/// <summary>
		/// Optional Controller interface to to get help code and table.
		/// </summary>
		public interface IController3
		{
			/// <summary>
			/// Get a help code.
			/// </summary>
			int HelpCode{get;}

			/// <summary>
			/// Get the help table.
			/// </summary>
			string HelpTable{get;}
		}

		/// <summary>
		/// Convenience property for getting the controller without a typecast.
		/// If you call this before the controller has been setup,
		/// then it will return null.
		/// </summary>
		IController MyController 
		{
			get 
			{
				return  Controller as IController;
			}
		}

		/// <summary>
		/// Convenience property for controllers that need extra validation logic (addrs, emails, etc.)
		/// Use:
		///		if (MyController2 != null) bRet = MyController2.ShouldShowButton(tag, label);
		/// </summary>
		IController2 MyController2 
		{
			get 
			{
				return  Controller as IController2;
			}
		}

        /// <summary>
        /// Convenience property for controllers that need to provide a Help Code and Help Table.
        /// Use:
        ///		if (MyController3 != null) code = MyController3.HelpCode; table = MyController3.HelpTable;
        /// </summary>
        IController3 MyController3
        {
            get
            {
                return Controller as IController3;
            }
        }
	}
	#endregion
}
