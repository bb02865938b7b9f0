using Velneto.RetailPlatform.Gui.WinForm;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Tools
{
	/// <summary>
	/// Print  Counts form.
	/// </summary>
	public class FormPrintCounts : FormSetupBase, IKioskViewTransition
	{
		#region Public Interfaces
		/// <summary>
		/// Interface required by the Form Controller
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			int NumPrintCounts { get; }
			int GetPrintCount(int nIndex);
			string GetLabelKey(int nIndex);
			int TotalPrintCount { get; }
		}
		#endregion
		
		#region Member Data
		private System.ComponentModel.Container components = null;
		private LoggingHelper _log = new LoggingHelper("FormPrintCounts");
		#endregion

		#region Construction
		/// <summary>
		/// Print counts form constructor
		/// </summary>
		public FormPrintCounts(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			try
			{
				btnSave.Enabled = true;
				lblSave.TextDatabaseKey = "Common.Done";
				btnCancel.Visible = false;
				lblCancel.Visible = false;
				rule.Visible = false;
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while initializing the form. {0}", e.ToString());
			}
		}
		#endregion

		#region IKioskViewTransition
		/// <summary>
		/// Function that is called when navigated to this view
		/// </summary>
		public void KioskViewActivated()
		{
			//Initialize the controller
			MyController.EnteringForm();
			//Display the print size UI
			DisplayPrintSizeList();
			//Refresh the view
			RefreshView();
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Event handler for the done button for the form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void btnSave_Click(object sender, System.EventArgs e)
		{
			HandlePrevious();
		}
		#endregion

		#region Private Methods
		#region Access to the Controller
		private IController MyController
		{
			get
			{
				return (IController)Controller;
			}
		}
		#endregion
		
		#region UI Refresh Method
		/// <summary>
		/// Method called to refresh the UI
		/// </summary>
		private void RefreshView()
		{
			try
			{
				//Display the print size list
				DisplayPrintSizeList();
				//Display the total number of prints
				txtTotalPrintCount.Text = MyController.TotalPrintCount.ToString();
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while refreshing the UI. {0}", e.ToString());
			}
		}
		#endregion

		#region private UI methods
		/// <summary>
		/// Method to refresh the print size count list
		/// </summary>
		private void DisplayPrintSizeList()
		{
			try
			{
				//Reset the print list control
				ssbPrintSize.ResetControlList();
				for(int nIndex = 0; nIndex < MyController.NumPrintCounts;	nIndex++)
				{
					//Get the From Label
					string fromLabelKey = MyController.GetLabelKey(nIndex);
					string printCount = MyController.GetPrintCount(nIndex).ToString();
					ArrayList newList = new ArrayList();

					TransparentLabel labelFrom = new TransparentLabel();
					labelFrom.Size = new Size(200, 40);
					labelFrom.FontCategory = TextCategory.FormTitle;
					labelFrom.TextAlign = ContentAlignment.MiddleLeft;
					labelFrom.DatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey(fromLabelKey);

					TransparentLabel labelPrintCount = new TransparentLabel();
					labelPrintCount.Size = new Size(80, 40);
					labelPrintCount.FontCategory = TextCategory.FormTitle;
					labelPrintCount.TextAlign = ContentAlignment.MiddleCenter;
					labelPrintCount.Text = printCount;

					newList.Add(labelFrom);
					newList.Add(labelPrintCount);

					ssbPrintSize.AddControls(newList, nIndex);
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while setting up the print size smooth scroll list. {0}", e.ToString());
			}
		}
		#endregion

		#endregion

		#region Generated Controls
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTotalPrintCount;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtTotalPrintCount;
		private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox ssbPrintSize;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrintsBySize;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrintSize;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTotal;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgTotalsBkgnd;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox fieldTotalNumber;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTotalPrintCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.txtTotalPrintCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ssbPrintSize = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
			this.lblPrintsBySize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblPrintSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imgTotalsBkgnd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.fieldTotalNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.DatabaseKey = "FormPrintCounts.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormPrintCounts.lblTitle";
			// 
			// lblTotalPrintCount
			// 
			this.lblTotalPrintCount.DatabaseKey = "FormPrintCounts.lblTotalPrintCount";
			this.lblTotalPrintCount.Font = new System.Drawing.Font("Arial", 10F);
			this.lblTotalPrintCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblTotalPrintCount.ForeColor = System.Drawing.Color.Black;
			this.lblTotalPrintCount.IdentifierForControl = null;
			this.lblTotalPrintCount.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotalPrintCount.Location = new System.Drawing.Point(19, 71);
			this.lblTotalPrintCount.Name = "lblTotalPrintCount";
			this.lblTotalPrintCount.Size = new System.Drawing.Size(390, 24);
			this.lblTotalPrintCount.StaticContentControl = true;
			this.lblTotalPrintCount.TabIndex = 227;
			this.lblTotalPrintCount.Text = "label";
			this.lblTotalPrintCount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblTotalPrintCount.TextAlignLocked = false;
			this.lblTotalPrintCount.TextColorKey = null;
			this.lblTotalPrintCount.TextDatabaseKey = "FormPrintCounts.lblTotalPrintCount";
			this.lblTotalPrintCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblTotalPrintCount.TextMargin = 0;
			this.lblTotalPrintCount.TextOpacity = 255;
			this.lblTotalPrintCount.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTotalPrintCount.TextUseParentText = true;
			this.lblTotalPrintCount.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// txtTotalPrintCount
			// 
			this.txtTotalPrintCount.DatabaseKey = "";
			this.txtTotalPrintCount.Font = new System.Drawing.Font("Arial", 10F);
			this.txtTotalPrintCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.txtTotalPrintCount.ForeColor = System.Drawing.Color.Black;
			this.txtTotalPrintCount.IdentifierForControl = null;
			this.txtTotalPrintCount.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtTotalPrintCount.Location = new System.Drawing.Point(24, 100);
			this.txtTotalPrintCount.Name = "txtTotalPrintCount";
			this.txtTotalPrintCount.Size = new System.Drawing.Size(93, 29);
			this.txtTotalPrintCount.StaticContentControl = true;
			this.txtTotalPrintCount.TabIndex = 236;
			this.txtTotalPrintCount.Text = "label";
			this.txtTotalPrintCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.txtTotalPrintCount.TextAlignLocked = false;
			this.txtTotalPrintCount.TextColorKey = null;
			this.txtTotalPrintCount.TextDatabaseKey = "";
			this.txtTotalPrintCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.txtTotalPrintCount.TextMargin = 0;
			this.txtTotalPrintCount.TextOpacity = 255;
			this.txtTotalPrintCount.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtTotalPrintCount.TextUseParentText = true;
			this.txtTotalPrintCount.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ssbPrintSize
			// 
			this.ssbPrintSize.AllowDeselection = true;
			this.ssbPrintSize.AllowSlideScrolling = false;
			this.ssbPrintSize.BackgroundImageKey = "FormPrintCounts.ssbPrintSize";
			this.ssbPrintSize.DownButtonImageKey = "CommonForm.btnScrollDown";
			this.ssbPrintSize.EnhanceSlideScrollingControl = 100;
			this.ssbPrintSize.HideScrollBar = false;
			this.ssbPrintSize.HorizontalBuffer = 29;
			this.ssbPrintSize.LeftMargin = 20;
			this.ssbPrintSize.Location = new System.Drawing.Point(30, 211);
			this.ssbPrintSize.Name = "ssbPrintSize";
			this.ssbPrintSize.PauseUpdating = false;
			this.ssbPrintSize.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
			this.ssbPrintSize.ScrollingAmount = 1;
			this.ssbPrintSize.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
			this.ssbPrintSize.ScrollingSpeed = 0;
			this.ssbPrintSize.ScrollingSteps = 10;
			this.ssbPrintSize.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
			this.ssbPrintSize.SelectedRow = -1;
			this.ssbPrintSize.ShowSelectedRow = false;
			this.ssbPrintSize.Size = new System.Drawing.Size(374, 433);
			this.ssbPrintSize.TabIndex = 237;
			this.ssbPrintSize.TopMargin = 5;
			this.ssbPrintSize.UpButtonImageKey = "CommonForm.btnScrollUp";
			this.ssbPrintSize.UseVerticalDivider = true;
			this.ssbPrintSize.VerticalBuffer = 10;
			this.ssbPrintSize.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
			// 
			// lblPrintsBySize
			// 
			this.lblPrintsBySize.DatabaseKey = "FormPrintCounts.lblPrintsBySize";
			this.lblPrintsBySize.Font = new System.Drawing.Font("Arial", 10F);
			this.lblPrintsBySize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblPrintsBySize.ForeColor = System.Drawing.Color.Black;
			this.lblPrintsBySize.IdentifierForControl = null;
			this.lblPrintsBySize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPrintsBySize.Location = new System.Drawing.Point(19, 146);
			this.lblPrintsBySize.Name = "lblPrintsBySize";
			this.lblPrintsBySize.Size = new System.Drawing.Size(390, 24);
			this.lblPrintsBySize.StaticContentControl = true;
			this.lblPrintsBySize.TabIndex = 238;
			this.lblPrintsBySize.Text = "label";
			this.lblPrintsBySize.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblPrintsBySize.TextAlignLocked = false;
			this.lblPrintsBySize.TextColorKey = null;
			this.lblPrintsBySize.TextDatabaseKey = "FormPrintCounts.lblPrintsBySize";
			this.lblPrintsBySize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblPrintsBySize.TextMargin = 0;
			this.lblPrintsBySize.TextOpacity = 255;
			this.lblPrintsBySize.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintsBySize.TextUseParentText = true;
			this.lblPrintsBySize.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblPrintSize
			// 
			this.lblPrintSize.DatabaseKey = "FormPrintCounts.lblPrintSize";
			this.lblPrintSize.Font = new System.Drawing.Font("Arial", 10F);
			this.lblPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblPrintSize.ForeColor = System.Drawing.Color.Black;
			this.lblPrintSize.IdentifierForControl = null;
			this.lblPrintSize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPrintSize.Location = new System.Drawing.Point(30, 177);
			this.lblPrintSize.Name = "lblPrintSize";
			this.lblPrintSize.Size = new System.Drawing.Size(235, 29);
			this.lblPrintSize.StaticContentControl = true;
			this.lblPrintSize.TabIndex = 239;
			this.lblPrintSize.Text = "label";
			this.lblPrintSize.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblPrintSize.TextAlignLocked = false;
			this.lblPrintSize.TextColorKey = null;
			this.lblPrintSize.TextDatabaseKey = "FormPrintCounts.lblPrintSize";
			this.lblPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblPrintSize.TextMargin = 0;
			this.lblPrintSize.TextOpacity = 255;
			this.lblPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintSize.TextUseParentText = true;
			this.lblPrintSize.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblTotal
			// 
			this.lblTotal.DatabaseKey = "FormPrintCounts.lblTotals";
			this.lblTotal.Font = new System.Drawing.Font("Arial", 10F);
			this.lblTotal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblTotal.ForeColor = System.Drawing.Color.Black;
			this.lblTotal.IdentifierForControl = null;
			this.lblTotal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotal.Location = new System.Drawing.Point(279, 177);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(88, 29);
			this.lblTotal.StaticContentControl = true;
			this.lblTotal.TabIndex = 240;
			this.lblTotal.Text = "label";
			this.lblTotal.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblTotal.TextAlignLocked = false;
			this.lblTotal.TextColorKey = null;
			this.lblTotal.TextDatabaseKey = "FormPrintCounts.lblTotals";
			this.lblTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationInteractiveLargeLabel;
			this.lblTotal.TextMargin = 0;
			this.lblTotal.TextOpacity = 255;
			this.lblTotal.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTotal.TextUseParentText = true;
			this.lblTotal.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imgTotalsBkgnd
			// 
			this.imgTotalsBkgnd.DatabaseKey = "FormPrintCounts.imgTotalsBkgnd";
			this.imgTotalsBkgnd.Location = new System.Drawing.Point(19, 174);
			this.imgTotalsBkgnd.Name = "imgTotalsBkgnd";
			this.imgTotalsBkgnd.Size = new System.Drawing.Size(395, 480);
			this.imgTotalsBkgnd.TabIndex = 241;
			// 
			// fieldTotalNumber
			// 
			this.fieldTotalNumber.DatabaseKey = "FormPrintCounts.fieldTotalNumber";
			this.fieldTotalNumber.Location = new System.Drawing.Point(19, 100);
			this.fieldTotalNumber.Name = "fieldTotalNumber";
			this.fieldTotalNumber.Size = new System.Drawing.Size(103, 29);
			this.fieldTotalNumber.TabIndex = 242;
			// 
			// FormPrintCounts
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.txtTotalPrintCount);
			this.Controls.Add(this.fieldTotalNumber);
			this.Controls.Add(this.lblPrintSize);
			this.Controls.Add(this.ssbPrintSize);
			this.Controls.Add(this.lblTotal);
			this.Controls.Add(this.imgTotalsBkgnd);
			this.Controls.Add(this.lblPrintsBySize);
			this.Controls.Add(this.lblTotalPrintCount);
			this.Name = "FormPrintCounts";
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.lblSave, 0);
			this.Controls.SetChildIndex(this.lblCancel, 0);
			this.Controls.SetChildIndex(this.rule, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.lblTotalPrintCount, 0);
			this.Controls.SetChildIndex(this.lblPrintsBySize, 0);
			this.Controls.SetChildIndex(this.imgTotalsBkgnd, 0);
			this.Controls.SetChildIndex(this.lblTotal, 0);
			this.Controls.SetChildIndex(this.ssbPrintSize, 0);
			this.Controls.SetChildIndex(this.lblPrintSize, 0);
			this.Controls.SetChildIndex(this.fieldTotalNumber, 0);
			this.Controls.SetChildIndex(this.txtTotalPrintCount, 0);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
