/*
 * A WinForms kiosk panel for one media group: a background, a group label and name, per-type
 * "selected" counts, one image viewer and one video glyph, a "select group" toggle and an "open
 * group" label. Callers should give the item counts through NumberOfItemsInGroup before
 * SetBackgroundOnly, because label placement and visibility read those counts. The selected-count
 * setters recompute GroupSelected from the counts. Clicks on the toggle or the viewer raise
 * SelectGroupToggleClicked; a click on the open label flips _groupOpen, swaps background and text
 * keys, then raises OpenGroupToggleClicked. _backgroundOnly and _isSelectGroupEnabled decide which
 * clicks are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.GUIComponents
{
    public partial class PictureGroup2XL : KioskUserControlBase, IAutomatedTestingSupport
    {
        #region private/protected fields

        #endregion


        public PictureGroup2XL()
        {            
            // This call is required by the Windows Form Designer.
            InitializeComponent();           

            // InitializeComponent creates the designer controls, so these arrays must be built
            // after it. The loops in SetBackgroundOnly and IdentifierForControl walk these arrays,
            // so a viewer or glyph added in the designer is only handled once it is added here.
            _imaViewerArray = new ImaViewer[] { imaViewer1 };
            _videoGlyphArray = new ImageBox[] { imageBoxVideoGlyph1 };            
        }

        #region public properties

        /// <summary>
        /// Gets or sets the database key for the background image          
        /// </summary>
        public string BackgroundImageKey
        {
            get
            {
                // SetBackgroundOnly and UpdateOpenGroupLabel also overwrite this key, so a value
                // set here lasts only until one of them runs.
                return groupBackground.DatabaseKey;
            }
            set
            {
                groupBackground.DatabaseKey = value;
            }
        }

        /// <summary>
        /// Returns the set of image viewers owned by this control
        /// </summary>
        public ImaViewer[] ImageViewers
        {
            // Returns the array itself, not a copy, so callers share its elements with this
            // control.
            get { return _imaViewerArray; }
        }

        /// <summary> 
        /// Returns the set of video glyphs owned by this control
        /// </summary>
        public ImageBox[] VideoGlyphs
        {
            get { return _videoGlyphArray; }
        }

        public string GroupLabelKey
        {
            get
            {
                return groupLabel.TextDatabaseKey;
            }
            set
            {
                groupLabel.TextDatabaseKey = value;
            }
        }

        public string GroupLabelText
        {
            get
            {
                return this.groupLabel.Text;
            }
            set
            {
                this.groupLabel.Text = value;
            }
        }

        public string GroupNameText
        {
            get
            {
                return this.groupName.Text;
            }
            set
            {
                this.groupName.Text = value;
            }
        }

        /// <summary>
        /// UpdateGroupSelected writes this property, so changing a selected count can check or
        /// uncheck the toggle.
        /// </summary>
        public bool GroupSelected
        {
            get { return selectGroupToggle.Checked; }
            set { selectGroupToggle.Checked = value; }
        }

        public bool GroupOpened
        {
            get
            {
                return _groupOpen;
            }

            set
            {
                // Updates the background and label text but does not raise OpenGroupToggleClicked;
                // only a click on the open label raises it.
                _groupOpen = value;
                UpdateOpenGroupLabel(value);
            }
        }

        /// <summary>
        ///  Sets the number of pictures, videos, audio and other items within this group.
        /// </summary>
        public void NumberOfItemsInGroup(int numPictures, int numVideos, int numAudio, int numOther)
        {
            // Storing the counts changes no layout or visibility by itself; SetBackgroundOnly and
            // UpdateGroupSelected read them later.
            _numPictures = numPictures;
            _numVideos = numVideos;
            _numAudio = numAudio;
            _numOther = numOther;
            // The summary text is built only here. For example, 3 pictures, 0 videos and 2 audio
            // pick "PictureGroupXL.NumPictureAudio" with the values "3" and "2".
            _numPicturesString = GenerateGrouplLabel();
        }

        public string NumberOfItemsInGroupString
        {
            get
            {
                return _numPicturesString;
            }
        }

        public int NumberOfSelectedPicturesInGroup
        {
            get { return _selectedPictures; }
            set
            {
                _selectedPictures = value;
                // The label shows the count through a substituted text string, then the group's
                // selected state is recomputed from all three selected counts.
                this.picturesSelectedLabel.Text = MediaSupport.Instance.GetTextStringSubst("XL_PictureGroup.SelectedPictures", new string[] { _selectedPictures.ToString() });
                UpdateGroupSelected();
            }
        }

        public int NumberOfSelectedVideosInGroup
        {
            get { return _selectedVideos; }
            set
            {
                _selectedVideos = value;
                this.videosSelectedLabel.Text = MediaSupport.Instance.GetTextStringSubst("XL_PictureGroup.SelectedVideos", new string[] { _selectedVideos.ToString() });
                UpdateGroupSelected();
            }
        }

        public int NumberOfSelectedAudiosInGroup
        {
            get { return _selectedAudios; }
            set
            {
                _selectedAudios = value;
                this.audiosSelectedLabel.Text = MediaSupport.Instance.GetTextStringSubst("XL_PictureGroup.SelectedAudios", new string[] { _selectedAudios.ToString() });
                UpdateGroupSelected();
            }
        }

        /// <summary>
        /// Allows control to be a background only pane.
        /// </summary>
        public void SetBackgroundOnly(bool isBackgroundOnly, bool isBottom)
        {
            _backgroundOnly = isBackgroundOnly;

            // Replaces any key set through BackgroundImageKey.
            if (isBottom)
            {
                groupBackground.DatabaseKey = "FormSelectInputsByGroup.GroupBackgroundBottom";
            }
            else
            {
                groupBackground.DatabaseKey = "FormSelectInputsByGroup.GroupBackgroundMiddle";
            }

            bool bShowPlaqueControls = !isBackgroundOnly;
            groupLabel.Visible = bShowPlaqueControls;
            groupName.Visible = bShowPlaqueControls;

            // Positions are copied from the other labels' current locations, so the result depends
            // on the layout present when this runs. Example: 0 pictures and 4 videos moves the
            // video label into the pictures slot and the audio label into the video label's old
            // slot.
            if (_numPictures == 0 && _numVideos > 0)
            {
                // put video above audio
                Point tmp = videosSelectedLabel.Location;
                videosSelectedLabel.Location = picturesSelectedLabel.Location;
                audiosSelectedLabel.Location = tmp;
            }
            else if (_numPictures == 0 && _numVideos == 0)
            {
                // put audio at the top
                audiosSelectedLabel.Location = picturesSelectedLabel.Location;
            }
            else if (_numPictures > 0 && _numVideos == 0)
            {
                // put audio below pictures
                audiosSelectedLabel.Location = videosSelectedLabel.Location;
            }
            // A count label shows only when its type has items, so a group with no audio hides the
            // audio label even on a normal pane.
            picturesSelectedLabel.Visible = bShowPlaqueControls && _numPictures > 0;
            videosSelectedLabel.Visible = bShowPlaqueControls && _numVideos > 0;
            audiosSelectedLabel.Visible = bShowPlaqueControls && _numAudio > 0;
            imageBoxViewerBackground.Visible = bShowPlaqueControls;

            for (int x = 0; x < _imaViewerArray.Length; x++)
            {
                _imaViewerArray[x].Visible = bShowPlaqueControls;
                // Keeps each viewer above imageBoxViewerBackground.
                _imaViewerArray[x].BringToFront();
            }

            // The select controls need both a normal pane and select enabled; a background-only
            // pane hides them whatever SetSelectGroupEnabled chose.
            selectGroupLabel.Visible = bShowPlaqueControls & _isSelectGroupEnabled;
            selectGroupToggle.Visible = bShowPlaqueControls & _isSelectGroupEnabled;
            openGroupLabel.Visible = bShowPlaqueControls;
            totalSelectedLabel.Visible = bShowPlaqueControls;

            for (int x = 0; x < _videoGlyphArray.Length; x++)
            {
                _videoGlyphArray[x].Visible = bShowPlaqueControls;
            }
        }
        /// <summary>
        /// Starts true; only SetSelectGroupEnabled changes it.
        /// </summary>
        bool _isSelectGroupEnabled = true;

        public bool IsBackgroundOnly
        {
            get
            {
                return _backgroundOnly;
            }
        }

        /// <summary>
        /// Public interface to enable/disable "Select Group" label and toggle
        /// </summary>
        /// <param name="isSelectEnabled">bool</param>
        public void SetSelectGroupEnabled(bool isSelectEnabled)
        {
            // if value unchanged, do nothing
            if (_isSelectGroupEnabled == isSelectEnabled)
            {
                // The early return matters because each real change shifts openGroupLabel by the
                // offset; repeating the same value would otherwise keep moving it.
                return;
            }

            // otherwise we update to the new state
            _isSelectGroupEnabled = isSelectEnabled;

            // compute x-offset for "Open Group" text only once
            if (-1 == _openGroupXOffset)
            {
                // Measured once, while _openGroupXOffset holds -1, from the first layout. Example:
                // label X 100, width 120, toggle X 200 give offset 20 and a stored shift of 10; an
                // odd offset such as 21 gives 10.5, truncated to 10.
                int offset = selectGroupLabel.Location.X + selectGroupLabel.Size.Width - selectGroupToggle.Location.X;

                // Move the OpenGroup label by 1/2 of the distance between the "Select Group"
                // label and "Select All" toggle button. This results in fairly well-centered
                // "Open Group" text when all fields are disabled.
                _openGroupXOffset = (int)((offset) / 2.0f);
            }

            // show or hide the button and the label
            selectGroupToggle.Enabled = _isSelectGroupEnabled;
            selectGroupLabel.Enabled = _isSelectGroupEnabled;

            selectGroupToggle.Visible = _isSelectGroupEnabled;
            selectGroupLabel.Visible = _isSelectGroupEnabled;

            // now move the "Open Label" left or right by adding or subtracting our offset
            int offsetMultiplier = _openGroupXOffset;
            // Disabling moves the label right by the offset and enabling moves it left by the same
            // amount, so alternating calls return it to its starting place.
            if (_isSelectGroupEnabled)
            {
                offsetMultiplier = -1 * offsetMultiplier;
            }

            // now adjust the position of the "Open Group" label to center it
            openGroupLabel.Location = new Point(openGroupLabel.Location.X + offsetMultiplier, openGroupLabel.Location.Y);
        }
        #endregion

        #region events

        public event EventHandler SelectGroupToggleClicked;

        private void RaiseSelectGroupToggleClicked()
        {
            if (SelectGroupToggleClicked != null)
            {
                // Handlers receive null event args, so they must not read e.
                SelectGroupToggleClicked.Invoke(this, null);
            }
        }

        private void selectGroupToggle_Click(object sender, EventArgs e)
        {
            // Background-only panes ignore the toggle.
            if (_backgroundOnly == true)
            {
                return;
            }

            RaiseSelectGroupToggleClicked();
        }


        /// <summary>
        /// A viewer click flips the toggle itself and raises the same event as a toggle click, so
        /// handlers cannot tell which was pressed. It is also ignored when group selection is
        /// disabled.
        /// </summary>
        private void imaViewer1_Click(object sender, EventArgs e)
        {
            if (_backgroundOnly == true || _isSelectGroupEnabled == false)
            {
                return;
            }

            if (selectGroupToggle.Checked == true)
            {
                selectGroupToggle.Checked = false;
            }
            else
            {
                selectGroupToggle.Checked = true;
            }

            RaiseSelectGroupToggleClicked();
        }

        public event EventHandler OpenGroupToggleClicked;

        private void RaiseOpenGroupToggleClicked()
        {
            if (OpenGroupToggleClicked != null)
            {
                OpenGroupToggleClicked.Invoke(this, null);
            }
        }

        /// <summary>A derived group whose open toggle acts as a button handles the click here (true: handled).</summary>
        protected virtual bool HandleOpenGroupLabelAsButton()
        {
            // The base returns false, so the default open/close behaviour runs.
            return false;
        }

        private void openGroupLabel_Click(object sender, EventArgs e)
        {
            // When a derived class returns true, the open state, label and background stay
            // unchanged and no event is raised.
            if (HandleOpenGroupLabelAsButton())
            {
                return;
            }

            if (_groupOpen == true)
            {
                _groupOpen = false;
            }
            else
            {
                _groupOpen = true;
            }

            // The label is updated before the event, so handlers reading GroupOpened see the new
            // state.
            UpdateOpenGroupLabel(_groupOpen);
            RaiseOpenGroupToggleClicked();
        }
        #endregion

        #region private/protected Methods

        private string GenerateGrouplLabel()
        {
            // Stays empty when no count is above zero, including when all counts are zero.
            string sRes = "";

            if (_numPictures > 0 && _numVideos > 0 && _numAudio > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumPictureVideoAudio", new string[] { _numPictures.ToString(), _numVideos.ToString(), _numAudio.ToString() });
            else if (_numPictures > 0 && _numVideos > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumPictureVideo", new string[] { _numPictures.ToString(), _numVideos.ToString() });
            else if (_numPictures > 0 && _numAudio > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumPictureAudio", new string[] { _numPictures.ToString(), _numAudio.ToString() });
            else if (_numVideos > 0 && _numAudio > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumVideoAudio", new string[] { _numVideos.ToString(), _numAudio.ToString() });
            else if (_numPictures > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumPicture", new string[] { _numPictures.ToString() });
            else if (_numVideos > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumVideo", new string[] { _numVideos.ToString() });
            else if (_numAudio > 0)
                sRes = MediaSupport.Instance.GetTextStringSubst("PictureGroupXL.NumAudio", new string[] { _numAudio.ToString() });

            return sRes;


        }

        private void UpdateGroupSelected()
        {
            // _numOther is left out of both sums. Example: 5 pictures and 2 videos with 5 and 2
            // selected make 7 of 7, so the group is selected.
            int total = _numPictures + _numVideos + _numAudio;
            int selected = _selectedPictures + _selectedVideos + _selectedAudios;
            // An audio-only group counts as selected once any audio item is selected, e.g. 1 of 3
            // audio.
            if ((selected == total && total > 0) || (_selectedAudios > 0 && _numPictures == 0 && _numVideos == 0))
            {
                GroupSelected = true;
            }
            else
            {
                GroupSelected = false;
            }
        }

        private void UpdateOpenGroupLabel(bool groupOpen)
        {
            if (groupOpen == true)
            {
                // Opening swaps the background to the open bar and the label text to the hide
                // text; closing restores the plain bar and the show text.
                groupBackground.DatabaseKey = "FormSelectInputsByGroup.GroupBarBackgroundOpen";
                openGroupLabel.TextDatabaseKey = "XL_PictureGroup.HideGroup";
            }
            else
            {
                groupBackground.DatabaseKey = "FormSelectInputsByGroup.GroupBarBackground";
                openGroupLabel.TextDatabaseKey = "XL_PictureGroup.ShowGroup";
            }

            // refresh background of controls...because the bkg image changes when the group is opened
            openGroupLabel.RefreshBackground();
            // Hidden select controls are not refreshed; their backgrounds may be stale until they
            // are refreshed again.
            if (_isSelectGroupEnabled)
            {
                selectGroupLabel.RefreshBackground();
                selectGroupToggle.RefreshBackground();
            }
        }

        #endregion

        public string IdentifierForControl
        {
            get
            {
                return this.Text;
            }

            set
            {
                // Child identifiers are derived from this value. For example "G1" gives
                // "G1.imaViewer0", "G1.imageBox0" and "G1.selectGroupToggle". Viewers and glyphs
                // get it as Text, while the toggle and open label get it as Name.
                this.Text = value;


                for (int x = 0; x < _imaViewerArray.Length; x++)
                {
                    _imaViewerArray[x].Text = value + ".imaViewer" + x;
                }

                for (int x = 0; x < _videoGlyphArray.Length; x++)
                {
                    _videoGlyphArray[x].Text = value + ".imageBox" + x;
                }

                this.selectGroupToggle.Name = value + ".selectGroupToggle";
                this.openGroupLabel.Name = value + ".openGroupLabel";

            }
        }

        public bool StaticContentControl
        {
            get
            {
                // Always reports true, and the setter discards what it is given.
                return true;
            }

            set
            {
                //ignore this since we always want AUTO to be off
            }

        }
    }
}
