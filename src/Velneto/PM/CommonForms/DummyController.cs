using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// Summary description for DummyController.
	/// </summary>
	public interface IDummyController
	{
		void ThinkAndNavigate (ViewSettings viewSettings);
	}
}
