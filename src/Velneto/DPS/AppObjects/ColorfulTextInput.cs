using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;


namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Summary description for ColorfulTextInput.
	/// </summary>
	public class ColorfulTextInput : System.Windows.Forms.TextBox
	{
		private System.ComponentModel.Container components = null;
		private Label _identifierLabel = null; //Identifies the textbox name

		const string valueForeColor = "TextInput.Forecolor";
		const string valueBackColor = "TextInput.Backcolor";
				
		public string Tag = "";

		public ColorfulTextInput()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SetupIdentifierControl();
		}

		//----------------------------------------public------------------------------------------
		public void InitializeColorfulText()
		{
			this.BackColor = MediaSupport.Instance.GetColor(valueBackColor , Color.White);
			this.ForeColor = MediaSupport.Instance.GetColor(valueForeColor , Color.FromArgb(72,72,72));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public new String Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
				
				//Set the identifier label text to the passed in value
				if (_identifierLabel != null)
				{
					_identifierLabel.Text = value;
				}
			}
		}
		#endregion

		protected override bool IsInputKey(Keys keyData) {
			if (keyData == Keys.Return) return true;
			return base.IsInputKey(keyData);
		}

		private void SetupIdentifierControl()
		{
			//create and hide the label that identifies this text box
			try
			{
				_identifierLabel = new Label();
				_identifierLabel.Size = new Size(1, 1);	//1px tall, 1px wide
				_identifierLabel.Location = new Point(-1, -1); //1px at left, 1px at top
				this.Controls.Add(_identifierLabel);
			}
			catch (System.Exception ex) 
			{
				string str = ex.ToString();
				_identifierLabel = null;
			}
		}
	}
}
