using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// Select Contacts/Profiles form.
    /// </summary>
    public partial class FormSelectContact : KioskFormBase, IKioskActionSettings, IKioskViewTransition, IProvideScrollingControls
    {
        /// <summary>
        /// We want to show that we are getting contacts for at least this long (even if it happens
        /// faster). It is disconcerting when this screen appears and disappears very quickly.
        /// </summary>
        private const int _PROGRESS_DIALOG_MIN_DURATION_SECONDS = 2;
        private const int _NO_SELECTION_INDEX = -1;

        private const string _LIST_DARK_TOP_BACKGROUND = "FormSelectContact.List.DarkTopBackground";
        private const string _LIST_LIGHT_TOP_BACKGROUND = "FormSelectContact.List.LightTopBackground";
        private const string _MY_PHOTOS_LABEL_TEXT = "FormSelectContact.MyPhotos";

        private KioskMessageBox _gettingContactsDialog = null;
        private IContact[] _contacts = null;
        private int _lastSelectedRow = -1;

        private delegate void UpdateContactControlsHandler(bool contactsEnabled);
        private delegate void UpdateGettingContactsHandler(string messageDbKey);

        /// <summary>
        /// Define the controller interface that drives this view.
        /// </summary>
        public interface IControllerSelectContact
        {
            /// <summary>
            /// IPR version supports contacts.
            /// </summary>
            bool IprSupportsContacts { get; }

            /// <summary>
            /// IPR has at least one contact for the current logged-in user.
            /// </summary>
            bool HasContacts { get; }

            /// <summary>
            /// Dirctory name of the IPR to use.
            /// </summary>
            string CurrentIprIdentifier { get; }
            
            /// <summary>
            /// Notify controller that the view has been activated. Call this BEFORE trying to use IsIprSupportContacts().
            /// </summary>
            void ViewActivated();

            /// <summary>
            /// Get the contacts supported by IPR for the current logged-in user.
            /// </summary>
            /// <returns>Contact list may be empty. Will not be null.</returns>
            IContact[] GetContacts();

            /// <summary>
            /// Use My Photos.
            /// </summary>
            void UseMyPhotos();

            /// <summary>
            /// Use Contact's photos.
            /// </summary>
            /// <param name="selectedContact"></param>
            void UseContactsPhotos(IContact selectedContact);

            /// <summary>
            /// Navigate to next form without showing this form.
            /// </summary>
            /// <remarks>Use when not showing this form at all.</remarks>
            void NavigateContinue();

            /// <summary>
            /// The XL screen: Continue when shown, RefuseChangeContinue when it is left out (the IPR offers no contacts).
            /// </summary>
            ViewChange ShouldShowForm();

            /// <summary>
            /// The XL screen: the session's input is the online service (IPR) whose contacts it offers.
            /// </summary>
            bool IsCorrectInput { get; }

            /// <summary>
            /// The XL screen: the session was recovered after a crash.
            /// </summary>
            bool IsCrashRecovery();

            /// <summary>
            /// The XL screen, in a recovered session: uses again the contact whose photos the session was using.
            /// </summary>
            void FindContactForCrashRecovery();

            /// <summary>
            /// The XL screen: to the login of a file service (the input was not the service's).
            /// </summary>
            void NavigateFileInputLogin();

            /// <summary>
            /// The XL screen: to the web login of a social network (the input was not the service's).
            /// </summary>
            void NavigateWebLogin();
        }


        public FormSelectContact(ViewSettings viewSettings): base(viewSettings)
        {
            InitializeComponent();

            _contactList.UseSlideScrolling = true;
            _contactList.ImageKeyBackground = _LIST_LIGHT_TOP_BACKGROUND;
            _contactList.ImageKeyScrollBar = "FormSelectContact.ScrollBar.Bar";
            _contactList.ImageKeyUpButton = "Common.SmoothScrollUpButton";
            _contactList.ImageKeyDownButton = "Common.SmoothScrollDownButton";
            _contactList.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";

            _contactList.ClickEvent += new ClickEventHandler(_contactList_ClickEvent);
        }

        #region Events

        private void _myPhotos_Click(object sender, EventArgs e)
        {
            _myPhotos.Checked = true;
            _contactsPhotos.Checked = false;
            _selectedName.Text = string.Empty;

            // Clear out control update flags on existing controls before
            // adding new items
            _contactList.ResetControlList();

            AddContactsToList();
        }

        private void _contactsPhotos_Click(object sender, EventArgs e)
        {
            _contactsPhotos.Checked = true;
            _myPhotos.Checked = false;

            // Select first row if none previously selected by the user.
            if (_NO_SELECTION_INDEX == _lastSelectedRow)
            {
                SelectFirstContact();
            }
        }

        // Allow changing name even when not selected.
        private void _contactList_ClickEvent(int rownum)
        {
            if (_NO_SELECTION_INDEX != _lastSelectedRow)
            {
                List<Control> contactItems = _contactList.GetControlsInRow(_lastSelectedRow);
                ContactItem previousContact = (ContactItem)contactItems[0];
                previousContact.ContactDeselected();
            }

            _myPhotos.Checked = false;
            _contactsPhotos.Checked = true;

            _lastSelectedRow = rownum;
            List<Control> selectedContact = _contactList.GetControlsInRow(_lastSelectedRow);
            ContactItem currentContact = (ContactItem)selectedContact[0];
            currentContact.ContactSelected();
            _selectedName.Text = currentContact.ContactName;
        }

        #endregion

        #region Properties

        private IControllerSelectContact MyController
        {
            get
            {
                return Controller as IControllerSelectContact;
            }
        }
        #endregion

        #region Private Methods

        private void BeginGetContacts()
        {
            if (!MyController.HasContacts)
            {
                UpdateGettingContacts("FormSelectContact.GettingContacts." + MyController.CurrentIprIdentifier);
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetContacts), true);
                _gettingContactsDialog.ShowDialog(this);
            }
            else
            {
                // Not enough time to show wait dialog, so get contacts synchronously.
                GetContacts(false);
            }
        }

        private void GetContacts(object bWaitDialog)
        {
            bool bShowWaitDialog = (bool)(bWaitDialog ?? true);
            if (bShowWaitDialog)
            {
                Thread.Sleep(50); // Give dialog window a chance to appear
            }

            DateTime startTime = DateTime.Now;

            // When this method causes contacts to be downloaded from the device, it can take
            // a few seconds for the contacts to be returned to us.
            _contacts = MyController.GetContacts();

            // The spec says we should return an empty array if we have nothing to return.
            if (_contacts == null)
            {
                _contacts = new IContact[0];
            }

            DateTime endTime = DateTime.Now;

            // Show wait message a little longer if code was too fast (the extra padding time is to let you see the period icon loop)
            if (bShowWaitDialog)
            {
                TimeSpan durationSpan = endTime - startTime;
                if (durationSpan.TotalSeconds < _PROGRESS_DIALOG_MIN_DURATION_SECONDS)
                {
                    Thread.CurrentThread.Join(
                        (int)(_PROGRESS_DIALOG_MIN_DURATION_SECONDS * 1000 - durationSpan.TotalMilliseconds));
                }
            }

            CloseGettingContacts();
            AddContactsToList();

            ShowContactList();
        }

        private void ShowContactList()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)ShowContactList);
            }
            else
            {
                _selectedName.Show();
                _selectedNameLabel.Show();
                _contactList.Show();
            }
        }

        private void SelectFirstContact()
        {
            if (null != _contacts && 0 < _contacts.Count())
            {
                _selectedNameLabel.Visible = true;
                _lastSelectedRow = 0;
                _contactList.SelectedRow = _lastSelectedRow;

                List<Control> selectedContacts = _contactList.GetControlsInRow(_lastSelectedRow);
                ContactItem currentContact = (ContactItem)selectedContacts[0];
                currentContact.ContactSelected();
                _selectedName.Text = currentContact.ContactName;
            }
        }

        private void UpdateGettingContacts(string messageDbKey)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateGettingContactsHandler(UpdateGettingContacts), messageDbKey);
            }
            else
            {
                if (null == _gettingContactsDialog)
                {
                    _gettingContactsDialog = new KioskMessageBox();
                    _gettingContactsDialog.ButtonDatabaseKeys = string.Empty;
                }
                if (!string.IsNullOrEmpty(messageDbKey))
                {
                    _gettingContactsDialog.MessageDatabaseKey = messageDbKey;
                }
                _gettingContactsDialog.UpdateButtonsAndLabels();
            }
        }

        private void CloseGettingContacts()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker) CloseGettingContacts);
            }
            else
            {
                if (null != _gettingContactsDialog)
                {
                    _gettingContactsDialog.Close();
                    _gettingContactsDialog = null;
                }
            }
        }

        private void AddContactsToList()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)AddContactsToList);
            }
            else
            {
                _lastSelectedRow = -1;

                if (null == _contacts)
                {
                    return;
                }

                if (0 < _contacts.Length)
                {
                    _contactList.AddPsuedoControls(0, _contacts.Length, 1, new ContactItem(), this);
                }
                else
                {
                    _myPhotos.Checked = true;
                    _contactsPhotos.Checked = false;

                    KioskMessageBox msgBox = new KioskMessageBox();
                    msgBox.MessageDatabaseKey = "FormSelectContact.NoContactsAvailable." + MyController.CurrentIprIdentifier;
                    msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    msgBox.LabelDatabaseKeys = "Common.OK";
                    msgBox.ShowDialog(this);

                    MyController.UseMyPhotos();
                    MyController.NavigateContinue();
                }
            }
        }

        #endregion

        #region KioskFormBase methods

        /// <summary>
        /// Set the selected contact or profile.
        /// </summary>
        public override void HandleAction()
        {
            if (_myPhotos.Checked || _contacts.Length < 1)
            {
                MyController.UseMyPhotos();
            }
            else
            {
                if (0 > _contactList.SelectedRow)
                {
                    KioskMessageBox msgBox = new KioskMessageBox();
                    // get rid of the '.' which is needed for paypoint.  Its odd spacing is used for the instruction.
                    string mymedia = MediaSupport.Instance.GetTextString(_MY_PHOTOS_LABEL_TEXT);
                    mymedia = mymedia.TrimEnd(new char[] { '.' });
                    msgBox.MessageText = MediaSupport.Instance.GetTextStringSubst("FormSelectContact.NoContactSelected." + MyController.CurrentIprIdentifier, mymedia);
                    msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    msgBox.LabelDatabaseKeys = "Common.OK";
                    msgBox.ShowDialog(this);

                    return; // Force them to make a selection.
                }
                MyController.UseContactsPhotos(_contacts[_contactList.SelectedRow]);
            }
            base.HandleAction();
        }
        #endregion

        #region IKioskViewTransition methods
        public override ViewChange InitializeKioskFormView()
        {
            // Note: IKioskViewTransition.InitializeKioskFormView() is NOT Invoked synchronously!
            //       It is Invoked in context of the message pump when the Dispatcher processes
            //       the _WM_KSOPENWINDOW message that the UIProcess.Dispatcher.Navigate() generates.

            ViewChange viewChg = ViewChange.None;

            if (!MyController.IprSupportsContacts)
            {
                viewChg = ViewChange.Change;
                MyController.NavigateContinue();
            }

            return viewChg;
        }
        #endregion

        #region IKioskActionSettings methods
        /// <summary>
        /// Get the graphic key to display in the navigation menu.
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Get the text key to display in the navigation menu.
        /// </summary>
        public string ActionTextKey
        {
            get { return "Navigate.Done"; }
        }

        /// <summary>
        /// Get if the action should be shown in the navigation menu or not.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }
        #endregion

        #region Implement IKioskView methods

        /// <summary>
        /// Invoked by UIProcess.Dispatcher when a KioskFormBase has changed to the active view.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.ViewActivated();   // Notify controller that this view is the current active view.

            _myPhotos.Checked = true;
            _contactsPhotos.Checked = false;

            _myPhotos.Click -= new EventHandler(_myPhotos_Click);
            _contactsPhotos.Click -= new EventHandler(_contactsPhotos_Click);
            _myPhotos.Click += new EventHandler(_myPhotos_Click);
            _contactsPhotos.Click += new EventHandler(_contactsPhotos_Click);

            _contactList.RemoveAllRows();
            _contacts = null;
            _selectedName.Text = String.Empty;

            // get rid of the '.' which is needed for paypoint.  Its odd spacing is used for the instruction.
            string mymedia = MediaSupport.Instance.GetTextString(_MY_PHOTOS_LABEL_TEXT);
            mymedia = mymedia.TrimEnd(new char[] { '.' });

            base.MessageText = MediaSupport.Instance.GetTextStringSubst("FormSelectContact.Instructions." + MyController.CurrentIprIdentifier, mymedia);
            _contactsPhotosLabel.DatabaseKey = "FormSelectContact.SelectFromContacts." + MyController.CurrentIprIdentifier;
            _selectedNameLabel.DatabaseKey = "FormSelectContact.SelectedContact." + MyController.CurrentIprIdentifier;
            base.ButtonPlatformVisible = false;

            // Set the audio key
            AudioKey = "FormSelectContact.Audio." + MyController.CurrentIprIdentifier;
            PlayAudio();

            BeginInvoke((MethodInvoker)BeginGetContacts);
        }
        #endregion

        #region IProvideScrollingControls

        public void DoneWithControl(Control control, int controlnum)
        {
            // do nothing
            control = null;
        }

        public Control GetControl(int controlnum)
        {
            ContactItem newItem = new ContactItem();
            newItem.ContactName = _contacts[controlnum].Name;
            if (String.IsNullOrEmpty(newItem.ContactName))
            {
                newItem.ContactName = _contacts[controlnum].LastName;
            }
            if (String.IsNullOrEmpty(newItem.ContactName))
            {
                newItem.ContactName = _contacts[controlnum].FirstName;
            }
            newItem.ContactPictureUrl = _contacts[controlnum].PictureUrl;
            newItem.BackgroundDatabaseKey = "ContactItem.BackgroundLight";

            return newItem;
        }

        #endregion
    }
}
