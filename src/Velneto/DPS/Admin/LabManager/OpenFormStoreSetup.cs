/*
 * Shows a weekly grid of store times, one row control per day, and lets the user pick a day, mark
 * it open or closed, and start a modify step for its times. All times and open flags come from and
 * go to the controller behind IFormStoreSetupController. The form only maps each DayOfWeek to its
 * row and formats the values. The constructor builds that day-to-row map once the designer has
 * created the rows. Each activation hands the map to the controller, refills the grid unless the
 * controller reports re-entry, and selects the default day. Any modify or open toggle marks the
 * data changed and enables Save.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;

namespace Velneto.DPS.Admin.LabManager
{
    public partial class FormStoreSetup : FormSetupBase, IKioskViewTransition
    {
        #region Fields

        /// <summary>
        /// Filled on each activation with the controller's five time getters, in the grid's column
        /// order.
        /// </summary>
        private List<GetTimeForDay> _timeMethods;
        /// <summary>
        /// Row 1 at the top holds Monday and row 7 at the bottom holds Sunday, so this map, not the
        /// enum order, decides which row shows which day.
        /// </summary>
        private Dictionary<DayOfWeek, StoreTimeListItemControl> _timeGridRows;
        /// <summary>
        /// The one highlighted row; it is null until the first SelectRow. The modify and open
        /// handlers read its Day, so they depend on activation having made a selection.
        /// </summary>
        private StoreTimeListItemControl _selectedRow;

        #endregion

        #region Properties
        
        public new IFormStoreSetupController MyController
        {
            // Cast on every access; a controller that does not implement the interface throws
            // InvalidCastException here.
            get { return (IFormStoreSetupController)this.Controller; }
        }

        #endregion

        #region Constructor

        public FormStoreSetup(ViewSettings vs) : base(vs)
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because it stores the row controls that
            // InitializeComponent creates and would otherwise store nulls.
            this.InitializeTimeGridRows();
        }

        #endregion

        #region Handle View Transitions


        public void KioskViewActivated()
        {

            // The controller receives the day-to-row map before any row is read or filled.
            MyController.EnteringForm( this._timeGridRows );
            _timeMethods = new List<GetTimeForDay>();
            _timeMethods.Add( MyController.GetStartUpTime );
            _timeMethods.Add( MyController.GetEarliestPickup );
            _timeMethods.Add( MyController.GetLatestPickup );
            _timeMethods.Add( MyController.GetSamedayPickup );
            _timeMethods.Add( MyController.GetNextMultiCutoff );

            // On re-entry the rows keep the text they already show, and Save keeps its earlier
            // enabled state.
            if ( !MyController.ReEntering )
            {
                LoadTimeGrid();
            }
            SelectRow( _timeGridRows[MyController.DefaultDaySelection] );
            // Modify is usable only when the default day is open.
            this.btnModify.Enabled = MyController.GetIsStoreOpen( MyController.DefaultDaySelection );
            if ( !MyController.ReEntering )
            {
                this.btnSave.Enabled = false;
            }
        }

        #endregion      

        #region Member Functions

        /// <summary>
        /// Saves the store settings through the controller.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            this.MyController.Save();
        }

        /// <summary>
        /// Cancels the changes through the controller.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            this.MyController.Cancel();
        }

        private void LoadTimeGrid()
        {
            // Sunday (0) through Saturday (6) covers all seven keys in the map.
            for( DayOfWeek day = DayOfWeek.Sunday;
                day <= DayOfWeek.Saturday;
                day++ )
            {
                this.DisplayRowForDay( day );
            }
        }

        private void DisplayRowForDay(DayOfWeek day)
        {
            // Stores the enum name, e.g. "Monday". SelectRow and the button handlers parse it back
            // with Enum.Parse, so it must stay an exact DayOfWeek name.
            this._timeGridRows[day].Day = day.ToString();
            // Assigns the controller's open flag to the row, then branches on the assigned value.
            if ( this._timeGridRows[day].IsStoreOpen = this.MyController.GetIsStoreOpen(day) )
            {
                this.DisplayTimesForDay( day );
            }
            else
            {
                this.DisplayBlanksForDay( day );
            }
        }

        private void DisplayTimesForDay( DayOfWeek day )
        {
            // ToShortTimeString uses the current culture, so a time may show as "9:30 AM" or
            // "09:30".
            this._timeGridRows[day].StartupTime = this.MyController.GetStartUpTime( day ).ToShortTimeString();
            this._timeGridRows[day].EarliestPickupTime = this.MyController.GetEarliestPickup( day ).ToShortTimeString();
            this._timeGridRows[day].LatestPickupTime = this.MyController.GetLatestPickup( day ).ToShortTimeString();
            this._timeGridRows[day].SamedayPickupTime = this.MyController.GetSamedayPickup( day ).ToShortTimeString();
            this._timeGridRows[day].NextMultiCutoffTime = this.MyController.GetNextMultiCutoff( day ).ToShortTimeString();
        }

        private void DisplayBlanksForDay( DayOfWeek day )
        {
            // A closed day shows BLANK_TIME in all five columns.
            this._timeGridRows[day].StartupTime 
                = this._timeGridRows[day].EarliestPickupTime 
                = this._timeGridRows[day].LatestPickupTime 
                = this._timeGridRows[day].SamedayPickupTime 
                = this._timeGridRows[day].NextMultiCutoffTime 
                = FormStoreSetup.BLANK_TIME;
        }

        private void InitializeTimeGridRows()
        {
            this._timeGridRows = new Dictionary<DayOfWeek, StoreTimeListItemControl>();
            this._timeGridRows.Add( DayOfWeek.Monday, this.storeTimeListItemControl1 );
            this._timeGridRows.Add( DayOfWeek.Tuesday, this.storeTimeListItemControl2 );
            this._timeGridRows.Add( DayOfWeek.Wednesday, this.storeTimeListItemControl3 );
            this._timeGridRows.Add( DayOfWeek.Thursday, this.storeTimeListItemControl4 );
            this._timeGridRows.Add( DayOfWeek.Friday, this.storeTimeListItemControl5 );
            this._timeGridRows.Add( DayOfWeek.Saturday, this.storeTimeListItemControl6 );
            this._timeGridRows.Add( DayOfWeek.Sunday, this.storeTimeListItemControl7 );
        }

        private void SelectRow( StoreTimeListItemControl row )
        {
            // Picking the row that is already selected leaves the highlight as it is but still
            // refreshes the toggle.
            if ( row!= this._selectedRow )
            {
                if ( this._selectedRow != null )
                {
                    this._selectedRow.IsSelected = false;
                }

                this._selectedRow = row;
                this._selectedRow.IsSelected = true;
            }
            // The toggle is checked when the day is closed, so Checked means closed, not open.
            this.btnStoreOpen.Checked = !MyController.GetIsStoreOpen((DayOfWeek)Enum.Parse(typeof(DayOfWeek), row.Day));
        }


        private void hasChanged()
        {
            this.MyController.ChangesMade = true;
            this.btnSave.Enabled = true;
        }

        #endregion

        #region Event Handlers

        private void storeTimeListItem_Click(object sender, EventArgs e)
        {
            this.SelectRow( (StoreTimeListItemControl)sender );
            this.btnModify.Enabled = ((StoreTimeListItemControl)sender).IsStoreOpen;
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            // Changes are marked after Modify returns, whatever Modify did.
            this.MyController.Modify( (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this._selectedRow.Day ) );
            this.hasChanged();
        }

        private void btnStoreOpen_Click( object sender, EventArgs e )
        {
            this.hasChanged();
            DayOfWeek day = (DayOfWeek)Enum.Parse( typeof( DayOfWeek ), this._selectedRow.Day );
            // The row's new open state is the inverse of the toggle. Example: checking the toggle
            // on Tuesday sets IsStoreOpen to false, blanks the row, disables Modify, and reports
            // Tuesday closed. Reopening a day fills its times from the getters before
            // SetIsStoreOpen is called.
            if ( this._selectedRow.IsStoreOpen = !this.btnStoreOpen.Checked)
            {
                this.DisplayTimesForDay( day );
            }
            else
            {
                this.DisplayBlanksForDay( day );
            }
            this.btnModify.Enabled = this._selectedRow.IsStoreOpen;
            this.MyController.SetIsStoreOpen( day, this._selectedRow.IsStoreOpen );
        }

        #endregion

        #region IFormStoreSetupController interface

        /// <summary>
        /// The contract the form relies on. The getters return values for one day, ReEntering
        /// decides whether the grid is reloaded, and DefaultDaySelection picks the row selected on
        /// activation.
        /// </summary>
        public interface IFormStoreSetupController
        {

            void Save();
            
            void Cancel();

            void Modify( DayOfWeek day );

            void EnteringForm( Dictionary<DayOfWeek, StoreTimeListItemControl> timeGridRows );

            void SetIsStoreOpen( DayOfWeek day, bool storeOpen );

            DateTime GetStartUpTime( DayOfWeek day );
            DateTime GetEarliestPickup( DayOfWeek day );
            DateTime GetLatestPickup( DayOfWeek day );
            DateTime GetNextMultiCutoff( DayOfWeek day );
            DateTime GetSamedayPickup( DayOfWeek day );

            bool GetIsStoreOpen( DayOfWeek day );

            bool ChangesMade { get; set; }
            bool ReEntering { get; }
            DayOfWeek DefaultDaySelection { get; }

        }

        #endregion

        /// <summary>
        /// Matches the signature of the controller's five time getters, so they can be held in one
        /// list.
        /// </summary>
        private delegate DateTime GetTimeForDay( DayOfWeek day );

    }
}
