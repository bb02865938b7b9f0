using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormMugReview.
	/// </summary>
	public class FormMugReview : FormGreetingReview
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FormMugReview(  ViewSettings viewSettings ) : base( viewSettings )
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		protected override string GetQuantityLabelKey( int quantity )
		{
			if( quantity == 1 )
				return "FormMugReview.Mug";
			else
				return "FormMugReview.Mugs";
		}
	}
}
