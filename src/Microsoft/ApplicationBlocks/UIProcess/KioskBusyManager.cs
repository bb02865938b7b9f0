using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Marks the kiosk busy while a view does long work: the wait cursor shows
	/// and the active view of the frontmost container reports itself busy
	/// (IKioskViewAutomationData.ViewBusy).
	/// </summary>
	public sealed class KioskBusyManager
	{
		private static readonly KioskBusyManager _instance = new KioskBusyManager();
		private bool _isBusy;

		private KioskBusyManager()
		{
		}

		public static KioskBusyManager Instance
		{
			get { return _instance; }
		}

		public bool IsBusy
		{
			get { return _isBusy; }
			set
			{
				_isBusy = value;
				Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
				UIPManager.ActiveViewHandler frontmostActiveView = UIPManager.FrontmostActiveView;
				IKioskViewAutomationData view = (frontmostActiveView == null ? null : frontmostActiveView()) as IKioskViewAutomationData;
				if (view != null)
					view.ViewBusy = value;
			}
		}
	}
}
