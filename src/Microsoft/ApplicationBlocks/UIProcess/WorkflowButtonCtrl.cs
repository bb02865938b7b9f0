/*
 * Provides a single image button that starts a workflow through the view's controller, used as
 * ILaunchUIP. Initialize copies the button image key, label key and launch settings from the
 * view's configuration attributes onto the button and, where it implements the matching
 * interfaces, onto the controller. It then shows the control only if the controller says it can
 * launch. A click launches unless a parent implementing IPermissionToNavigate refuses. With no
 * controller, a DummyController is used instead: it always allows launching and does nothing when
 * launched.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;


using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Gui.WinForm;


namespace Microsoft.ApplicationBlocks.UIProcess
{
	public class WorkflowButtonCtrl : WindowsFormControlView
	{
		public WorkflowButtonCtrl()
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
        /// Casts Controller directly, so a controller that does not implement ILaunchUIP throws
        /// InvalidCastException here; when Controller is null, one DummyController is created on
        /// first use and reused afterwards.
        /// </summary>
        private ILaunchUIP MyController {
            get{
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

        private void imageButton1_Click(object sender, System.EventArgs e)
        {
            bool permissionToNavigate = true;

            // Parents that do not implement IPermissionToNavigate leave the default of true, so
            // the launch goes ahead.
            if (Parent is IPermissionToNavigate)
            {
                permissionToNavigate = ((IPermissionToNavigate)Parent).PermissionToNavigate;
            }

            if (permissionToNavigate)
            {
                MyController.LaunchUIP();
            }
        }
	
		

		public override void Initialize( TaskArgumentsHolder args, ViewSettings settings )
		{
			this.imageButton1.DatabaseKey = settings.Navigator.GetAttribute("DatabaseKey", "");
			this._labelTextKey = settings.Navigator.GetAttribute("LabelTextKey", "");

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

			if(this.MyController is ILaunchUIP3)
			{
				// An ILaunchUIP3 controller's LabelTextKeyOverride replaces the LabelTextKey
				// attribute read above, even when the override is null.
				this._labelTextKey = ((ILaunchUIP3) this.MyController).LabelTextKeyOverride;
			}

            // Evaluated last so CanLaunchUIP sees the launch name, user mode and view settings
            // assigned above; with the DummyController this is always true.
            this.Visible = this.CanLaunchUIP();
		}

		Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButton1;
        private string _labelTextKey;

        public string LableTextKey
        {
            get { return this._labelTextKey; }
        }

       private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // InitializeComponent routes both Click and DoubleClick to the same handler, so
                // both are unhooked here.
                imageButton1.Click -= new EventHandler(imageButton1_Click);
                imageButton1.DoubleClick -= new EventHandler(imageButton1_Click);

				if(components != null)
				{
					components.Dispose();
				}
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
			this.imageButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.SuspendLayout();
			// 
			// imageButton1
			// 
			this.imageButton1.StaticContentControl = false;
			this.imageButton1.DatabaseKey = "";
			this.imageButton1.Hilighted = false;
			this.imageButton1.Location = new System.Drawing.Point(0, 0);
			this.imageButton1.Name = "imageButton1";
			this.imageButton1.Size = new System.Drawing.Size(128, 128);
			this.imageButton1.TabIndex = 0;
			this.imageButton1.Text = "imageButton1";
			this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            this.imageButton1.DoubleClick += new System.EventHandler(this.imageButton1_Click);
			// 
			// WorkflowButtonCtrl
			// 
			this.Controls.Add(this.imageButton1);
			this.Name = "WorkflowButtonCtrl";
			this.Size = new System.Drawing.Size(128, 128);
			this.ResumeLayout(false);

		}
		#endregion
	}
	/// <summary>
	/// Controller used when a view has none: it reports that launching is allowed, launches nothing
	/// and discards any launch name assigned to it.
	/// </summary>
	public class DummyController : ControllerBase,ILaunchUIP, ILaunchNameAssignable
	{
		public DummyController(Navigator navigator) : base(navigator)
		{}
		public virtual bool CanLaunchUIP() { return true;}
		public virtual void LaunchUIP(){}
		public string LaunchName{set{}}
	}
}
