using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Keyboards
{
	public enum KeyboardControlEventType
	{
		Key = 0,
		Space = 1,
		Backspace = 2,
		IMEStateChanged = 3,
		IMEChangedText = 4,
		IMEBackspaceOnEmptyText = 5,
		Tab = 6,
		Return = 7,
		ArrowLeft = 8,
		ArrowRight = 9,
		ArrowUp	= 10,
		ArrowDown = 11
	};


	public delegate void KeyboardKeyPressHandler( object sender, System.Windows.Forms.Keys key, string keyData);
}
