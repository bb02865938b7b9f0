/*
 * Shows a large set of images as group rows in the scrolling box ssb_images and lets the customer
 * choose which images go into the order. All selection state lives in the controller: each click
 * or button calls into it, and RefreshForm then reads the state back into counts, cell marks and
 * drop-list states. On activation the form clears the old rows, starts an animated please-wait
 * label and picks a sort mode from the total image count. It then calls EnteringForm and waits for
 * GroupEvent, which is moved onto the UI thread and used by LoadGroups to build the rows. A sort
 * change tears the rows down the same way and waits for the next GroupEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Messaging;

using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Gui = Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Pricing;

using Velneto.PM.AppObjects;

namespace Velneto.DPS.Preview2
{
    public partial class LargeImageSetForm : FormDPSBase, IKioskViewTransition, IKioskViewTransition3, IProvideTNDetails
    {
        #region Private Members
        /// <summary>
        /// Current frame of the please-wait animation. The timer tick cycles it from 1 to 5, and it
        /// is reset to 1 before each restart.
        /// </summary>
        private int _pleasewaitstep = 0;
        /// <summary>
        /// Ticks every 250 ms while groups are loading. LoadGroups stops it once the new rows
        /// exist.
        /// </summary>
        private System.Windows.Forms.Timer _timer1;
        /// <summary>
        /// Tag of the last clicked cell, in the "group-image" form that GroupNumFromCell and
        /// ImageNumFromCell parse. It is the anchor for Shift range selection and for the same-cell
        /// toggle.
        /// </summary>
        private string _previouslyselectedimage;
        /// <summary>
        /// Rows currently shown. It is null between CleanupPreviousGroups and the next LoadGroups,
        /// and RefreshForm uses that to decide whether to show the please-wait label. Each row's
        /// position in this list equals the group number it was built with, and ExpandGroupClick
        /// depends on that.
        /// </summary>
        private List<LargeImageSetGroupRow> _groups;

        private LoggingHelper _log;
        /// <summary>
        /// Text database keys for the layout drop list. KioskViewActivated offers only the small
        /// and medium keys as items.
        /// </summary>
        private const string LAYOUT_LIST_SMALL = "FormPreview.ListLayoutSmall2";
        private const string LAYOUT_LIST_MEDIUM = "FormPreview.ListLayoutMedium";
        private const string LAYOUT_LIST_LARGE = "FormPreview.ListLayoutLarge";

        private const string SORT_LIST_NOSORT = "FormLargeImageSet.ViewbyNoSort";
        private const string SORT_LIST_DATE = "FormLargeImageSet.ViewbyDate";
        private const string SORT_LIST_FOLDER = "FormLargeImageSet.ViewbyFolder";
        /// <summary>
        /// Placed in _previouslyselectedimage after groups load. GroupNumFromCell parses its prefix
        /// as 99999999, so the first click is compared with that number instead of with an earlier
        /// click.
        /// </summary>
        private const string NO_IMAGE = "99999999-999999999";
        #endregion

        /// <summary>
        /// Everything the form needs from its controller. Images are addressed by group number plus
        /// index within the group.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// May be raised off the UI thread. MyController_GroupEvent handles it by rebuilding
            /// the rows.
            /// </summary>
            event GroupingEventHandler GroupEvent;

            string OrderNumber { get; }
            bool ChangeViewEnabled { get; }
            SortViewMode ImageViewMode { get; set; }
            NumThumbnailMode TNViewMode { get; set; }

            string GetImageName(int groupnum, int index);
            bool GetSelectedImage(int groupnum, int index);
            bool SetSelectedImage(int groupnum, int index, bool selected);
            void SelectAllGroup(int groupnum);
            void SelectAll();
            void DeselectAll();
            int NumAcceptedGroupImages(int groupnum);
            int NumAcceptedImages { get; }
            int NumTotalImages { get; }
            int NumofImageGroups { get; }
            string GetGroupName(int groupnum);
            ArrayList GetImageGroup(int groupnum);

            bool ShowArchiveProductDisclaimer { get; }
            void ContinueOrder();
            void CancelOrder();
            void EnteringForm();
            void SwitchSortMode();
        }
        public interface GroupBoxController
        {
            event SelectAllHandler SelectAllClick;
            event ExpandGroupHandler ExpandGroupClick;
        }

        #region Constructor
        /// <summary>
        /// The timer is created here with its interval set but is not started. KioskViewActivated
        /// and a sort change start it.
        /// </summary>
        public LargeImageSetForm(ViewSettings viewSettings) : base(viewSettings)
        {
            _log = new LoggingHelper("Large Image Set Form");
            InitializeComponent();
            _timer1 = new System.Windows.Forms.Timer();
            _timer1.Interval = 250;
            _timer1.Tick += new EventHandler(_timer1_Tick);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Controller cast to IController. It is null if the assigned controller does not implement
        /// that interface, and every member use below would then throw.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }
        #endregion

        #region Form Helper Methods
        /// <summary>
        /// Pushes controller state into the UI. Save is enabled only when at least one image is
        /// accepted, and please-wait shows while _groups is null. Expanded groups get their
        /// selected counts and per-cell accepted flags, and the count labels and both drop lists
        /// are updated. Both lists are disabled first and re-enabled only when allowed: sort when
        /// ChangeViewEnabled is true, layout only in the unsorted view.
        /// </summary>
        private void RefreshForm()
        {
            _log.LogDebug("RefreshForm");
            if (MyController.NumAcceptedImages > 0)
            {
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }


            if (_groups != null)
            {
                labelPleaseWait.Visible = false;
            }
            else
            {
                // Update forces an immediate repaint, so the label is visible even though the
                // caller keeps the UI thread busy afterwards.
                labelPleaseWait.RefreshBackground();
                labelPleaseWait.Visible = true;
                labelPleaseWait.Update();
            }
            if (_groups != null)
            {
                for (int i = 0; i < _groups.Count; i++)
                {
                    LargeImageSetGroupRow group = _groups[i];
                    group.NumImagesSelected = MyController.NumAcceptedGroupImages(group.Identifier);
                    if (group.Expanded)
                    {
                        // Only expanded groups have cells. GetImageCell can return null for an
                        // index that has no cell built yet, and such an index is skipped.
                        for (int j = 0; j < group.NumImagesTotal; j++)
                        {
                           LargeImageSetImageCell cell = group.GetImageCell(j);
                            if (cell != null) { cell.Accepted = MyController.GetSelectedImage(group.Identifier, j); }
                        }
                    }
                }
            }

            labelSelectedImageCount.DatabaseKey = MyController.NumAcceptedImages.ToString();
            labelTotalImageCount.DatabaseKey = MyController.NumTotalImages.ToString();

            dlistView.Enabled = false;
            dlistView.TextColorKey = "Text.disabled";
            labelViewListTitle.TextColorKey = "Text.disabled";

            dlistSort.Enabled = false;
            dlistSort.TextColorKey = "Text.disabled";
            labelSortListTitle.TextColorKey = "Text.disabled";

            // Any mode other than None or Date is shown as folder sort.
            if (MyController.ImageViewMode == SortViewMode.None)
            {
                dlistSort.TextDatabaseKey = SORT_LIST_NOSORT;
            }
            else if (MyController.ImageViewMode == SortViewMode.Date)
            {
                dlistSort.TextDatabaseKey = SORT_LIST_DATE;
            }
            else
            {
                dlistSort.TextDatabaseKey = SORT_LIST_FOLDER;
            }

            if (MyController.ChangeViewEnabled)
            {
                dlistSort.Enabled = true;
                dlistSort.TextColorKey = "Text.enabled";
                labelSortListTitle.TextColorKey = "Text.enabled";
            }
            dlistSort.Update();

            // Thumbnail1 maps to the large key, Thumbnail6 to medium, and anything else,
            // Thumbnail24 included, to small.
            if (MyController.TNViewMode == NumThumbnailMode.Thumbnail1)
            {
                dlistView.TextDatabaseKey = LAYOUT_LIST_LARGE;
            }
            else if (MyController.TNViewMode == NumThumbnailMode.Thumbnail6)
            {
                dlistView.TextDatabaseKey = LAYOUT_LIST_MEDIUM;
            }
            else
            {
                dlistView.TextDatabaseKey = LAYOUT_LIST_SMALL;
            }

            // Layout can be changed only when unsorted. A sort change forces Thumbnail24 in
            // dlistSort_OnItemSelected.
            if (MyController.ImageViewMode == SortViewMode.None)
            {
                dlistView.Enabled = true;
                dlistView.TextColorKey = "Text.enabled";
                labelViewListTitle.TextColorKey = "Text.enabled";
            }
            dlistView.Update();
        }

        /// <summary>
        /// Clears ssb_images, disposing its controls when dispose is true, then re-adds every
        /// group. In a sorted view each group's row is added at GetTopRowNumber() + 1. In the
        /// unsorted view the group row is hidden and only its cells are placed. RedrawImageCells
        /// then adds or removes each group's cell rows. The layout change passes false because it
        /// reuses the existing rows.
        /// </summary>
        private void RebuildScrollBox(System.Boolean dispose)
        {
            if (_groups == null)
            {
                return;
            }
            try {
                ssb_images.ResetControlList(dispose);
                for (int i = 0; i < _groups.Count; i++)
                {
                    if (MyController.ImageViewMode != Velneto.DPS.AppObjects.SortViewMode.None)
                    {
                        ArrayList controls = new ArrayList();
                        controls.Add(_groups[i]);
                        ssb_images.PauseUpdating = true;
                        ssb_images.AddControls(controls, (ssb_images.GetTopRowNumber() + 1), _groups[i] as Gui.IProvideIRenderables);
                    }
                    else
                    {
                        _groups[i].Visible = false;
                    }
                    RedrawImageCells(_groups[i]);

                }
            }
            catch(Exception e)
            {
                // An exception stops the loop part way. PauseUpdating is still cleared below, so
                // the box resumes drawing whatever was added.
                _log.LogErr("Problem loading image cells." + e.Message + e.StackTrace);
            }
            ssb_images.PauseUpdating = false;
        }
        /// <summary>
        /// For an expanded group, reserves pseudo rows just under the group's own row. There are 3
        /// cells per row for Thumbnail6 and 6 otherwise. For a collapsed group, it removes each
        /// cell's row from the box and drops the cell from the group. PauseUpdating is left true,
        /// and callers clear it. If the group itself is not in the box and FindControlRow returns
        /// -1, the cells start at row 0.
        /// </summary>
        private void RedrawImageCells(LargeImageSetGroupRow group)
        {
            try
            {
                if (group.Expanded) //This function is only called if group does not contain cells yet or something happened to need to rebuild cells.
                {
                    int rownum = ssb_images.FindControlRow(group);
                    int elements = 6;

                    if (MyController.TNViewMode == NumThumbnailMode.Thumbnail6)
                    {
                        elements = 3;
                    }
                    ssb_images.PauseUpdating = true;
                    // Ceiling division. At 6 per row, 13 images gives 13/6+1 = 3 rows, and 12
                    // images gives 3 then minus 1, which is 2. Zero images gives 0 rows.
                    int t = ((int)group.NumImagesTotal / elements) + 1;
                    if (group.NumImagesTotal % elements == 0)
                    {
                        t--;
                    }

                    ssb_images.UsePsuedoRows(rownum + 1, t, elements, group.GetControl(-1), group as Gui.IProvideScrollingControls, group as Gui.IProvideIRenderables);
                }
                else
                {
                    for (int i = 0; i < group.NumImagesTotal; i++)
                    {
                        ssb_images.PauseUpdating = true;
                        int rownum = ssb_images.FindControlRow(group.GetImageCell(i));
                        // -1 means the cell has no row in the box, so there is nothing to remove
                        // there. The cell is still removed from the group.
                        if (rownum != -1)
                        {
                            ssb_images.RemoveRow(rownum, false);
                        }
                        group.RemoveImageCell(i);
                    }
                    
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Problem loading image cells." + e.Message + e.StackTrace);
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Runs on the UI thread after GroupEvent and builds one row per controller group. Each row
        /// gets select-all, expand and thumbnail-click handlers, and this form supplies its names
        /// and accepted flags. Rows are set expanded only in the unsorted view, so their cells are
        /// laid out at once. The click anchor is then reset, the animation stopped and the scroll
        /// box rebuilt with disposal.
        /// </summary>
        private void LoadGroups(object dummy)
        {
            _log.LogDebug("LoadGroups");
            _groups = new List<LargeImageSetGroupRow>();
            for (int groupnum = 0; groupnum < MyController.NumofImageGroups; groupnum++)
            {
                ArrayList names = MyController.GetImageGroup(groupnum);
                LargeImageSetGroupRow largeImageSetGroup = new LargeImageSetGroupRow(names, groupnum, MyController.GetGroupName(groupnum));
                largeImageSetGroup.NumImagesSelected = 0;
                largeImageSetGroup.SelectAllClick += SelectAllClick;
                largeImageSetGroup.ExpandGroupClick += ExpandGroupClick;
                largeImageSetGroup.TNClickEventHandler = new EventHandler(labImageCell_Click);
                largeImageSetGroup.TNDetailsProvider = this;
                if (MyController.ImageViewMode == SortViewMode.None)
                {
                    largeImageSetGroup.Expanded = true;
                }
                Controls.Add(largeImageSetGroup);
                // Child index 0 puts the new row at the front of the form's z-order.
                Controls.SetChildIndex(largeImageSetGroup, 0);
                _groups.Add(largeImageSetGroup);

            }


            _previouslyselectedimage = NO_IMAGE;
            _timer1.Stop();
            RebuildScrollBox(true);
            RefreshForm();
        }

        /// <summary>
        /// Cycles the text key suffix through 1 to 5: step 5 increments to 6 and wraps to 1.
        /// Callers run it once directly before Start, so the first frame shows without waiting 250
        /// ms.
        /// </summary>
        private void _timer1_Tick(object sender, EventArgs e)
        {
            _pleasewaitstep++;
            if (_pleasewaitstep > 5)
            {
                _pleasewaitstep = 1;
            }
            labelPleaseWait.DatabaseKey = "FormLargeImageSet.PleaseWait" + _pleasewaitstep;
            labelPleaseWait.RefreshBackground();
            labelPleaseWait.Visible = true;
            labelPleaseWait.Update();
        }

        /// <summary>
        /// Parses the digits before the first '-'; for example, "2-15" gives 2. A tag without '-'
        /// makes Substring get length -1 and throw. That exception is logged and the method returns
        /// 0.
        /// </summary>
        private int GroupNumFromCell(string tag)
        {
            try
            {
                string gnumstr = tag.Substring(0, tag.IndexOf('-'));
                return int.Parse(gnumstr);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught decoding group number from cell tag. " + e.Message + e.StackTrace);
                return 0;
            }
        }
        /// <summary>
        /// Parses the text after the first '-'; for example, "2-15" gives 15. Without a '-',
        /// IndexOf gives -1, so the whole tag is parsed. Any parse failure is logged and the method
        /// returns 0.
        /// </summary>
        private int ImageNumFromCell(string tag)
        {
            try
            {
                string strNum = tag.Substring(tag.IndexOf('-') + 1);
                return int.Parse(strNum);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught decoding group number from cell tag. " + e.Message + e.StackTrace);
                return 0;
            }
        }

        private void CleanupPreviousGroups()
        {
            if (_groups != null)
            {
                // The count is captured first because the list shrinks each pass. Index 0 is
                // removed every time until the list is empty.
                int numControl = _groups.Count;
                for (int c = 0; c < numControl; c++)
                {
                    LargeImageSetGroupRow obj = _groups[0];
                    Controls.Remove(obj);
                    _groups.RemoveAt(0);
                }
                // Null, not empty, so RefreshForm shows please-wait until LoadGroups runs.
                _groups = null;
            }
            ssb_images.ResetControlList(true);
            ShutdownHelper.CleanupMemory();
        }
        #endregion

        #region Page Overrides
        /// <summary>
        /// Runs when the view is shown. GroupEvent is subscribed before EnteringForm, so an event
        /// raised during or after that call reaches this form. Old rows are cleared and the
        /// animation started before the sort mode is chosen.
        /// </summary>
        public void KioskViewActivated()
        {
            ViewActivated();
            MyController.GroupEvent += MyController_GroupEvent;
            dlistView.ListItemDBKeys = new List<string>(new string[] { LAYOUT_LIST_SMALL, LAYOUT_LIST_MEDIUM });
            dlistView.SelectedIndex = 0;
            dlistSort.ListItemDBKeys = new List<string>(new string[] { SORT_LIST_NOSORT, SORT_LIST_FOLDER, SORT_LIST_DATE });
            CleanupPreviousGroups();
            RefreshForm();
            _pleasewaitstep = 1;
            _timer1_Tick(new Object(), new EventArgs());
            _timer1.Start();
            // A set at or above LargeImageSetThreshold opens in the configured sort mode; a
            // smaller set opens unsorted. For example, with a threshold of 500, exactly 500 images
            // opens sorted.
            if (MyController.NumTotalImages >= EnterOrderConfigHelper.LargeImageSetThreshold)
            {
                MyController.ImageViewMode = EnterOrderConfigHelper.LargeImageSetSortViewMode;
            }
            else
            {
                MyController.ImageViewMode = SortViewMode.None;
            }
            MyController.EnteringForm();
            if (MyController.ShowArchiveProductDisclaimer == true)
            {
                KioskMessageBox dialog = new KioskMessageBox();
                dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
                dialog.MessageDatabaseKey = "FormDigitalInput.ArchiveCDDisclaimer";
                dialog.LabelDatabaseKeys = "Common.OK";
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                dialog.TopMost = true;
                dialog.ShowDialog();
            }
            labelOrderNumber.DatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormScanFilm.OrderNumber", new string[] { MyController.OrderNumber });

        }

        /// <summary>
        /// Unsubscribing stops a later GroupEvent from rebuilding rows while the form is hidden.
        /// _groups stays until the next activation's CleanupPreviousGroups.
        /// </summary>
        public void KioskViewRemoved()
        {
            MyController.GroupEvent -= MyController_GroupEvent;
            ssb_images.ResetControlList(true);
        }
        #endregion

        #region Controller Events
        // Callback method, context from background thread
        private void ThumbnailReady(System.Drawing.Image thumbnail, int index, int pageindex, int indexonpage, int identifier)
        {

            // Off the UI thread, BeginInvoke re-posts this call to the UI thread without blocking
            // the caller, and the method returns. On the UI thread it logs the image index and
            // group identifier.
            if (InvokeRequired)
            {
                // Eject from background context to UI context.
                BeginInvoke(new ThumbNailReadyHandler(ThumbnailReady), new object[] { thumbnail, index, pageindex, indexonpage, identifier });
                return;
            }
            else
            {
                try
                {
                    _log.LogDebug("Reveived thumbnail for image " + index + " in group " + identifier);
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught on image received. " + e.Message + e.StackTrace);
                }
            }
        }


        void MyController_GroupEvent(GroupEventArgs args)
        {
            // Same hand-off as ThumbnailReady. Any exception from LoadGroups is logged and not
            // rethrown.
            if (InvokeRequired)
            {
                // Eject from background context to UI context.
                BeginInvoke(new GroupingEventHandler(MyController_GroupEvent), new object[] { args });
                return;
            }
            else
            {
                // UI Context here. Handle Group Event
                try
                {
                    LoadGroups(new object());
                }
                catch (Exception e)
                {
                    _log.LogErr("MyController_GroupEvent caught an exception : " + e.ToString());

                }
            }
        }

        /// <summary>
        /// identifier is the group number the row was built with.
        /// </summary>
        private void SelectAllClick(int identifier)
        {
            MyController.SelectAllGroup(identifier);
            RefreshForm();
        }
        private void ExpandGroupClick(int identifier)
        {
            // Direct indexing works because each row's identifier equals its position in _groups.
            // RedrawImageCells leaves PauseUpdating set, so it is cleared right after.
            LargeImageSetGroupRow group = _groups[identifier];
            RedrawImageCells(group);
            ssb_images.PauseUpdating = false;
            RefreshForm();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ShutdownHelper.CleanupMemory();
            MyController.CancelOrder();
        }


        /// <summary>
        /// The accepted count is compared with MaxDigitalInput. Equal to the limit continues; above
        /// it, a modal message with the limit filled in is shown and the form stays open.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            ShutdownHelper.CleanupMemory();
            EnterOrderConfigHelper toConfig = new EnterOrderConfigHelper();
            int maxinput = toConfig.MaxDigitalInput;
            if (MyController.NumAcceptedImages > maxinput)
            {
                KioskMessageBox dialog = new KioskMessageBox();
                dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
                dialog.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormDigitalInput.MaxDigitalInputExceeded", new string[] { maxinput.ToString() });
                dialog.LabelDatabaseKeys = "Common.OK";
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                dialog.TopMost = true;
                dialog.ShowDialog();
            }
            else
            {
                MyController.ContinueOrder();
            }
        }
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            MyController.SelectAll();
            RefreshForm();
        }
        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            MyController.DeselectAll();
            RefreshForm();
        }
        /// <summary>
        /// Selection within a group, driven by the cell tag. If the click is in a different group
        /// from the last click, Ctrl or Shift toggles that image, and a plain click clears the
        /// group and selects only it. In the same group, Ctrl toggles the image and Shift selects
        /// the inclusive range between the anchor and the clicked image. A plain click on the
        /// anchor image toggles it after clearing the rest, and a plain click on another image
        /// selects only it. The clicked tag becomes the new anchor.
        /// </summary>
        private void labImageCell_Click(object sender, EventArgs e)
        {
            LargeImageSetImageCell imageCell = sender as LargeImageSetImageCell;
            if(imageCell == null || imageCell.Tag == null)
            {
                return;
            }
            int groupNum = GroupNumFromCell(imageCell.Tag.ToString());
            int imageNum = ImageNumFromCell(imageCell.Tag.ToString());

            // Equality is exact, so Ctrl+Shift together matches neither key and acts as a plain
            // click.
            Keys modifier = System.Windows.Forms.Control.ModifierKeys;
            if (groupNum != GroupNumFromCell(_previouslyselectedimage))
            {
                if (modifier == Keys.Control || modifier == Keys.Shift)
                {
                    MyController.SetSelectedImage(groupNum, imageNum, !MyController.GetSelectedImage(groupNum, imageNum));
                }
                else
                {
                    ArrayList files = MyController.GetImageGroup(groupNum);
                    int ia = files.Count;
                    for (int i = 0; i < ia; i++)
                    {
                        MyController.SetSelectedImage(groupNum, i, false);
                    }
                    MyController.SetSelectedImage(groupNum, imageNum, true);
                }
            }
            else
            {
                if (modifier == Keys.Control)
                {
                    MyController.SetSelectedImage(groupNum, imageNum, !MyController.GetSelectedImage(groupNum, imageNum));
                }
                else if (modifier == Keys.Shift)
                {
                    // The bounds are swapped so the loop runs upward. Anchor 7 with a click on 3
                    // selects 3, 4, 5, 6 and 7.
                    int firstimage = imageNum;
                    int lastimage = ImageNumFromCell(_previouslyselectedimage);

                    if (firstimage > lastimage)
                    {
                        firstimage = lastimage;
                        lastimage = imageNum;
                    }
                    for (int k = firstimage; k < lastimage + 1; k++)
                    {
                        MyController.SetSelectedImage(groupNum, k, true);
                    }
                }
                else if (imageNum == ImageNumFromCell(_previouslyselectedimage))
                {
                    // The prior state is read before clearing, so the image toggles relative to
                    // how it was.
                    bool current = MyController.GetSelectedImage(groupNum, imageNum);
                    ArrayList files = MyController.GetImageGroup(groupNum);
                    int ia = files.Count;
                    for (int i = 0; i < ia; i++)
                    {
                        MyController.SetSelectedImage(groupNum, i, false);
                    }
                    MyController.SetSelectedImage(groupNum, imageNum, !current);
                }
                else
                {
                    ArrayList files = MyController.GetImageGroup(groupNum);
                    int ia = files.Count;
                    for (int i = 0; i < ia; i++)
                    {
                        MyController.SetSelectedImage(groupNum, i, false);
                    }
                    MyController.SetSelectedImage(groupNum, imageNum, true);
                }
            }
            _previouslyselectedimage = imageCell.Tag.ToString();
            RefreshForm();

        }

        /// <summary>
        /// Reselecting the current mode does nothing. Any key other than the no-sort or date key
        /// means folder sort. Otherwise the new mode is stored, please-wait restarts, the rows are
        /// torn down and the layout forced to Thumbnail24. The controller is then told to switch,
        /// and the new rows arrive later through GroupEvent and LoadGroups.
        /// </summary>
        private void dlistSort_OnItemSelected(object list, Gui.DropListArgs args)
        {
            if (SORT_LIST_NOSORT == args.SelectedDBKey)
            {
                if (MyController.ImageViewMode == SortViewMode.None)
                {
                    return;
                }
                MyController.ImageViewMode = SortViewMode.None;
            }
            else if (SORT_LIST_DATE == args.SelectedDBKey)
            {
                if (MyController.ImageViewMode == SortViewMode.Date)
                {
                    return;
                }
                MyController.ImageViewMode = SortViewMode.Date;
            }
            else
            {
                if (MyController.ImageViewMode == SortViewMode.Folder)
                {
                    return;
                }
                MyController.ImageViewMode = SortViewMode.Folder;
            }
            _pleasewaitstep = 1;
            _timer1_Tick(new Object(), new EventArgs());
            _timer1.Start();
            CleanupPreviousGroups();
            // automatically switch to 24-up large image view
            MyController.TNViewMode = NumThumbnailMode.Thumbnail24 ;

            RefreshForm();
            // Paints the please-wait state before SwitchSortMode runs on this thread.
            Update();
            MyController.SwitchSortMode();
        }

        /// <summary>
        /// Reselecting the current layout does nothing, and any key other than large or medium
        /// means Thumbnail24. The new mode is stored in the controller before the row check, so it
        /// persists even when the display update is skipped. Rows are then updated in place and the
        /// box rebuilt without disposing them.
        /// </summary>
        private void dlistView_OnItemSelected(object list, Gui.DropListArgs args)
        {
            if (LAYOUT_LIST_LARGE == args.SelectedDBKey)
            {
                if (MyController.TNViewMode == NumThumbnailMode.Thumbnail1)
                {
                    return;
                }
                MyController.TNViewMode = NumThumbnailMode.Thumbnail1;
            }
            else if (LAYOUT_LIST_MEDIUM == args.SelectedDBKey)
            {
                if (MyController.TNViewMode == NumThumbnailMode.Thumbnail6)
                {
                    return;
                }
                MyController.TNViewMode = NumThumbnailMode.Thumbnail6;
            }
            else
            {
                if (MyController.TNViewMode == NumThumbnailMode.Thumbnail24)
                {
                    return;
                }
                MyController.TNViewMode = NumThumbnailMode.Thumbnail24;
            }

            if (_groups == null || _groups.Count == 0)
            {
                _log.LogErr("_groups is invalid! may be event timing. preventing access issue, exiting display code.");
                return;
            }

            for (int i = 0; i < _groups.Count; i++)
            {
                LargeImageSetGroupRow group  = _groups[i];
                if (group != null)
                {
                    group.ThumbnailsPerPage = MyController.TNViewMode;
                }
            }
            RebuildScrollBox(false);

            RefreshForm();
        }

        #region New Code
        /// <summary>
        /// Finds the last group whose row is at or above rownum, walking groups in order until
        /// one's row exceeds rownum. With group rows at 0, 5 and 12 and rownum 7, it ends with init
        /// as the second group and initnum 5.
        /// </summary>
        private void ssb_images_ScrollEvent(int rownum)
        {
            if (_groups == null || _groups.Count == 0)
            {
                _log.LogErr("_groups is invalid, line 718, may be event timing. preventing access issue, exiting ScrollEvent.");
                return;
            }
            LargeImageSetGroupRow init = _groups[0];//always scroll upper left compatible.
            int initnum = 0;
            //this for loop will pick the first group (cell not 0) after scroll
            for (int c = 0; c < _groups.Count; c++)
            {
                int num = ssb_images.FindControlRow(_groups[c]);
                if (num > rownum)
                {
                    //got the right group! break.
                    break;
                }
                init = _groups[c];
                initnum = num;
            }
        }
        #endregion
        /// <summary>
        /// Called by the rows, through TNDetailsProvider, to draw each thumbnail's accepted state
        /// from the controller.
        /// </summary>
        public bool CellAccepted(int groupnum, int TNnum)
        {
            return MyController.GetSelectedImage(groupnum, TNnum);
            
        }
        /// <summary>
        /// Supplies the name shown for a thumbnail, taken from the controller by group and index.
        /// </summary>
        public string TextIdentifier(int groupnum, int TNnum)
        {
            return MyController.GetImageName(groupnum, TNnum);
            
        }
        #endregion
    }
}
