/*
 * Controller for a form that shows an order's images in named groups, each image carrying an
 * accept flag the user toggles. EnteringForm reads the order and its shopping cart from the shared
 * State and calls SwitchSortMode. That method either asks the capture device for a grouping
 * algorithm, whose GroupAttached event fills _imagegroups from the group tree, or falls back to a
 * single group built from State's source list. The form then reads names, flags and counts by
 * group and image index. ContinueOrder writes only the accepted sources back to State and
 * navigates, and CancelOrder cancels the order in the workflow; _navigationstillvalid lets only
 * one of them act per visit. The controller also listens on worker queues and cancels its order
 * when a timeout message for it arrives.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.RPMonitorWorker;
using Velneto.DPS.ManageOrders;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// Implementing ICoWorker lets the queue helper deliver worker messages to NewMessage.
    /// </summary>
    internal class LargeImageSetFormController : FormDPSBaseController, 
        LargeImageSetForm.IController, CoWorkerQueueHelper.ICoWorker
    {
        /// <summary>
        /// Raised after _imagegroups has been rebuilt, with the grouping event's arguments, so the
        /// form can read the new groups.
        /// </summary>
        public event GroupingEventHandler GroupEvent;

        /// <summary>
        /// Pairs one input source with whether the user has accepted it. The grouping code creates
        /// every entry with the flag false.
        /// </summary>
        private class AcceptedInputSources
        {
            public Velneto.RetailPlatform.Input.ISource img;
            public bool accepted;

            public AcceptedInputSources(Velneto.RetailPlatform.Input.ISource newimg, bool newaccepted)
            {
                img = newimg;
                accepted = newaccepted;
            }
        }

        /// <summary>
        /// One named group of AcceptedInputSources entries. The group numbers used by the public
        /// methods are positions of these objects in _imagegroups.
        /// </summary>
        private class GroupedImageGroup
        {
            public string GroupName;
            public ArrayList InputSources;

            public GroupedImageGroup(string groupname)
            {
                this.InputSources = new ArrayList();
                GroupName = groupname;
            }
        }
        
#region Constructor
        /// <summary>
        /// Queues are connected here, before EnteringForm, so NewMessage can run while _BOOrderID
        /// is still 0.
        /// </summary>
        public LargeImageSetFormController(Navigator navigator)
            : base(navigator)
        {
            this._log = new LoggingHelper("Large Image Set Controller");

            _queueHelper = new CoWorkerQueueHelper(this);
            _queueHelper.ConnectToWorkerQueues();
        }
#endregion
#region public Properties
        /// <summary>
        /// True when the last call that reached the capture device got a grouping algorithm back.
        /// It stays false if no algorithm was ever obtained.
        /// </summary>
        public bool ChangeViewEnabled
        {
            get
            {
                if (_grouper != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Only stores the mode. SwitchSortMode has to be called afterwards for the groups to
        /// change.
        /// </summary>
        public SortViewMode ImageViewMode
        {
            get
            {
                return _sortview;
            }
            set
            {
                _sortview = value;
            }
        }

        /// <summary>
        /// Read by GetImageName to decide whether long names are shortened.
        /// </summary>
        public NumThumbnailMode TNViewMode
        {
            get
            {
                return _tnview;
            }
            set
            {
                _tnview = value;
            }
        }

        public string OrderNumber
        {
            get
            {
                return _UIOrderID;
            }
        }
#endregion
#region Public Methods
        /// <summary>
        /// A bad group or image index, or groups not yet built, is caught, logged and reported as
        /// not selected.
        /// </summary>
        public bool GetSelectedImage(int groupnum, int index)
        {
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                AcceptedInputSources input = thisgroup.InputSources[index] as AcceptedInputSources;
                return input.accepted;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught getting selected state. " + e.Message + e.StackTrace);
                return false;
            }

        }

        /// <summary>
        /// Returns false instead of throwing, so the caller can tell whether the flag was stored.
        /// </summary>
        public bool SetSelectedImage(int groupnum, int index, bool selected)
        {
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                AcceptedInputSources input = thisgroup.InputSources[index] as AcceptedInputSources;
                input.accepted = selected;
                return true;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught setting selected state. " + e.Message + e.StackTrace);
                return false;
            }

        }

        public string GetImageName(int groupnum, int index)
        {
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                AcceptedInputSources input = thisgroup.InputSources[index] as AcceptedInputSources;
                String returnstring = input.img.OriginalFileName;
                // Keeps only the text after the last backslash and before the last dot, so
                // "C:\Photos\beach_2.jpg" gives "beach_2". A name without a dot makes Substring
                // throw, and the catch returns a single space.
                returnstring = returnstring.Substring(returnstring.LastIndexOf('\\') + 1);
                returnstring = returnstring.Substring(0, returnstring.LastIndexOf('.'));
                // In the 24-thumbnail view, names over 15 characters become the first six
                // characters, "..." and the last six. For example, "holiday_beach_sunset" (20
                // characters) becomes "holida...sunset", which is exactly 15 characters.
                if (TNViewMode == NumThumbnailMode.Thumbnail24 && returnstring.Length > 15)
                {
                    returnstring = returnstring.Substring(0, 6)
                                    + "..."
                                    + returnstring.Substring(returnstring.Length - 6, 6);

                }
                return returnstring;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught getting image name. " + e.Message + e.StackTrace);
                return " ";
            }
        }

        /// <summary>
        /// If an error stops the loop, the flags already set stay set; the error is only logged.
        /// </summary>
        public void SelectAllGroup(int groupnum)
        {
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                for (int i = 0; i < thisgroup.InputSources.Count; i++)
                {
                    AcceptedInputSources input = thisgroup.InputSources[i] as AcceptedInputSources;
                    input.accepted = true;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught selecting all of group" + groupnum + ". " + e.Message + e.StackTrace);
            }
        }
        /// <summary>
        /// On any error the partial count is discarded and 0 is returned.
        /// </summary>
        public int NumAcceptedGroupImages(int groupnum)
        {
            int count = 0;
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                for (int i = 0; i < thisgroup.InputSources.Count; i++)
                {

                    AcceptedInputSources input = thisgroup.InputSources[i] as AcceptedInputSources;
                    if (input.accepted)
                    {
                        count++;
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught getting the number of images select in group "
                + groupnum + ". " + e.Message + e.StackTrace);
                return 0;

            }
            return count;
        }
        /// <summary>
        /// Sums accepted flags across all groups. Before grouping has run, or after LeavingForm,
        /// _imagegroups is null and this returns 0.
        /// </summary>
        public int NumAcceptedImages
        {
            get
            {
                int count = 0;

                try
                {
                    if (_imagegroups == null) return 0;
                    for (int i = 0; i < _imagegroups.Count; i++)
                    {
                        GroupedImageGroup thisgroup = _imagegroups[i] as GroupedImageGroup;
                        for (int j = 0; j < thisgroup.InputSources.Count; j++)
                        {

                            AcceptedInputSources input = thisgroup.InputSources[j] as AcceptedInputSources;
                            if (input.accepted)
                            {
                                count++;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught calculating total number of accepted images. "
                    + e.Message + e.StackTrace);
                    return 0;
                }

                return count;
            }
        }

        /// <summary>
        /// Counts every image across the groups, accepted or not.
        /// </summary>
        public int NumTotalImages
        {
            get
            {

                int count = 0;

                try
                {
                    // Before groups exist, the total comes from State's source list, so a count is
                    // available while grouping is still pending.
                    if (_imagegroups == null)
                    {

                        return State.Contains("arylstImageSources") ? (State["arylstImageSources"] as ArrayList).Count : 0;
                    }

                    for (int i = 0; i < _imagegroups.Count; i++)
                    {
                        GroupedImageGroup thisgroup = _imagegroups[i] as GroupedImageGroup;
                        count += thisgroup.InputSources.Count;
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught calculating total number of images. " + e.Message + e.StackTrace);
                    return 0;
                }

                return count;
            }
        }
        /// <summary>
        /// Works one group at a time through SelectAllGroup. A null _imagegroups throws on Count
        /// and is only logged.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                for (int i = 0; i < _imagegroups.Count; i++)
                {
                    SelectAllGroup(i);
                }

            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to select all. " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Clears every accept flag in every group. Errors are logged, and flags cleared before the
        /// error stay cleared.
        /// </summary>
        public void DeselectAll()
        {
            try
            {
                for (int i = 0; i < _imagegroups.Count; i++)
                {
                    GroupedImageGroup thisgroup = _imagegroups[i] as GroupedImageGroup;
                    for (int j = 0; j < thisgroup.InputSources.Count; j++)
                    {
                        AcceptedInputSources input = thisgroup.InputSources[j] as AcceptedInputSources;
                        input.accepted = false;
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to deselect all. " + e.Message + e.StackTrace);
            }
        }

        public int NumofImageGroups
        {
            get
            {
                if (_imagegroups == null) return 0;
                return _imagegroups.Count;
            }
        }

        /// <summary>
        /// Returns a fresh list holding only the sources, without their flags. On error it returns
        /// whatever was gathered before the failure, possibly nothing.
        /// </summary>
        public ArrayList GetImageGroup(int groupnum)
        {
            ArrayList returnArry = new ArrayList();
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                for (int i = 0; i < thisgroup.InputSources.Count; i++)
                {
                    AcceptedInputSources input = thisgroup.InputSources[i] as AcceptedInputSources;
                    returnArry.Add(input.img);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get image group: " + groupnum + "\n\n" + e.Message + e.StackTrace);
            }

            return returnArry;
        }


        /// <summary>
        /// Returns an empty string when the index is bad or the groups are not built.
        /// </summary>
        public string GetGroupName(int groupnum)
        {
            string returnString = "";
            try
            {
                GroupedImageGroup thisgroup = _imagegroups[groupnum] as GroupedImageGroup;
                returnString = thisgroup.GroupName;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get group name: " + groupnum + "\n\n" + e.Message + e.StackTrace);
            }

            return returnString;
        }

        /// <summary>
        /// Does nothing once the form has been left, so a second Continue or a Continue after
        /// Cancel cannot navigate again.
        /// </summary>
        public void ContinueOrder()
        {
            if (!_navigationstillvalid) return;

            // Remove any image sources that we don't need.

            ArrayList acceptedInputSrcs = new ArrayList();
            // Accepted sources are collected in group order, then image order. If collecting
            // fails, State is left untouched and the method returns without navigating.
            try
            {
                for (int i = 0; i < _imagegroups.Count; i++)
                {
                    GroupedImageGroup thisgroup = _imagegroups[i] as GroupedImageGroup;
                    for (int j = 0; j < thisgroup.InputSources.Count; j++)
                    {

                        AcceptedInputSources input = thisgroup.InputSources[j] as AcceptedInputSources;
                        if (input.accepted)
                        {
                            acceptedInputSrcs.Add(input.img);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught calculating total number of accepted images. " + e.Message + e.StackTrace);
                return;
            }

            // Replaces the full source list with the accepted ones only. If the form is entered
            // again, NumTotalImages and the single-group fallback read this shorter list.
            if (State.Contains("arylstImageSources"))
                State["arylstImageSources"] = acceptedInputSrcs;
            else
                State.Add("arylstImageSources", acceptedInputSrcs);

            // Checked again so that if the form was already left while collecting, this does not
            // navigate a second time.
            if (!_navigationstillvalid) return;
            // Clears the flag and the groups before Navigate, so calls arriving during or after
            // navigation find nothing to act on.
            LeavingForm();
            Navigate("continue");
        }

        /// <summary>
        /// Cancels the order in the workflow by its numeric order id, then leaves through the
        /// "cancel" route. It is ignored after the form has been left.
        /// </summary>
        public void CancelOrder()
        {
            if (!_navigationstillvalid) return;

            _queueHelper.CancelOrderOnFlow(_BOOrderID);
            LeavingForm();
            Navigate("cancel");
        }


        /// <summary>
        /// Must run on every visit: it re-enables navigation, reloads the order ids and rebuilds
        /// the groups.
        /// </summary>
        public void EnteringForm()
        {
            _navigationstillvalid = true;

            // setup the shopping cart
            try
            {
                IBusinessObj order = State["objBoOrder"] as IBusinessObj;
                // The cart is looked up by a key built from the order id; order id 42 gives
                // "scOrderEntryShoppingCart_42".
                String shoppingcartkey = "scOrderEntryShoppingCart_" + ((int)order.Id).ToString();
                IShoppingCart cart = State[shoppingcartkey] as IShoppingCart;
                _BOOrderID = (int)order.Id;

                // The display number is the cart's "ordernumber" attribute, or the numeric id when
                // that is empty. Any exception in this block is logged, and the ids keep their
                // earlier values (0 on the first visit).
                _UIOrderID = cart.GetAttribute("ordernumber").ToString();
                if (_UIOrderID == null || _UIOrderID.Length == 0)
                {
                    _UIOrderID = _BOOrderID.ToString();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught initing the shopping cart.  " + e.StackTrace + e.Message);
            }

            // The thumbnail mode is reset to 24 per row on each entry, while the sort mode is kept
            // from the last visit.
            _tnview = NumThumbnailMode.Thumbnail24;

            SwitchSortMode();
        }
        /// <summary>
        /// Maps the view mode to a grouping algorithm name. Any mode not matched here uses
        /// "GroupByFolder".
        /// </summary>
        public void SwitchSortMode()
        {
            string grouptype = "GroupByFolder";
            if (ImageViewMode == SortViewMode.SortByDate)
            {
                grouptype = "GroupByDate";
            }
            else if (ImageViewMode == SortViewMode.SortByFolder)
            {
                grouptype = "GroupByFolder";
            }
            else if (ImageViewMode == SortViewMode.AllTogether)
            {
                grouptype = "GroupAll";
            }

            Velneto.RetailPlatform.Device.IFileCaptureDevice2 device = State["Thisisthecapturedevicethatwasused"] as Velneto.RetailPlatform.Device.IFileCaptureDevice2;
            // With a device and an algorithm, grouping is started and results are collected in
            // HandleGroupEvent when a GroupAttached event arrives. Returning here skips the
            // fallback.
            if (device != null)
            {
                this._grouper = device.GetGroupAlg(grouptype);
                if (this._grouper != null)
                {
                    this._grouper.GroupEvent += new Velneto.RetailPlatform.Input.Grouping.GroupEventHandler(HandleGroupEvent);
                    this._grouper.Group();
                    return;
                }
            }

            // Without a device or algorithm, a CreateGroup event is built and handled directly, so
            // every image goes into one group.
            Velneto.RetailPlatform.Input.Grouping.GroupEventArgs args = new Velneto.RetailPlatform.Input.Grouping.GroupEventArgs();
            args._groupEventType = Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.CreateGroup;
            EventArgs eventArgs = args;
            HandleGroupEvent(this, eventArgs);
        }

        /// <summary>
        /// The disclaimer flag is stored as a string and must equal bool.ToString() of true, which
        /// is "True".
        /// </summary>
        public bool ShowArchiveProductDisclaimer
        {
            get
            {
                if (State.Contains("ThisOrderHasAnArchiveCDInIt"))
                {
                    return (string)State["ThisOrderHasAnArchiveCDInIt"] == true.ToString();
                }
                return false;
            }
        }

#endregion
#region Private Methods and members
        /// <summary>
        /// Display order number shown by OrderNumber; it may differ from the numeric id below.
        /// </summary>
        private string _UIOrderID;
        /// <summary>
        /// Numeric order id used to cancel the order and to match worker messages to this order.
        /// </summary>
        private int _BOOrderID;
        /// <summary>
        /// Set on entry and cleared by LeavingForm; it gates ContinueOrder and CancelOrder.
        /// </summary>
        private bool _navigationstillvalid;
        private SortViewMode _sortview;
        private NumThumbnailMode _tnview;
        /// <summary>
        /// Holds GroupedImageGroup objects. It is null until grouping finishes and null again after
        /// LeavingForm.
        /// </summary>
        private ArrayList _imagegroups;
        private CoWorkerQueueHelper _queueHelper;
        private Velneto.RetailPlatform.Input.Grouping.IGroup _grouper;
        private LoggingHelper _log;

        /// <summary>
        /// After this runs, most queries return their defaults and the navigation methods do
        /// nothing until EnteringForm is called again.
        /// </summary>
        private void LeavingForm()
        {
            _navigationstillvalid = false;
            _imagegroups = null;
        }
        /// <summary>
        /// Both handled event types replace _imagegroups completely, so every accept flag starts
        /// false again after regrouping.
        /// </summary>
        private void HandleGroupEvent(object sender, EventArgs args)
        {
            try
            {
                Velneto.RetailPlatform.Input.Grouping.GroupEventArgs gevent = args as Velneto.RetailPlatform.Input.Grouping.GroupEventArgs;
                if (gevent == null)
                {
                    _log.LogWarn("Unknown event args received in HandleGroupEvent().");
                }
                else if (gevent._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.GroupAttached)
                {
                    // a group has been assembled, so copy it to our table for the UI to read through
                    this._grouper.GroupEvent -= new Velneto.RetailPlatform.Input.Grouping.GroupEventHandler(HandleGroupEvent);
                    // Built fresh and then filled from the grouper's tree before listeners are
                    // told.
                    this._imagegroups = new ArrayList();

                    AddAllGroupsToGroupArray(this._grouper.RootGroup);

                    if (GroupEvent != null)
                    {
                        GroupEvent(gevent);
                    }
                }
                else if (gevent._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.CreateGroup)
                {
                    // no grouping, so just add all the image sources to one group

                    GroupedImageGroup group = new GroupedImageGroup(" ");
                    this._imagegroups = new ArrayList();
                    this._imagegroups.Add(group);



                    ArrayList tmpArry = null;
                    if (State.Contains("arylstImageSources"))
                    {
                        tmpArry = State["arylstImageSources"] as ArrayList;
                    }

                    // When the main source list is missing or empty, the archive CD list is used.
                    // If that is missing too, tmpArry.Count throws. The catch then leaves one
                    // empty group and GroupEvent is not raised.
                    if (tmpArry == null || tmpArry.Count == 0)
                    {
                        tmpArry = State["ArrayListOfAllSourcesForArchiveCD"] as ArrayList;
                    }

                    // Entries are either ImageSource objects that have image data, or ImageEdits
                    // whose Source is taken. Any other entry is skipped.
                    for (int i = 0; i < tmpArry.Count; i++)
                    {
                        ImageSource source = tmpArry[i] as ImageSource;
                        if (source != null && source.HasImageData)
                        {
                            group.InputSources.Add(new AcceptedInputSources(source, false));
                        }
                        else
                        {
                            ImageEdits edit = tmpArry[i] as ImageEdits;
                            if (edit != null)
                            {
                                group.InputSources.Add(new AcceptedInputSources(edit.Source, false));
                            }
                        }
                    }

                    // Listeners are only told once the single group has been filled.
                    if (GroupEvent != null)
                    {
                        GroupEvent(gevent);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("HandleGroupEvent caught an exception : " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Flattens the group tree depth-first, adding each group before its subgroups. A group
        /// with no direct sources is left out, but its subgroups are still visited. For example, a
        /// root with no sources and subfolders A (3 images) and B (2) gives two entries, A then B.
        /// Sources without image data are dropped, so a group can be added with no entries.
        /// </summary>
        protected void AddAllGroupsToGroupArray(Velneto.RetailPlatform.Input.Grouping.IGroupInfo groupInfo)
        {
            GroupedImageGroup newgroup = new GroupedImageGroup(groupInfo.Name);
            IList imgSrcList = null;

            if (groupInfo.SourceList.Count > 0)
            {
                _imagegroups.Add(newgroup);
                foreach (Velneto.RetailPlatform.Input.ISource2 img in groupInfo.SourceList)
                {
                    ImageSource imgsrc = img as ImageSource;
                    if (imgsrc != null && imgsrc.HasImageData)
                    {
                        newgroup.InputSources.Add(new AcceptedInputSources(img, false));
                    }
                }

            }

            imgSrcList = groupInfo.SubGroups;
            foreach (Velneto.RetailPlatform.Input.Grouping.IGroupInfo i in imgSrcList)
            {
                AddAllGroupsToGroupArray(i);
            }
        }

        /// <summary>
        /// Messages for another order are left in the queue and the method sleeps 100 ms before
        /// returning.
        /// </summary>
        public void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args)
        {
            QueueHelperMessage qMsg = (QueueHelperMessage)args._message;

            string msgId = qMsg._msgId;
            EventForCoWorkers eMsg = ((EventForCoWorkers)qMsg._msg);
            RPMonitorWorker.CoWorkerEvent eEvent = eMsg.Event;
            int _processingordernumber = eMsg.OrderID;

            if (_processingordernumber != _BOOrderID)
            {
                System.Threading.Thread.Sleep(100);
                return;
            }

            // The message is removed before it is acted on, so it is handled only once.
            _queueHelper.RemoveMessage(msgId);

            // A timeout cancels the order through CancelOrder, which does nothing if the form has
            // already been left. Any other event is logged as invalid.
            if (eEvent == RPMonitorWorker.CoWorkerEvent.OrderTimeout)
            {
                // Something bad happened to this order in the workflow.  Cancel it.
                this.CancelOrder();
                return;
            }

            _log.LogWarn("Received invalid message: " + eEvent.ToString());

            return;
        }
#endregion
    }
}
