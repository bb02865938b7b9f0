using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for CompositionAwareTextBox.
	/// </summary>
	public class CompositionAwareTextBox : TextBox
	{
		// These flags are used by the Application Composition tracking logic inside CompositionAwareTextBox
		
		// WM_IME_STARTCOMPOSITION message structure -
		//	wParam HIMC   Handle to the input context. 
		//	lParam    Symbol-composition options. This parameter can be a combination of the following values: 
		//		Value Meaning 
		//		0         Symbol-composition window is hidden or destroyed. 
		//		ISC_SHOWUICOMPOSITIONWINDOW Composition form is displayed. 
		//		ISC_SHOWUIGUIDELINE Guideline form is displayed. 
		//		ISC_SHOWUIALLCANDIDATEWINDOW A candidate-window form is displayed. 
		//		ISC_SHOWUIALL All Composition-window forms are displayed.

		// The specification says that the Composition Application should not process the keyboard
		// events if it is in a composition mode (for example if typing in Japanese, the user should not
		// see every keystroke that is entered). So we need to maintain this flag to find out whether
		// the current keystroke is a composition message or not
        // Mouse messages are ignored so that the context menu shown when a user
        //		right clicks on the textbox is not displayed on top 
        //      of the application
		private const int WM_IME_STARTCOMPOSITION = 0x010D;
		private const int WM_IME_ENDCOMPOSITION = 0x010E;
        private const int WM_MOUSEFIRST = 0x0200;
        private const int WM_MOUSELAST = 0x020A;


		private bool _inComposition; 

		protected override void WndProc(ref Message m)
		{
            if ((m.Msg >= WM_MOUSEFIRST)&&(m.Msg <= WM_MOUSELAST)) 
            { 
                return; 
            }

			switch (m.Msg)
			{
				case WM_IME_STARTCOMPOSITION:
					_inComposition = true;
					break;
				case WM_IME_ENDCOMPOSITION:
					_inComposition = false;
					break;
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Gets a value indicating whether the current over KeyPress event is
		/// part of a composition session.
		/// </summary>
		public bool InComposition
		{
			get { return _inComposition; }
		}
	}
}
