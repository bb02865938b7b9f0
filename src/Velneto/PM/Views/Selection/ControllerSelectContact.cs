/*
 * Controller behind the contact selection view: it finds the current IPR capture device through
 * the task session, fetches the account's contacts from it once, sorts them by name and caches
 * them in the IprStateInformation of the current IPR identifier. UseContactsPhotos and UseMyPhotos
 * point the device's search criteria at one contact's photos or at the user's own, and set the
 * IsUsingContactPhotos and HasNoPhotos flags with it. FindContactForCrashRecovery reads that flag
 * and the search back to restore the choice. The class is also the IComparer that orders the
 * contacts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using static Velneto.PM.Views.Selection.FormSelectContact;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Selection
{
    public class ControllerSelectContact : KioskFormController, IControllerSelectContact, IComparer<IContact>
    {
        /// <summary>
        /// Created on first use by the Log property.
        /// </summary>
        private ILoggingHelper _log = null;

        public ControllerSelectContact(Navigator navigator)
            : base(navigator)
        {
        }

        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("ControllerSelectContact");
                }
                return _log;
            }
        }

        /// <summary>
        /// Each read repeats the lookup: the device key comes from "current-capture-device" in the
        /// session's "session-state" hashtable, and with no session it stays null. The "as" cast
        /// yields null for any device that is not an IIPRCaptureDevice.
        /// </summary>
        private IIPRCaptureDevice MyCaptureDevice
        {
            get
            {
                string deviceKey = null;
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (session != null)
                {
                    Hashtable sessionData = (Hashtable)session.GetBusinessObject("session-state");
                    deviceKey = (string)sessionData["current-capture-device"];
                }
                return DeviceManager.Instance.GetDevice(deviceKey) as IIPRCaptureDevice;
            }
        }

        #region KioskFormController overrides

        /// <summary>Returns the navigation value when this form's Continue button is pressed.</summary>
        protected override string ActionNavigateValue
        {
            get
            {
                return "continue";
            }
        }
        #endregion

        #region IControllerSelectContact methods
        public bool IprSupportsContacts
        {
            get
            {
                IIPRCaptureDevice device = MyCaptureDevice;
                // False for a null device too, since "is" fails on null.
                return device is IIprSocialNetwork
                    && ((IIprSocialNetwork)device).IsGetContactsAvailable;
            }
        }

        public bool HasContacts
        {
            get
            {
                IprStateInformation iprStateInfo = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);
                // Reads only the cached array and never queries the device, so it stays false
                // until GetContacts has stored a non-empty array.
                return (iprStateInfo.Contacts != null
                    && 0 < iprStateInfo.Contacts.Length);
            }
        }

        public string CurrentIprIdentifier
        {
            get
            {
                return IprStateInformation.CurrentIprIdentifier;
            }
        }

        /// <summary>
        /// Every activation resets the search to the user's own photos, dropping any contact chosen
        /// before.
        /// </summary>
        public void ViewActivated()
        {
            UseMyPhotos();
        }

        public IContact[] GetContacts()
        {
            IprStateInformation iprStateInfo = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);

            try
            {
                // The device is asked only while nothing is cached. An empty or null result is
                // stored and not asked for again, while an exception leaves Contacts null so the
                // next call retries.
                if (iprStateInfo.Contacts == null)
                {
                    // A device that is not an IIprSocialNetwork, or no device, makes this line
                    // throw; the catch below logs it.
                    IContact[] contactArray = ((IIprSocialNetwork)MyCaptureDevice).GetContacts();

                    if (contactArray != null
                        && 0 < contactArray.Length)
                    {
                        List<IContact> contactList = new List<IContact>(contactArray);
                        // Ordered by this class's Compare.
                        contactList.Sort(this);
                        contactArray = contactList.ToArray();
                    }

                    iprStateInfo.Contacts = contactArray;
                }
            }
            catch (Exception exc)
            {
                Log.LogErr("GetContacts - exception getting contacts from IPR capture device.{0}{1}",
                    Environment.NewLine, exc);
            }

            // After a failure this is whatever was cached, which may be null.
            return iprStateInfo.Contacts;
        }

        public void UseMyPhotos()
        {
            UseContactsPhotos(null);
        }

        public void UseContactsPhotos(IContact selectedContact)
        {
            IprStateInformation iprStateInfo = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);
            // A null contact means the user's own photos.
            iprStateInfo.IsUsingContactPhotos = (selectedContact != null);
            // Set to true on every change of search, whichever contact is chosen.
            iprStateInfo.HasNoPhotos = true;

            // Needs a current capture device. The search asks for photos of the contact's ID, or
            // of nobody in particular when it is null, as Friend stuff sorted by name.
            MyCaptureDevice.TheSearchCriteria
                = new SearchCriteria(
                    selectedContact != null ? selectedContact.ID : null,
                    SearchCriteria.WhoseStuffTypeEnum.Friend,
                    null,
                    false,
                    null,   // getPhotosWithToken
                    SearchCriteria.SearchFocusEnum.Photos,
                    SearchCriteria.SortOrderEnum.Name);
        }

        public void NavigateContinue()
        {
            Navigate("continue");
        }

        public ViewChange ShouldShowForm()
        {
            // Without contact support the view is not shown and the flow goes on past it.
            return IprSupportsContacts ? ViewChange.Continue : ViewChange.RefuseChangeContinue;
        }

        public bool IsCorrectInput
        {
            // Input counts as correct whenever a capture device can be resolved from the session.
            get { return MyCaptureDevice != null; }
        }

        public bool IsCrashRecovery()
        {
            return CrashCheckpointSupport.Instance.UsingRecoveredDataInSession;
        }

        public void FindContactForCrashRecovery()
        {
            // the IPR device's search still names the contact whose photos the session was using
            IprStateInformation iprStateInfo = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);
            IIPRCaptureDevice device = MyCaptureDevice;
            IContact contact = null;
            // The search is matched only when the session was using contact photos and both the
            // cache and the device's search exist. Otherwise contact stays null and the call below
            // falls back to the user's own photos.
            if (iprStateInfo.IsUsingContactPhotos && iprStateInfo.Contacts != null
                && device != null && device.TheSearchCriteria != null)
            {
                // Array.Find gives the first contact whose ID equals the search's WhoseStuff, or
                // null when none does.
                contact = Array.Find(iprStateInfo.Contacts, c => c.ID == device.TheSearchCriteria.WhoseStuff);
            }
            UseContactsPhotos(contact);
        }

        public void NavigateFileInputLogin()
        {
            Navigate("fileInputLogin");
        }

        public void NavigateWebLogin()
        {
            Navigate("webLogin");
        }
        #endregion IControllerSelectContact methods

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        /// <summary>
        /// Last space-separated word of Name: "Ana Maria Silva" gives "Silva". A one-word name
        /// gives that word, the same as the first name.
        /// </summary>
        private string GetContactLastName(IContact contact)
        {
            if (string.IsNullOrEmpty(contact.Name))
            {
                return string.Empty;
            }
            string[] parts = contact.Name.Split(' ');
            return parts[parts.Length - 1];
        }

        /// <summary>
        /// First space-separated word of Name: "Ana Maria Silva" gives "Ana". A name starting with
        /// a space gives an empty string.
        /// </summary>
        private string GetContactFirstName(IContact contact)
        {
            if (string.IsNullOrEmpty(contact.Name))
            {
                return string.Empty;
            }

            string[] parts = contact.Name.Split(' ');
            return parts[0];
        }

        /// <summary>
        /// Orders by first name (FirstName, else the first word of Name) ignoring case, then by
        /// last name in the same way, then by Name, then by ID. With only Name set, "bob Lee" and
        /// "Bob Adams" tie on first name, and "Adams" puts the second first.
        /// </summary>
        public int Compare(IContact x, IContact y)
        {
            string xString = x.FirstName;
            if (string.IsNullOrEmpty(xString))
            {
                xString = GetContactFirstName(x);
            }
            string yString = y.FirstName;
            if (string.IsNullOrEmpty(yString))
            {
                yString = GetContactFirstName(y);
            }
            int compare = string.Compare(xString, yString, true/*true = ignorecase*/);
            if (0 != compare)
            {
                return compare;
            }

            xString = x.LastName;
            if (string.IsNullOrEmpty(xString))
            {
                xString = GetContactLastName(x);
            }
            yString = y.LastName;
            if (string.IsNullOrEmpty(yString))
            {
                yString = GetContactLastName(y);
            }
            compare = string.Compare(xString, yString, true/*true = ignorecase*/);
            if (0 != compare)
            {
                return compare;
            }

            // Case-sensitive here, so names that differ only in case still get an order.
            compare = string.Compare(x.Name, y.Name);
            if (0 != compare)
            {
                return compare;
            }

            // The ID decides only when everything before it ties.
            return string.Compare(x.ID, y.ID);
        }
    }
}
