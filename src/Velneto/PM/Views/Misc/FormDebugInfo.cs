/*
 * A debug kiosk view that shows the current task's navigation stack, state entries, session-state
 * entries, task id and navigation graph, and lets an operator navigate with any typed value. All
 * of this data comes through the nested IController, which the view's Controller must implement.
 * KioskViewActivated pulls the five texts each time the view is activated, and the Navigate button
 * hands the typed value back to the controller. Previous and Start Over run from the form's own
 * buttons, which call the base HandlePrevious and HandleStartOver.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Misc
{
	/// <summary>
	/// Summary description for FormDebugInfo.
	/// </summary>
	public class FormDebugInfo : KioskFormBase, IKioskViewTransition
	{
		System.ComponentModel.Container components = null;
		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		System.Windows.Forms.TextBox stackList;
		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
		System.Windows.Forms.TextBox stateList;
		System.Windows.Forms.Button navigate;
		System.Windows.Forms.TextBox navigateVal;
		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel taskId;
		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel3;
		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel navigationGraph;
		System.Windows.Forms.Button previous;
		System.Windows.Forms.Button startOver;
		System.Windows.Forms.TextBox sessionList;

		LoggingHelper _logger;

		/// <summary>
		/// The property is null when the attached Controller does not implement IController, so
		/// every call through it would then throw.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}

		public FormDebugInfo(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			
			_logger = new LoggingHelper("FormDebugInfo");
			
			// This runs after InitializeComponent has wired navigateVal_TextChanged. Changing the
			// text from "textBox1" fires that handler, so the button reads "Navigate with
			// continue" before the form is shown.
			navigateVal.Text = "continue";
		
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.stackList = new System.Windows.Forms.TextBox();
			this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.stateList = new System.Windows.Forms.TextBox();
			this.navigate = new System.Windows.Forms.Button();
			this.navigateVal = new System.Windows.Forms.TextBox();
			this.taskId = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.sessionList = new System.Windows.Forms.TextBox();
			this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.navigationGraph = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.previous = new System.Windows.Forms.Button();
			this.startOver = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = null;
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.transparentLabel1.ForeColor = System.Drawing.Color.Black;
			this.transparentLabel1.Location = new System.Drawing.Point(16, 152);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(160, 23);
			this.transparentLabel1.TabIndex = 7;
			this.transparentLabel1.Tag = "Stack";
			this.transparentLabel1.Text = "Stack";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = null;
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// stackList
			// 
			this.stackList.Location = new System.Drawing.Point(16, 176);
			this.stackList.Multiline = true;
			this.stackList.Name = "stackList";
			this.stackList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.stackList.Size = new System.Drawing.Size(264, 312);
			this.stackList.TabIndex = 8;
			this.stackList.Text = "textBox1";
			this.stackList.WordWrap = false;
			// 
			// transparentLabel2
			// 
			this.transparentLabel2.DatabaseKey = null;
			this.transparentLabel2.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.transparentLabel2.ForeColor = System.Drawing.Color.Black;
			this.transparentLabel2.Location = new System.Drawing.Point(296, 152);
			this.transparentLabel2.Name = "transparentLabel2";
			this.transparentLabel2.Size = new System.Drawing.Size(160, 23);
			this.transparentLabel2.TabIndex = 9;
			this.transparentLabel2.Tag = "Stack";
			this.transparentLabel2.Text = "State";
			this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel2.TextAlignLocked = false;
			this.transparentLabel2.TextColorKey = null;
			this.transparentLabel2.TextDatabaseKey = null;
			this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.transparentLabel2.TextMargin = 0;
			this.transparentLabel2.TextOpacity = 255;
			this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel2.TextUseParentText = true;
			this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// stateList
			// 
			this.stateList.Location = new System.Drawing.Point(296, 176);
			this.stateList.Multiline = true;
			this.stateList.Name = "stateList";
			this.stateList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.stateList.Size = new System.Drawing.Size(264, 312);
			this.stateList.TabIndex = 10;
			this.stateList.Text = "textBox2";
			this.stateList.WordWrap = false;
			// 
			// navigate
			// 
			this.navigate.Location = new System.Drawing.Point(872, 672);
			this.navigate.Name = "navigate";
			this.navigate.Size = new System.Drawing.Size(136, 72);
			this.navigate.TabIndex = 11;
			this.navigate.Text = "button1";
			this.navigate.Click += new System.EventHandler(this.navigate_Click);
			// 
			// navigateVal
			// 
			this.navigateVal.Location = new System.Drawing.Point(872, 640);
			this.navigateVal.Name = "navigateVal";
			this.navigateVal.Size = new System.Drawing.Size(136, 20);
			this.navigateVal.TabIndex = 12;
			this.navigateVal.Text = "textBox1";
			this.navigateVal.TextChanged += new System.EventHandler(this.navigateVal_TextChanged);
			// 
			// taskId
			// 
			this.taskId.DatabaseKey = null;
			this.taskId.Font = new System.Drawing.Font("Arial", 10F);
			this.taskId.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.taskId.ForeColor = System.Drawing.Color.Black;
			this.taskId.Location = new System.Drawing.Point(16, 96);
			this.taskId.Name = "taskId";
			this.taskId.Size = new System.Drawing.Size(336, 23);
			this.taskId.TabIndex = 13;
			this.taskId.Tag = "Stack";
			this.taskId.Text = "Stack";
			this.taskId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.taskId.TextAlignLocked = false;
			this.taskId.TextColorKey = null;
			this.taskId.TextDatabaseKey = null;
			this.taskId.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.taskId.TextMargin = 0;
			this.taskId.TextOpacity = 255;
			this.taskId.TextTrimming = System.Drawing.StringTrimming.Word;
			this.taskId.TextUseParentText = true;
			this.taskId.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// sessionList
			// 
			this.sessionList.Location = new System.Drawing.Point(568, 176);
			this.sessionList.Multiline = true;
			this.sessionList.Name = "sessionList";
			this.sessionList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.sessionList.Size = new System.Drawing.Size(264, 312);
			this.sessionList.TabIndex = 15;
			this.sessionList.Text = "textBox2";
			this.sessionList.WordWrap = false;
			// 
			// transparentLabel3
			// 
			this.transparentLabel3.DatabaseKey = null;
			this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.transparentLabel3.ForeColor = System.Drawing.Color.Black;
			this.transparentLabel3.Location = new System.Drawing.Point(568, 152);
			this.transparentLabel3.Name = "transparentLabel3";
			this.transparentLabel3.Size = new System.Drawing.Size(160, 23);
			this.transparentLabel3.TabIndex = 14;
			this.transparentLabel3.Tag = "Stack";
			this.transparentLabel3.Text = "Session State";
			this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel3.TextAlignLocked = false;
			this.transparentLabel3.TextColorKey = null;
			this.transparentLabel3.TextDatabaseKey = null;
			this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.transparentLabel3.TextMargin = 0;
			this.transparentLabel3.TextOpacity = 255;
			this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel3.TextUseParentText = true;
			this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// navigationGraph
			// 
			this.navigationGraph.DatabaseKey = null;
			this.navigationGraph.Font = new System.Drawing.Font("Arial", 10F);
			this.navigationGraph.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.navigationGraph.ForeColor = System.Drawing.Color.Black;
			this.navigationGraph.Location = new System.Drawing.Point(16, 128);
			this.navigationGraph.Name = "navigationGraph";
			this.navigationGraph.Size = new System.Drawing.Size(336, 23);
			this.navigationGraph.TabIndex = 16;
			this.navigationGraph.Tag = "Stack";
			this.navigationGraph.Text = "Stack";
			this.navigationGraph.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.navigationGraph.TextAlignLocked = false;
			this.navigationGraph.TextColorKey = null;
			this.navigationGraph.TextDatabaseKey = null;
			this.navigationGraph.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextLabel;
			this.navigationGraph.TextMargin = 0;
			this.navigationGraph.TextOpacity = 255;
			this.navigationGraph.TextTrimming = System.Drawing.StringTrimming.Word;
			this.navigationGraph.TextUseParentText = true;
			this.navigationGraph.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previous
			// 
			this.previous.Location = new System.Drawing.Point(928, 96);
			this.previous.Name = "previous";
			this.previous.Size = new System.Drawing.Size(75, 64);
			this.previous.TabIndex = 17;
			this.previous.Text = "Previous";
			this.previous.Click += new System.EventHandler(this.previous_Click);
			// 
			// startOver
			// 
			this.startOver.Location = new System.Drawing.Point(928, 176);
			this.startOver.Name = "startOver";
			this.startOver.Size = new System.Drawing.Size(75, 64);
			this.startOver.TabIndex = 18;
			this.startOver.Text = "Start Over";
			this.startOver.Click += new System.EventHandler(this.startOver_Click);
			// 
			// FormDebugInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.startOver);
			this.Controls.Add(this.previous);
			this.Controls.Add(this.navigationGraph);
			this.Controls.Add(this.sessionList);
			this.Controls.Add(this.transparentLabel3);
			this.Controls.Add(this.taskId);
			this.Controls.Add(this.navigateVal);
			this.Controls.Add(this.navigate);
			this.Controls.Add(this.stateList);
			this.Controls.Add(this.transparentLabel2);
			this.Controls.Add(this.stackList);
			this.Controls.Add(this.transparentLabel1);
			this.MessageTextKey = "This is the Debug Information Form.";
			this.Name = "FormDebugInfo";
			this.ShowInTaskbar = false;
			this.Text = "FormDebugInfo";
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.Controls.SetChildIndex(this.stackList, 0);
			this.Controls.SetChildIndex(this.transparentLabel2, 0);
			this.Controls.SetChildIndex(this.stateList, 0);
			this.Controls.SetChildIndex(this.navigate, 0);
			this.Controls.SetChildIndex(this.navigateVal, 0);
			this.Controls.SetChildIndex(this.taskId, 0);
			this.Controls.SetChildIndex(this.transparentLabel3, 0);
			this.Controls.SetChildIndex(this.sessionList, 0);
			this.Controls.SetChildIndex(this.navigationGraph, 0);
			this.Controls.SetChildIndex(this.previous, 0);
			this.Controls.SetChildIndex(this.startOver, 0);
			this.ResumeLayout(false);

		}


		//IKioskViewTransition
		public void KioskViewActivated()
		{
			// EnteringForm runs before the five reads; the version in FormDebugInfoController is
			// empty.
			MyController.EnteringForm();

			this.stackList.Text = MyController.GetStackList();
			this.stateList.Text = MyController.GetStateList();
			this.sessionList.Text = MyController.GetSessionStateList();
			this.taskId.Text = MyController.GetTaskId();
			this.navigationGraph.Text = MyController.GetNavGraph();
		}

		private void navigateVal_TextChanged(object sender, System.EventArgs e)
		{
			// This keeps the button caption in step with the value a click will send to
			// NavigateWith.
			this.navigate.Text = "Navigate with "+this.navigateVal.Text;
		}

		private void navigate_Click(object sender, System.EventArgs e)
		{
			MyController.NavigateWith(this.navigateVal.Text);
		}

		private void previous_Click(object sender, System.EventArgs e)
		{
			HandlePrevious();
		}

		private void startOver_Click(object sender, System.EventArgs e)
		{
			HandleStartOver();
		}


		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}

		

		public override bool StartOverVisible
		{
			get
			{
				return false;
			}
		}

		
		#region IController
		/// <summary>
		/// Defines the API for the Controller
		/// </summary>
		public interface IController
		{
			void EnteringForm();

			string GetStackList();
			string GetStateList();
			void NavigateWith(string val);

			string GetTaskId();
			string GetSessionStateList();

			string GetNavGraph();
		}
		#endregion IController


		public override bool QueueManagerButtonVisible
		{
			get
			{
				return true;
			}
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return true;
			}
		}



	}
}
