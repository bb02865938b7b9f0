using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.DPS.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.SystemConfig
{
    /// <summary>
    /// This form allows the user to select the items to be displayed through the order management tool.
    /// </summary>
    public partial class FormSetupOrderManagement : FormSetupBase, IKioskViewTransition
    {
        #region Definitions
        /// <summary>
        /// Defines the set of method APIs provided by the controller of the order management setup form.
        /// Should mirror the controller type for this form exactly.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void CancelBtnClicked();
            void SaveBtnClicked();
            int NumberColumns { get; }
            bool GetDisplayProgress(int nColumn);
            void SetDisplayProgress(int nColumn, bool bDisplayProgress);
            String GetColumnNameKey(int nColumn);
            bool EnableSaveBtn { get; }
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Handles logging and tracing message to an active trace listener.
        /// </summary>
        LoggingHelper _log = new LoggingHelper("FormSetupOrderManagement");
        #endregion

        #region CTor & Operations
        /// <summary>
        /// Constructor for FormSetupOrderManagement
        /// </summary>
        /// <param name="viewSettings">Contains view settings passed from the controller to the view.</param>
        public FormSetupOrderManagement(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the controller of this form as its expected interface.
        /// </summary>
        private IController MyController
        {
            get { return base.Controller as IController; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Events
        /// <summary>
        /// This method is invoked when the save button is selected.
        /// </summary>
        /// <param name="sender">The object raising this event.</param>
        /// <param name="e">Event args.</param>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            MyController.SaveBtnClicked();
        }

        /// <summary>
        /// This method is invoked when the cancel button is selected.
        /// </summary>
        /// <param name="sender">The object raising this event.</param>
        /// <param name="e">Event args.</param>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            HandlePrevious();
        }

        /// <summary>
        /// Handles the Click event for a progress checkbox pressed by the user.
        /// </summary>
        /// <param name="sender">Object that rasied this event. Expects object of type ImageToggleButton.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void ssProgressCheck_Click(object sender, EventArgs e)
        {
            try
            {
                ImageToggleButton check = sender as ImageToggleButton;
                if (null == check)
                    return;

                int column = (int)check.Tag;

                // Delegate a request to the controller to show/hide the column.
                MyController.SetDisplayProgress(column, check.Checked);
            }
            catch(Exception ex)
            {
                _log.LogErr("Exception occurred while handling a event from a checkbox being selected in the list. {0}", ex.ToString());
            }

            // Always update as the state of the check may or may not be toggled depending on controller response.
            RefreshView();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Updates the GUI based on the controller state.
        /// </summary>
        private void RefreshView()
        {
            // Enable Save button base on Controller setting.
            this.btnSave.Enabled = MyController.EnableSaveBtn;
        }

        /// <summary>
        /// Populates the list of columns that can be shown in the order management tool.
        /// </summary>
        private void SetupColumnList()
        {
            try
            {
                // Disables the control's internal update/draw functionality while it builds up data.
                ssColumns.ResetControlList();

                // Obtain all columns and attach it to the control for display.
                for (int i = 0; i < MyController.NumberColumns; i++)
                {
                    // Take advantage of SmoothScrollBox internal control collection row support
                    // by generating a list of controls to display for a single row.
                    ArrayList row = new ArrayList();

                    //------------------------------------

                    // Add a button for this column along with check box state.
                    ImageToggleButton check = new ImageToggleButton();
                    check.DatabaseKey = "CommonAdminForm.Checkbox";

                    // Attach the index used for this column. -- Useful when wanting to inform controller of state later.
                    check.Tag = i;
                    check.Size = new Size(43, 43);

                    // Set the check box state based on controller info.
                    check.Checked = MyController.GetDisplayProgress(i);

                    // Set the Name attribute to the column identifier.
                    check.Name = MyController.GetColumnNameKey(i);

                    // Handle the click event.
                    check.Click += new EventHandler(ssProgressCheck_Click);
                    row.Add(check);

                    //------------------------------------

                    // A column that really has no purpose other than to center the check button 
                    // such that entire scroll box row selection works.
                    TransparentLabel spacer = new TransparentLabel();
                    spacer.Size = new Size(20, 48);
                    spacer.FontCategory = TextCategory.Small;
                    spacer.TextAlign = ContentAlignment.MiddleLeft;
                    spacer.Text = string.Empty;            
                    row.Add(spacer);

                    //------------------------------------

                    // Add a label to go with the check button as part of an entire row.
                    TransparentLabel name = new TransparentLabel();
                    name.Size = new Size(200, 40);
                    name.FontCategory = TextCategory.Small;
                    name.TextAlign = ContentAlignment.MiddleLeft;
                    // Set what name should be displayed to user.
                    name.DatabaseKey = MyController.GetColumnNameKey(i);
                    row.Add(name);

                    // Add this row to the scroll control.
                    ssColumns.AddControls(row, i);
                }
            }
            catch(Exception ex)
            {
                _log.LogErr("Exception occurred while setting up the print size smooth scroll list. {0}", ex.ToString());
            }
        }
        #endregion

        #region IKioskViewTransition Implementation
        /// <summary>
        /// Notifies the object when the kiosk changes the current view. This method is called after 
        /// the view has been displayed and has received focus.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                // Allow controller perform any pending actions.
                MyController.EnteringForm();

                // Setup list of columns to appear on this form.
                SetupColumnList();

                // Make sure the view is up to date.
                RefreshView();
            }
            catch(Exception ex)
            {
                _log.LogErr("Exception occurred while activating the view. {0}", ex.ToString());
            }
        }
        #endregion
    }
}
