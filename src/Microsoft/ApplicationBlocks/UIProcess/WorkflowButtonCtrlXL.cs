/*
 * Offers the same controller-driven launch button as WorkflowButtonCtrl, but built on an
 * ImageButtonWithLabel that draws its own caption. Initialize reads the image key, caption key and
 * caption colour key from the configuration attributes into the inner button. It passes launch
 * name, user mode and view settings to the controller when it implements the matching interfaces,
 * and shows the control only if the controller can launch. TextAlign, LabelPosition and
 * FontCategory pass straight through to the inner button, and OnSizeChanged keeps it filling the
 * control.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Gui.WinForm;


namespace Microsoft.ApplicationBlocks.UIProcess
{
	public class WorkflowButtonCtrlXL : WindowsFormControlView
	{
		public WorkflowButtonCtrlXL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
        public bool CanLaunchUIP()
        {
            return MyController.CanLaunchUIP();
        }

        DummyController _dummycontroller;
        /// <summary>
        /// Protected and virtual so a derived view can supply its controller another way. This
        /// version casts Controller to ILaunchUIP, or falls back to one lazily created
        /// DummyController that always allows launching and does nothing on launch.
        /// </summary>
        protected virtual ILaunchUIP MyController
        {
            get
            {
                if (Controller != null)
                {
                    return (ILaunchUIP)Controller;
                }
                else
                {
                    if (_dummycontroller == null)
                    {
                        _dummycontroller = new DummyController(null);
                        return _dummycontroller;
                    }
                    else
                    {
                        return _dummycontroller;
                    }
                }
            }
        }

        private void imageButtonWithLabel1_Click(object sender, System.EventArgs e)
        {
            bool permissionToNavigate = true;

            // A parent that does not implement IPermissionToNavigate leaves permission at true.
            if (Parent is IPermissionToNavigate)
            {
                permissionToNavigate = ((IPermissionToNavigate)Parent).PermissionToNavigate;
            }

            if (permissionToNavigate)
            {
                MyController.LaunchUIP();
            }
        }
	
		private System.ComponentModel.Container components = null;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonWithLabel1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                imageButtonWithLabel1.Click -= new EventHandler(imageButtonWithLabel1_Click);
                imageButtonWithLabel1.DoubleClick -= new EventHandler(imageButtonWithLabel1_Click);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override void Initialize( TaskArgumentsHolder args, ViewSettings settings )
		{
			this.imageButtonWithLabel1.DatabaseKey = settings.Navigator.GetAttribute("DatabaseKey", "");
			// The caption key goes straight onto the inner button, which renders the label itself;
			// LableTextKey reads it back from there.
			this.imageButtonWithLabel1.TextDatabaseKey = settings.Navigator.GetAttribute("LabelTextKey", "");
			this.imageButtonWithLabel1.TextColorKey = settings.Navigator.GetAttribute("TextColorKey", "");

            string launchName = settings.Navigator.GetAttribute("LaunchName", "");

            if (this.MyController is ILaunchNameAssignable)
            {
                if(launchName != null)
                {
                    ((ILaunchNameAssignable)this.MyController).LaunchName = launchName;
                }
            }

            string userModeName = settings.Navigator.GetAttribute("UserModeName", "");

            if (this.MyController is IUserModeNameAssignable)
            {
                if (userModeName != null)
                {
                    ((IUserModeNameAssignable)this.MyController).UserModeName = userModeName;
                }
            }

            if (this.MyController is ILaunchUIP2)
            {
                ((ILaunchUIP2)this.MyController).ViewSettings = settings;
            }

            // Comes after every controller setting above so CanLaunchUIP can depend on them.
            this.Visible = this.CanLaunchUIP();
		}

        public System.Drawing.ContentAlignment TextAlign
        {
            get
            {
                return this.imageButtonWithLabel1.TextAlign;
            }
            set
            {
                this.imageButtonWithLabel1.TextAlign = value;
            }
        }

        /// <summary>
        /// Maps to the inner button's TextImageRelation; the designer sets ImageAboveText.
        /// </summary>
        public TextImageRelation LabelPosition
        {
            get
            {
                return this.imageButtonWithLabel1.TextImageRelation;
            }
            set
            {
                this.imageButtonWithLabel1.TextImageRelation = value;
            }
        }
        
        public Velneto.RetailPlatform.Media.TextCategory FontCategory
        {
            get
            {
                return this.imageButtonWithLabel1.FontCategory;
            }
            set
            {
                this.imageButtonWithLabel1.FontCategory = value;
            }
        }

        /// <summary>
        /// Read-only; returns whatever caption key the inner button holds, which is null until
        /// Initialize or other code sets one.
        /// </summary>
        public string LableTextKey
        {
            get { return this.imageButtonWithLabel1.TextDatabaseKey; }
        }

        /// <summary>
        /// Calls the base first, which raises SizeChanged, then stretches the inner button to the
        /// control's full size so the image and caption area follow any resize by the host.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.imageButtonWithLabel1.Size = this.Size;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageButtonWithLabel1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// imageButtonWithLabel1
			// 
			this.imageButtonWithLabel1.ButtonSize = new System.Drawing.Size(128, 128);
			this.imageButtonWithLabel1.Checked = false;
			this.imageButtonWithLabel1.DatabaseKey = "";
			this.imageButtonWithLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.imageButtonWithLabel1.Hilighted = false;
			this.imageButtonWithLabel1.IdentifierForControl = null;
			this.imageButtonWithLabel1.Location = new System.Drawing.Point(0, 0);
			this.imageButtonWithLabel1.Name = "imageButtonWithLabel1";
			this.imageButtonWithLabel1.SecureLogging = false;
			this.imageButtonWithLabel1.Size = new System.Drawing.Size(128, 128);
			this.imageButtonWithLabel1.StaticContentControl = false;
			this.imageButtonWithLabel1.TabIndex = 0;
			this.imageButtonWithLabel1.Text = "imageButtonWithLabel1";
			this.imageButtonWithLabel1.TextAlignLocked = false;
			this.imageButtonWithLabel1.TextColorKey = null;
			this.imageButtonWithLabel1.TextDatabaseKey = null;
			this.imageButtonWithLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
			this.imageButtonWithLabel1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.imageButtonWithLabel1.TextMargin = 0;
			this.imageButtonWithLabel1.TextOpacity = 255;
			this.imageButtonWithLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonWithLabel1.TextUseParentText = false;
			this.imageButtonWithLabel1.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonWithLabel1.UseVisualStyleBackColor = true;
			this.imageButtonWithLabel1.Click += new System.EventHandler(this.imageButtonWithLabel1_Click);
			// 
			// WorkflowButtonCtrlXL
			// 
			this.Controls.Add(this.imageButtonWithLabel1);
			this.Name = "WorkflowButtonCtrlXL";
			this.Size = new System.Drawing.Size(128, 128);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
