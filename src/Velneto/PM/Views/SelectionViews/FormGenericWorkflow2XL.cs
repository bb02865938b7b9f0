using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.SelectionViews
{
	/// <summary>
	/// The XL workflow-button menu drawn on a navigation panel graphic: a FormGenericWorkflowXL whose
	/// buttons sit on navPanel ("Common.NavPanel").
	/// </summary>
	public class FormGenericWorkflow2XL : FormGenericWorkflowXL
	{
		protected ImageBox navPanel;

		public FormGenericWorkflow2XL()
			: base()
		{
			InitializeNavPanel();
		}

		public FormGenericWorkflow2XL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeNavPanel();
		}

		private void InitializeNavPanel()
		{
			navPanel = new ImageBox();
			navPanel.DatabaseKey = "Common.NavPanel";
			navPanel.Name = "navPanel";
			navPanel.Location = new Point(0, 220);
			navPanel.Size = new Size(1920, 740);
			Controls.Add(navPanel);
			navPanel.SendToBack();
		}
	}
}
