/*
 * A kiosk screen that lets the customer use either their own photos or the photos of one contact
 * fetched through the controller for the current IPR. Each activation resets the screen, loads
 * text keyed by `CurrentIprIdentifier`, then either shows an input error or posts
 * `BeginGetContacts`. The first fetch runs on a thread-pool worker while a modal progress dialog
 * blocks the UI thread. The worker marshals its results back to the UI thread through the dialog
 * close, the list fill and the reveal steps. The scroll list is virtual: it asks this form for row
 * controls by index, so `_contacts` array positions, list row numbers and `_lastSelectedRow` must
 * all agree. `HandleAction` reads the toggles and the list selection to tell the controller which
 * photos to use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;


using Velneto.MITETEC.Helpers;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponentsXL;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// Besides being the form, the class feeds the Done action keys, reacts to view activation and
    /// builds the list's row controls on demand through `GetControl` and `DoneWithControl`.
    /// </summary>
    public class FormSelectContactXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IProvideScrollingControls
    {
        #region Member variables
        /// <summary>
        /// When the fetch finishes sooner than this, `GetContacts` blocks for the rest. For
        /// example, a 0.3 s fetch waits 2000 − 300 = 1700 ms before closing the dialog.
        /// </summary>
        private const int _PROGRESS_DIALOG_MIN_DURATION_SECONDS = 2;
        /// <summary>
        /// Sentinel for "no row highlighted"; it equals the designer's initial
        /// `NumberOfSelectedRow` of -1.
        /// </summary>
        private const int _NO_SELECTION_INDEX = -1;

        private const string _LIST_DARK_TOP_BACKGROUND =
            "FormSelectContact.List.DarkTopBackground";

        private const string _LIST_LIGHT_TOP_BACKGROUND =
            "FormSelectContact.List.LightTopBackground";

        /// <summary>
        /// The resolved text of this key, with trailing periods trimmed, is substituted into both
        /// the instructions and the no-selection message.
        /// </summary>
        private const string _MY_PHOTOS_LABEL_TEXT = "FormSelectContact.MyPhotos";

        /// <summary>
        /// `GetControl` reads this to draw rows that are rebuilt while scrolling, so the highlight
        /// survives a row being recreated. `AddContactsToList` resets it on every rebuild.
        /// </summary>
        private int _lastSelectedRow = _NO_SELECTION_INDEX;

        /// <summary>
        /// Created lazily by `UpdateGettingContacts` and set back to null by
        /// `CloseGettingContacts`, so each background fetch gets a new dialog.
        /// </summary>
        private KioskMessageBoxXL _gettingContactsDialog;
        /// <summary>
        /// Null after `KioskViewActivated` until a fetch completes. After a fetch it is never null,
        /// only possibly empty. Index i here is row i of `_contactList`.
        /// </summary>
        private IContact[] _contacts;
        #endregion

        #region public methods
        public FormSelectContactXL(ViewSettings viewSettings)
            : base( viewSettings )
        {
            this.InitializeComponent();
            _contactList.UseSlideScrolling = true;
            // Row taps arrive as a row number, handled by `_contactList_ClickEvent`.
            _contactList.ClickEvent += new ClickEventHandler( _contactList_ClickEvent );
        }
        #endregion

        #region new event handlers
        //-------------------------------------------------------------------
        private void _myPhotos_Click( object sender, EventArgs e )
        {
            // The two toggles are kept mutually exclusive by hand in every handler.
            this._myPhotos.Checked = true;
            this._contactsPhotos.Checked = false;

            this._selectedName.Text = string.Empty;

            // Rebuilding the rows resets `_lastSelectedRow` to -1, so every row is recreated
            // unhighlighted. This drops the visible contact choice when "my photos" is picked.
            this._contactList.RemoveAllRows();
            this.AddContactsToList();
        }
        //-------------------------------------------------------------------
        private void _contactsPhotos_Click( object sender, EventArgs e )
        {
            this._contactsPhotos.Checked = true;
            this._myPhotos.Checked = false;

            // Picks the first contact only when nothing is highlighted, so switching back keeps an
            // earlier choice.
            if ( _NO_SELECTION_INDEX == _lastSelectedRow )
            {
                this.SelectFirstContact();
            }
        }
        //-------------------------------------------------------------------
        private void _contactList_ClickEvent(int rownum)
        {
            // Only the previously highlighted row is redrawn as deselected, rather than refreshing
            // every row.
            if (_NO_SELECTION_INDEX != _lastSelectedRow)
            {
                // Kiosk35 - JIRA 935 - updating only last selected row.
                ContactItemXL lastSelectedItem = (ContactItemXL)_contactList.GetControlsInRow(_lastSelectedRow)[0];
                lastSelectedItem.ContactDeselected();
            }

            // Tapping a contact implies the contacts option, so the toggles follow the list.
            this._myPhotos.Checked = false;
            this._contactsPhotos.Checked = true;

            _lastSelectedRow = rownum;

            // **------------------------------------------**
            // ** Get the list of all controls in the row **
            // **--------------------------------------**
            List<Control> controlList = this._contactList.GetControlsInRow(_lastSelectedRow);

            // A row without controls cannot be shown as selected. Falling back to the sentinel
            // keeps the next click from indexing `[0]` into an empty row list.
            if (0 < controlList.Count)
            {
                ContactItemXL selectedContactItem = (ContactItemXL)controlList[0];

                // Kiosk35 - JIRA 935 - updating only last selected row.
                selectedContactItem.ContactSelected();
                // Update the selected name label. 
                _selectedName.Text = selectedContactItem.ContactName;
            }
            else
            {
                _lastSelectedRow = _NO_SELECTION_INDEX;
            }
        }
        #endregion

        #region code that was there
        //-------------------------------------------------------------------
        private FormSelectContact.IControllerSelectContact MyController
        {
            // Cast with `as`, so a controller of another type yields null here.
            get { return this.Controller as FormSelectContact.IControllerSelectContact; }
        }
        //-------------------------------------------------------------------
        private void BeginGetContacts()
        {
            // The first visit fetches in the background. `UpdateGettingContacts` runs
            // synchronously here because this method is already on the UI thread, so the dialog
            // exists before the worker is queued. The worker's close is posted with `BeginInvoke`,
            // so it is handled inside the `ShowDialog` message loop even when the fetch finishes
            // first.
            if ( ! MyController.HasContacts )
            {
                // The contacts have not been retrieved yet, so fetch them in
                // the background while a progress dialog is shown.
                UpdateGettingContacts(
                    "FormSelectContact.GettingContacts." +
                    MyController.CurrentIprIdentifier );

                ThreadPool.QueueUserWorkItem(
                    new WaitCallback( GetContacts ), true );

                _gettingContactsDialog.ShowDialog();
            }
            else
            {
                // We already have contacts, get them again to make sure we
                // have a fresh list of them (it is very unlikely that the
                // contacts will ever change, but we should do the job
                // correctly anyway)
                GetContacts( false );
            }
        }
        //-------------------------------------------------------------------
        private void GetContacts( object bWaitDialog )
        {
            // Typed as object to fit `WaitCallback`. A null argument is treated as `true`, that
            // is, wait-dialog mode.
            bool useWaitDialog = (bool)( bWaitDialog ?? true );

            // if this method was called by a background thread and was passed
            // a true parameter, it will add a delay to the collection of
            // contacts so that when the dialog is closed there will be a
            // little less "flicker".
            if ( useWaitDialog )
            {
                // This allows the the progress dialog to display before
                // the posssibility that IPR will have accumulated the contacts.
                Thread.Sleep( 50 );
            }

            // Timestamps around the controller call measure the fetch alone; the 50 ms sleep above
            // is not counted.
            DateTime dtGetContacts = DateTime.Now;

            // Get the users contacts
            _contacts = MyController.GetContacts();
            // `HandleAction` reads `_contacts.Length` without a null check and relies on this
            // substitution.
            if ( null == _contacts )
            {
                // if IPR returns a null use an empty array
                _contacts = new IContact[ 0 ];
            }

            DateTime dtGotContacts = DateTime.Now;

            if ( useWaitDialog )
            {
                TimeSpan ts = dtGotContacts - dtGetContacts;
                if ( ts.TotalSeconds < _PROGRESS_DIALOG_MIN_DURATION_SECONDS )
                {
                    // Joining the current thread cannot complete, so this just blocks the worker
                    // for the remaining milliseconds. The cast truncates any fraction.
                    System.Threading.Thread.CurrentThread.Join(
                        (int)( 1000 * _PROGRESS_DIALOG_MIN_DURATION_SECONDS - ts.TotalMilliseconds ) );
                }
            }
            // From the worker, each of these three calls posts itself to the UI thread, so they
            // run there in this order. From the UI thread (the `false` path) they run directly.
            CloseGettingContacts();

            // Add the list of contacts to the list
            AddContactsToList();
            ShowContactList();
        }
        //-------------------------------------------------------------------
        private void ShowContactList()
        {
            // Marshals to the UI thread before touching controls, like every other UI helper here.
            if ( this.InvokeRequired )
            {
                BeginInvoke( (MethodInvoker)ShowContactList );
            }
            else
            {
                _selectedName.Show();
                _selectedNameLabel.Show();
                _contactList.Show();
            }

        }
        //-------------------------------------------------------------------
        private void SelectFirstContact()
        {
            // Requires the list to have been filled already, since row 0's control is read back
            // from `_contactList`.
            if ( ( null != _contacts ) && ( 0 < _contacts.Count() ) )
            {
                this._selectedNameLabel.Visible = true;

                //**------------------------------------------**
                //** Setting the last selected row to be first as the 1st conatct is always selected **
                //**--------------------------------------**
                _lastSelectedRow = 0;
                // Setting the list's own selection is what `HandleAction` later reads, not
                // `_lastSelectedRow`.
                _contactList.NumberOfSelectedRow = _lastSelectedRow;

                //**------------------------------------------**
                //** Get the list of all controls in the row **
                //**--------------------------------------**
                List<Control> controlList = this._contactList.GetControlsInRow(_lastSelectedRow);
                // Each row is expected to hold its `ContactItemXL` as the first control.
                ContactItemXL selectedContactItem = (ContactItemXL)controlList[0];

                //**------------------------------------------**
                //* Kiosk35 - JIRA 935 - Update the selected name label. * 
                //**------------------------------------------**
                selectedContactItem.ContactSelected();
                _selectedName.Text = selectedContactItem.ContactName;
            }
        }
        //-------------------------------------------------------------------
        private void UpdateGettingContacts( string messageDbKey )
        {
            // A parameterised delegate is needed to marshal the key argument; `MethodInvoker`
            // takes none.
            if ( this.InvokeRequired )
            {
                BeginInvoke(
                    new UpdateGettingContactsHandler( UpdateGettingContacts ),
                    new object[] { messageDbKey } );
            }
            else
            {

                // Created once per fetch with empty button keys and owned by this form.
                if ( null == _gettingContactsDialog )
                {
                    this._gettingContactsDialog = new KioskMessageBoxXL();
                    this._gettingContactsDialog.Owner = this;
                    this._gettingContactsDialog.ButtonDatabaseKeys = string.Empty;
                }

                // A null or empty key keeps whatever message the dialog already has.
                if ( ! string.IsNullOrEmpty( messageDbKey ) )
                {
                    _gettingContactsDialog.MessageDatabaseKey = messageDbKey;
                }

                _gettingContactsDialog.UpdateButtonsAndLabels();
            }
        }
        //-------------------------------------------------------------------
        private void CloseGettingContacts()
        {
            // Also reached on the cached-contacts path, where the dialog is normally null, so the
            // crash-recovery check runs after every fetch.
            if ( this.InvokeRequired )
            {
                BeginInvoke(
                    (MethodInvoker)CloseGettingContacts );
            }
            else
            {

                if ( null != _gettingContactsDialog )
                {
                    // Nulling the field lets the next fetch create a fresh dialog.
                    _gettingContactsDialog.Close();
                    _gettingContactsDialog = null;
                }

                if ( MyController.IsCrashRecovery() )
                {
                    MyController.FindContactForCrashRecovery();
                }
            }
        }
        //-------------------------------------------------------------------
        private void AddContactsToList()
        {
            if ( this.InvokeRequired )
            {
                BeginInvoke(
                    (MethodInvoker)AddContactsToList );
            }
            else
            {
                // Any rebuild clears the highlight, so rows come back deselected from
                // `GetControl`.
                this._lastSelectedRow = _NO_SELECTION_INDEX;

                // Before the first fetch (for example, a "my photos" tap) there is nothing to add,
                // and the list stays empty.
                if ( null == this._contacts )
                {
                    return;
                }

                if ( 0 < this._contacts.Length )
                {
                    // Registers `_contacts.Length` virtual rows. The list calls back into
                    // `GetControl`/`DoneWithControl` as rows scroll into and out of view.
                    this._contactList.AddPsuedoControls( 0,
                                                         _contacts.Length,
                                                         1,
                                                         new ContactItemXL(),
                                                         this ); // 'this' is the IProvideScrollingControls
                }
                else
                {
                    // No contacts for this previewable, show My Photos and
                    // disable the ability to select the contacts photos
                    this._myPhotos.Checked = true;
                    // With zero contacts the customer is told so, "my photos" is forced, and the
                    // controller navigates on, so this screen is skipped.
                    this._contactsPhotos.Checked = false;

                    KioskMessageBoxXL noContacts = new KioskMessageBoxXL();
                    noContacts.Owner = this;
                    noContacts.MessageDatabaseKey =
                        "FormSelectContact.NoContactsAvailable." +
                        MyController.CurrentIprIdentifier;
                    noContacts.ButtonDatabaseKeys = "Dialog.Button.OK";
                    noContacts.LabelDatabaseKeys = "Common.OK";
                    noContacts.ShowDialog();
                    var close = noContacts.ButtonPressed;
                    noContacts.Dispose();

                    this.MyController.UseMyPhotos();
                    this.MyController.NavigateContinue();
                }
            }
        }
        //-------------------------------------------------------------------
        private void setupHelpMessage()
        {
            // The help is hidden by default each activation and shown only when per-IPR text
            // exists.
            this._contactHelpLabel.Visible = this._contactHelpPanel.Visible = false;

            string helpText =
                "FormSelectContact.MissingContactsHelp." +
                MyController.CurrentIprIdentifier;

            // A lookup that returns the key unchanged is treated as "no text for this IPR", and
            // the help stays hidden.
            if ( ! MediaSupport.Instance.GetTextString( helpText )
                               .Equals( helpText ) )
            {
                this._contactHelpLabel.TextDatabaseKey = helpText;
                this._contactHelpLabel.Visible = this._contactHelpPanel.Visible = true;
                this._contactHelpLabel.BringToFront();
            }
        }
        #endregion
        //=======================================================================
        #region new code
        //-------------------------------------------------------------------
        public override void HandleAction()
        {
            // "My photos" is also used when the fetch returned no contacts, whatever the toggles
            // say.
            if ( _myPhotos.Checked || _contacts.Length < 1 )
            {
                this.MyController.UseMyPhotos();
            }
            else
            {
                // Contacts were chosen but no row is selected in the list: explain and stay on
                // this screen.
                if ( this._contactList.NumberOfSelectedRow < 0 )
                {
                    KioskMessageBoxXL noContactSelected = new KioskMessageBoxXL();
                    noContactSelected.Owner = this;

                    string s = MediaSupport.Instance.GetTextString( _MY_PHOTOS_LABEL_TEXT );
                    // Trailing periods are trimmed so the label can sit mid-sentence in the
                    // substituted message.
                    s = s.TrimEnd( new char[] { '.' } );

                    string message =
                        MediaSupport.Instance.GetTextStringSubst(
                            "FormSelectContact.NoContactSelected." +
                            MyController.CurrentIprIdentifier, new string[] { s } );

                    noContactSelected.MessageText = message;

                    noContactSelected.ButtonDatabaseKeys = "Dialog.Button.OK";
                    noContactSelected.LabelDatabaseKeys = "Common.OK";
                    noContactSelected.ShowDialog();
                    var close = noContactSelected.ButtonPressed;
                    noContactSelected.Dispose();
                    noContactSelected = null;
                    // Returning before `base.HandleAction` keeps the screen from advancing.
                    return;
                }
                else
                {
                    // The list row number is used directly as the `_contacts` index.
                    this.MyController.UseContactsPhotos(
                        this._contacts[this._contactList.NumberOfSelectedRow] );
                }
            }

            base.HandleAction();
        }
        //-------------------------------------------------------------------
        public override ViewChange InitializeKioskFormView()
        {
            // The controller decides whether the screen is needed. On `RefuseChangeContinue` it is
            // asked to move on, and the answer is still returned to the caller.
            ViewChange answer = this.MyController.ShouldShowForm();
            if ( answer == ViewChange.RefuseChangeContinue )
            {
                this.MyController.NavigateContinue();
            }

            return answer;
        }
        //-------------------------------------------------------------------
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }
        //-------------------------------------------------------------------
        public string ActionTextKey
        {
            get { return "Navigate.Done"; }
        }
        //-------------------------------------------------------------------
        public bool ActionVisible
        {
            // The Done action is offered unconditionally; the validation happens in
            // `HandleAction`.
            get { return true; }
        }
        //-------------------------------------------------------------------
        public void KioskViewActivated()
        {
            // Runs on every activation, so all per-visit state is reset below.
            MyController.ViewActivated();

            // Default to the my photos option
            this._myPhotos.Checked = true;
            this._contactsPhotos.Checked = false;

            // Removing before adding keeps exactly one subscription per toggle over repeated
            // activations; removing an absent handler does nothing.
            _myPhotos.Click -= new EventHandler( _myPhotos_Click );
            _contactsPhotos.Click -= new EventHandler( _contactsPhotos_Click );

            _myPhotos.Click += new EventHandler( _myPhotos_Click );
            _contactsPhotos.Click += new EventHandler( _contactsPhotos_Click );

            this._contactList.RemoveAllRows();
            // Clearing the contacts forces `BeginGetContacts` to fetch again and keeps the
            // previous visit's rows from showing.
            this._contacts = null;

            this._selectedName.Text = string.Empty;

            string s = MediaSupport.Instance.GetTextString( _MY_PHOTOS_LABEL_TEXT );
            s = s.TrimEnd( new char[] { '.' } );

            // Every text key is suffixed with the IPR identifier, so each provider supplies its
            // own wording.
            base.MessageText =
                MediaSupport.Instance.GetTextStringSubst(
                    "FormSelectContact.Instructions." + MyController.CurrentIprIdentifier,
                    new string[] { s } );

            this._contactsPhotosLabel.DatabaseKey =
                "FormSelectContact.SelectFromContacts." +
                MyController.CurrentIprIdentifier;

            this._selectedNameLabel.DatabaseKey =
                "FormSelectContact.SelectedContact." +
                MyController.CurrentIprIdentifier;

            this.setupHelpMessage();

            // On incorrect input, no contacts are fetched; the dialog may route the customer to a
            // login screen instead.
            if ( !MyController.IsCorrectInput )
            {
                this.LaunchIncorrectInputDialog();
            }
            else
            {
                // We want to launch this asynchronously rather than wait for
                // this to finish before moving on to give the allusion that
                // the screen was loaded as fast as possible.
                BeginInvoke(
                    (MethodInvoker)( () => this.BeginGetContacts() ) );
            }
        }
        //-------------------------------------------------------------------
        private void LaunchIncorrectInputDialog()
        {
            // Shown modally and dismissed by the customer or after 30 seconds.
            KioskMessageBoxXL kmb = new KioskMessageBoxXL();
            kmb.TextColor =
                MediaSupport.Instance.GetColor( "Common.DialogText", Color.White );

            kmb.LabelDatabaseKeys = "Common.OK";
            kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
            kmb.MessageDatabaseKey = "FormSelectContactXL.IncorrectMedia";
            kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";

            kmb.AutoDismissSeconds = 30;
            kmb.TopMost = true;

            kmb.ShowDialog();
            if ( kmb != null )
            {
                kmb.Dispose();
                kmb = null;

                // Picks the login flow by IPR identifier. Any other identifier leaves the customer
                // on this screen with an empty list.
                switch ( MyController.CurrentIprIdentifier )
                {
                    case "IPR-PICASA":
                    case "IPR-DROPBOX":
                    case "IPR-DROPBOX-DOC":
                        MyController.NavigateFileInputLogin();
                        break;

                    case "IPR-FLICKR":
                    case "IPR-INSTAGRAM":
                    case "IPR-FACEBOOK":
                        MyController.NavigateWebLogin();
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion
        //=======================================================================
        #region IProvideScrollingControls members
        //-------------------------------------------------------------------
        public void DoneWithControl( Control control, int controlnum )
        {
            // Rows scrolled away are disposed, because `GetControl` builds a new item for every
            // request.
            control.Dispose();
            control = null;
        }
        //-------------------------------------------------------------------
        public Control GetControl( int controlnum )
        {
            //_contactlist only holds comntact items so typecast as such
            ContactItemXL item = new ContactItemXL();

            // The displayed name falls back from `Name` to `LastName` to `FirstName`. The first
            // non-empty one wins; if all are empty, `FirstName` is used as is.
            item.ContactName = _contacts[controlnum].Name;
            if ( string.IsNullOrEmpty( item.ContactName ) )
            {
                item.ContactName = _contacts[controlnum].LastName;
            }

            if ( string.IsNullOrEmpty( item.ContactName ) )
            {
                item.ContactName = _contacts[controlnum].FirstName;
            }

            item.ContactPictureUrl = _contacts[controlnum].PictureUrl;

            // Rows recreated while scrolling take their highlight from `_lastSelectedRow`.
            if ( controlnum == _lastSelectedRow )
            {
                item.ContactSelected();
            }
            else
            {
                item.ContactDeselected();
            }
            return item;
        }
        #endregion
        //=======================================================================
        #region Delegates
        //-------------------------------------------------------------------
        private delegate void UpdateContactControlsHandler( bool contactsEnabled );
        /// <summary>
        /// Used by `UpdateGettingContacts` to marshal its string argument through `BeginInvoke`.
        /// </summary>
        private delegate void UpdateGettingContactsHandler( string messageDbKey );
        #endregion
        //=======================================================================
        #region Component Destroyer (do not modify this function)
        //-------------------------------------------------------------------
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        //=======================================================================
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _contactList = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            _selectedName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _selectedNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _myPhotos = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            _contactsPhotos = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            _myPhotosLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _contactsPhotosLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _contactHelpLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._contactHelpPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // _contactList
            // 
            _contactList.AllowDeselection = true;
            _contactList.AllowScrollWrap = false;
            _contactList.AllowSlideScrolling = true;
            _contactList.BackgroundImageKey = "FormSelectContactXL.ScrollerBackground";
            _contactList.BorderAroundScrollList = 0;
            _contactList.BorderBetweenControls = 0;
            _contactList.BorderBetweenRows = 0;
            _contactList.BorderSize = 0;
            _contactList.DownButtonImageKey = "Common.ScrollArrowDown";
            _contactList.EnhanceSlideScrollingControl = 0;
            _contactList.HideScrollBar = false;
            _contactList.HorizontalBuffer = 0;
            _contactList.ImageKeyBackground = "FormSelectContactXL.ScrollerBackground";
            _contactList.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            _contactList.ImageKeyDownButton = "Common.ScrollArrowDown";
            _contactList.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            _contactList.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            _contactList.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            _contactList.ImageKeyUpButton = "Common.ScrollArrowUp";
            _contactList.LeftMargin = 0;
            _contactList.Location = new System.Drawing.Point( 20, 380 );
            _contactList.Name = "_contactList";
            _contactList.NumberOfSelectedRow = -1;
            _contactList.PauseLayoutRedrawing = false;
            _contactList.PauseUpdating = false;
            _contactList.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NoButtons;
            _contactList.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            _contactList.ScrollingAmount = 9;
            _contactList.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NoButtons;
            _contactList.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            _contactList.ScrollingSpeed = 30;
            _contactList.ScrollingSteps = 5;
            _contactList.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            _contactList.SelectedRow = -1;
            _contactList.SelectionAlwaysVisible = false;
            _contactList.ShowSelectedRow = false;
            _contactList.Size = new System.Drawing.Size( 1044, 620 );
            _contactList.TabIndex = 9;
            _contactList.TopMargin = 0;
            _contactList.TopRowAlwaysSelected = false;
            _contactList.UpButtonImageKey = "Common.ScrollArrowUp";
            _contactList.UseDeselection = true;
            _contactList.UseDividers = false;
            _contactList.UseScrollWrap = false;
            _contactList.UseSelectedRow = false;
            _contactList.UseSelectionAlwaysVisible = false;
            _contactList.UseSlideScrolling = true;
            _contactList.UseSnapToGrid = true;
            _contactList.UseTopRowAlwaysSelected = false;
            _contactList.UseVerticalDivider = false;
            _contactList.VerticalBuffer = 0;
            _contactList.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // _selectedName
            // 
            _selectedName.DatabaseKey = null;
            _selectedName.Font = new System.Drawing.Font( "Arial", 10F );
            _selectedName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            _selectedName.ForeColor = System.Drawing.Color.White;
            _selectedName.IdentifierForControl = null;
            _selectedName.Location = new System.Drawing.Point( 331, 328 );
            _selectedName.Name = "_selectedName";
            _selectedName.Size = new System.Drawing.Size( 683, 38 );
            _selectedName.StaticContentControl = true;
            _selectedName.TabIndex = 11;
            _selectedName.Text = "label";
            _selectedName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            _selectedName.TextAlignLocked = false;
            _selectedName.TextColorKey = null;
            _selectedName.TextDatabaseKey = null;
            _selectedName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            _selectedName.TextMargin = 0;
            _selectedName.TextOpacity = 255;
            _selectedName.TextTrimming = System.Drawing.StringTrimming.Word;
            _selectedName.TextUseParentText = true;
            _selectedName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _selectedNameLabel
            // 
            _selectedNameLabel.DatabaseKey = "FormSelectContact.SelectedContact";
            _selectedNameLabel.Font = new System.Drawing.Font( "Arial", 10F );
            _selectedNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            _selectedNameLabel.ForeColor = System.Drawing.Color.White;
            _selectedNameLabel.IdentifierForControl = null;
            _selectedNameLabel.Location = new System.Drawing.Point( 20, 328 );
            _selectedNameLabel.Name = "_selectedNameLabel";
            _selectedNameLabel.Size = new System.Drawing.Size( 304, 38 );
            _selectedNameLabel.StaticContentControl = true;
            _selectedNameLabel.TabIndex = 10;
            _selectedNameLabel.Text = "label";
            _selectedNameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            _selectedNameLabel.TextAlignLocked = false;
            _selectedNameLabel.TextColorKey = null;
            _selectedNameLabel.TextDatabaseKey = "FormSelectContact.SelectedContact";
            _selectedNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            _selectedNameLabel.TextMargin = 0;
            _selectedNameLabel.TextOpacity = 255;
            _selectedNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            _selectedNameLabel.TextUseParentText = true;
            _selectedNameLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _myPhotos
            // 
            _myPhotos.Checked = false;
            _myPhotos.DatabaseKey = "Common.Radio";
            _myPhotos.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Sample;
            _myPhotos.Hilighted = false;
            _myPhotos.IdentifierForControl = null;
            _myPhotos.Location = new System.Drawing.Point( 16, 100 );
            _myPhotos.Name = "_myPhotos";
            _myPhotos.SecureLogging = false;
            _myPhotos.Size = new System.Drawing.Size( 87, 87 );
            _myPhotos.StaticContentControl = true;
            _myPhotos.TabIndex = 81;
            _myPhotos.Text = null;
            _myPhotos.TextAlignLocked = false;
            _myPhotos.TextColorKey = null;
            _myPhotos.TextDatabaseKey = null;
            _myPhotos.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Sample;
            _myPhotos.TextMargin = 0;
            _myPhotos.TextOpacity = 255;
            _myPhotos.TextTrimming = System.Drawing.StringTrimming.Word;
            _myPhotos.TextUseParentText = false;
            _myPhotos.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _contactsPhotos
            // 
            _contactsPhotos.Checked = false;
            _contactsPhotos.DatabaseKey = "Common.Radio";
            _contactsPhotos.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Sample;
            _contactsPhotos.Hilighted = false;
            _contactsPhotos.IdentifierForControl = null;
            _contactsPhotos.Location = new System.Drawing.Point( 16, 234 );
            _contactsPhotos.Name = "_contactsPhotos";
            _contactsPhotos.SecureLogging = false;
            _contactsPhotos.Size = new System.Drawing.Size( 87, 87 );
            _contactsPhotos.StaticContentControl = true;
            _contactsPhotos.TabIndex = 83;
            _contactsPhotos.Text = null;
            _contactsPhotos.TextAlignLocked = false;
            _contactsPhotos.TextColorKey = null;
            _contactsPhotos.TextDatabaseKey = null;
            _contactsPhotos.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Sample;
            _contactsPhotos.TextMargin = 0;
            _contactsPhotos.TextOpacity = 255;
            _contactsPhotos.TextTrimming = System.Drawing.StringTrimming.Word;
            _contactsPhotos.TextUseParentText = false;
            _contactsPhotos.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _myPhotosLabel
            // 
            _myPhotosLabel.DatabaseKey = "FormSelectContact.MyPhotos";
            _myPhotosLabel.Font = new System.Drawing.Font( "Arial", 10F );
            _myPhotosLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            _myPhotosLabel.ForeColor = System.Drawing.Color.White;
            _myPhotosLabel.IdentifierForControl = null;
            _myPhotosLabel.Location = new System.Drawing.Point( 109, 112 );
            _myPhotosLabel.Name = "_myPhotosLabel";
            _myPhotosLabel.Size = new System.Drawing.Size( 715, 62 );
            _myPhotosLabel.StaticContentControl = true;
            _myPhotosLabel.TabIndex = 82;
            _myPhotosLabel.Text = "label";
            _myPhotosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _myPhotosLabel.TextAlignLocked = false;
            _myPhotosLabel.TextColorKey = null;
            _myPhotosLabel.TextDatabaseKey = "FormSelectContact.MyPhotos";
            _myPhotosLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            _myPhotosLabel.TextMargin = 0;
            _myPhotosLabel.TextOpacity = 255;
            _myPhotosLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            _myPhotosLabel.TextUseParentText = true;
            _myPhotosLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _contactsPhotosLabel
            // 
            _contactsPhotosLabel.DatabaseKey = "FormSelectContact.SelectFromContacts";
            _contactsPhotosLabel.Font = new System.Drawing.Font( "Arial", 10F );
            _contactsPhotosLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            _contactsPhotosLabel.ForeColor = System.Drawing.Color.White;
            _contactsPhotosLabel.IdentifierForControl = null;
            _contactsPhotosLabel.Location = new System.Drawing.Point( 109, 246 );
            _contactsPhotosLabel.Name = "_contactsPhotosLabel";
            _contactsPhotosLabel.Size = new System.Drawing.Size( 715, 62 );
            _contactsPhotosLabel.StaticContentControl = true;
            _contactsPhotosLabel.TabIndex = 84;
            _contactsPhotosLabel.Text = "label";
            _contactsPhotosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _contactsPhotosLabel.TextAlignLocked = false;
            _contactsPhotosLabel.TextColorKey = null;
            _contactsPhotosLabel.TextDatabaseKey = "FormSelectContact.SelectFromContacts";
            _contactsPhotosLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            _contactsPhotosLabel.TextMargin = 0;
            _contactsPhotosLabel.TextOpacity = 255;
            _contactsPhotosLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            _contactsPhotosLabel.TextUseParentText = true;
            _contactsPhotosLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _contactHelpLabel
            // 
            _contactHelpLabel.DatabaseKey = "Help MessagE";
            _contactHelpLabel.Font = new System.Drawing.Font( "Arial", 10F );
            _contactHelpLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            _contactHelpLabel.ForeColor = System.Drawing.Color.White;
            _contactHelpLabel.IdentifierForControl = null;
            _contactHelpLabel.Location = new System.Drawing.Point( 1088, 386 );
            _contactHelpLabel.Name = "_contactHelpLabel";
            _contactHelpLabel.Size = new System.Drawing.Size( 347, 175 );
            _contactHelpLabel.StaticContentControl = true;
            _contactHelpLabel.TabIndex = 85;
            _contactHelpLabel.Text = "label";
            _contactHelpLabel.TextAlignLocked = false;
            _contactHelpLabel.TextColorKey = "Common.Color.Black";
            _contactHelpLabel.TextDatabaseKey = "Help MessagE";
            _contactHelpLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            _contactHelpLabel.TextMargin = 0;
            _contactHelpLabel.TextOpacity = 255;
            _contactHelpLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            _contactHelpLabel.TextUseParentText = true;
            _contactHelpLabel.Trimming = System.Drawing.StringTrimming.Word;
            _contactHelpLabel.Visible = false;
            // 
            // _contactHelpPanel
            // 
            this._contactHelpPanel.DatabaseKey = "FormSelectContact.HelpBackground";
            this._contactHelpPanel.Location = new System.Drawing.Point( 1072, 380 );
            this._contactHelpPanel.Name = "_contactHelpPanel";
            this._contactHelpPanel.Size = new System.Drawing.Size( 386, 620 );
            this._contactHelpPanel.TabIndex = 88;
            this._contactHelpPanel.TabStop = false;
            this._contactHelpPanel.Visible = false;
            // 
            // FormSelectContactXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1920, 1080 );
            this.Controls.Add( _contactHelpLabel );
            this.Controls.Add( this._contactHelpPanel );
            this.Controls.Add( _contactsPhotosLabel );
            this.Controls.Add( _contactsPhotos );
            this.Controls.Add( _myPhotosLabel );
            this.Controls.Add( _myPhotos );
            this.Controls.Add( _selectedName );
            this.Controls.Add( _selectedNameLabel );
            this.Controls.Add( _contactList );
            this.Name = "FormSelectContactXL";
            this.Text = "FormSelectContact";
            this.Controls.SetChildIndex( _contactList, 0 );
            this.Controls.SetChildIndex( _selectedNameLabel, 0 );
            this.Controls.SetChildIndex( _selectedName, 0 );
            this.Controls.SetChildIndex( _myPhotos, 0 );
            this.Controls.SetChildIndex( _myPhotosLabel, 0 );
            this.Controls.SetChildIndex( _contactsPhotos, 0 );
            this.Controls.SetChildIndex( _contactsPhotosLabel, 0 );
            this.Controls.SetChildIndex( this._contactHelpPanel, 0 );
            this.Controls.SetChildIndex( _contactHelpLabel, 0 );
            this.ResumeLayout( false );
        }

        #endregion
        //=======================================================================
        #region User Interface member variables
        private System.ComponentModel.IContainer components = null;

        //GUI member variables for the Form Select Context
        private SmoothScrollBox _contactList;
        private TransparentLabel _selectedNameLabel;
        private TransparentLabel _selectedName;
        private ImageToggleButton _myPhotos;
        private ImageToggleButton _contactsPhotos;
        private TransparentLabel _myPhotosLabel;
        private TransparentLabel _contactsPhotosLabel;
        private TransparentLabel _contactHelpLabel;
        /// <summary>
        /// Shown and hidden together with `_contactHelpLabel` by `setupHelpMessage`.
        /// </summary>
        protected BorderPanel _contactHelpPanel;
        #endregion
    }
}
