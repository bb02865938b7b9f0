using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.SelectionViews
{
	/// <summary>
	/// The workflow-button menu drawn on a navigation panel graphic (setup menus, product menus): a
	/// FormGenericWorkflow whose buttons sit on navPanel ("Common.NavPanel").
	/// </summary>
	public class FormGenericWorkflow2 : FormGenericWorkflow
	{
		protected ImageBox navPanel;

		public FormGenericWorkflow2()
			: base()
		{
			InitializeNavPanel();
		}

		public FormGenericWorkflow2(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeNavPanel();
		}

		private void InitializeNavPanel()
		{
			navPanel = new ImageBox();
			navPanel.DatabaseKey = "Common.NavPanel";
			navPanel.Name = "navPanel";
			navPanel.Location = new Point(0, 160);
			navPanel.Size = new Size(1024, 520);
			Controls.Add(navPanel);
			navPanel.SendToBack();
		}
	}
}
