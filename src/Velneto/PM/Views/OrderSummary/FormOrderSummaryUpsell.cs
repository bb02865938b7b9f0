using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// Summary description for FormOrderSummaryUpsell.
    /// </summary>
    public partial class FormOrderSummaryUpsell : KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskViewTransition3
    {
        private string _upsell = null;
        private MyFilter _myFilter = new MyFilter();
        private bool _cleaningUp = false;
        private System.Windows.Forms.Timer _pleaseWaitExitTimer = null;
        private PleaseWaitDialog _pleaseWaitBox = null;
        private System.Windows.Forms.Timer _showNavButtonsTimer = null;
        private System.Timers.Timer editormakeTimer;
        private bool _navButtonsVisible = true;
        public FormOrderSummaryUpsell()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected IController MyController
        {
            get { return Controller as IController; }
        }
        public FormOrderSummaryUpsell(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormOrderSummary");
            imageBox2.Visible = false;

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormOrderSummaryUpsell");
            SetSongRadioButtons = new ImageToggleButton[3] { Song1Button, Song2Button, Song3Button };
        }

        public delegate void PreviewReadyHandler(Image img);
        private delegate void ShowNavigationButtonsDelegate();
        private bool _autopopSetupNeeded = true;
        private bool _dialogPosted = false;
        private delegate void editormakeTimer_ElapsedCallback(object sender, System.Timers.ElapsedEventArgs e);
        private delegate void PostAutoPopDelegate(bool proceed);
        protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        public virtual void KioskViewRemoved()
        {
            this.MyController.ExitingForm();
        }

        public override ViewChange InitializeKioskFormView()
        {
            return this.MyController.ShouldShowForm();
        }
        public void KioskViewActivated()
        {
            _logger.LogInfo("Entering KioskViewActiviated");
            ButtonPlatformVisible = false;  // I don't know why this helps, but when turing this over to go back to the silly long buttons, not having this does not work very well
            _cleaningUp = false;

            _logger.LogInfo("calling NextActiveUpsell");
            _upsell = MyController.NextActiveUpsell();
            Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.CurrentPhase = Velneto.PM.Views.Preview.ActiveUpsellHelper.Phase.UPSELL;

            editormakeTimer = new System.Timers.Timer(10);
            editormakeTimer.AutoReset = false;
            editormakeTimer.Enabled = false;
            editormakeTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.editormakeTimer_Elapsed);

            MyController.EnteringForm();
            this.imageBox2.Visible = true;
            MessageTextKey = "FormOrderSummary.UpsellInstructions";
            StartUpsell();
            _logger.LogInfo("Leaving KioskViewActivated");
        }

        protected void StartUpsell()
        {
            if (MyController.IsAutoPop(this._upsell))
            {
                _logger.LogInfo("StartUpsell - isautopop for " + _upsell);
                bool proceed = true;
                proceed = MyController.VerifySuboptimal(_upsell);
                if (proceed)
                {
                    StartMovie(MediaSupport.Instance.GetMultiMedia(_upsell + "_ACTIVE_UPSELL"));
                    popper.DoWork += new DoWorkEventHandler(popper_DoWork);
                    popper.RunWorkerCompleted += new RunWorkerCompletedEventHandler(popper_RunWorkerCompleted);
                    popper.RunWorkerAsync();
                }
                else
                {
                  this.PostAutoPopStartUpsell(proceed);
                }

            }
            else
            {
                _logger.LogInfo("StartUpsell - is  NOT autopop for " + _upsell);

                if (_upsell.ToLower().Contains("promo") && MyController.ShowSongs)
                {
                    string song = MyController.GetSongDBKey(0);
                    Song1Button.TextDatabaseKey = song;
                    song = MyController.GetSongDBKey(1);
                    Song2Button.TextDatabaseKey = song;
                    song = MyController.GetSongDBKey(2);
                    Song3Button.TextDatabaseKey = song;
                    Song1Button.Visible = true;
                    Song2Button.Visible = true;
                    Song3Button.Visible = true;
                    SetSongButton(0);
                }
                else
                {
                    StartMovie(MediaSupport.Instance.GetMultiMedia(_upsell + "_ACTIVE_UPSELL"));
                }

                yesPleaseButton.Visible = true;
                yesPleaseLabel.Visible = true;
                // need filter to work keep imageButton mouse clickable
                AddMessageFilter();

                string description = MyController.ProductDescription(_upsell);
                if (description != null)
                {
                    labelOrderTotal.Visible = true;
                    labelOrderTotal.TextDatabaseKey = description;
                }
                else
                {
                    labelOrderTotal.Visible = false;
                }
                this.editAutopopButton.Visible = false;
                this.editAutopopLabel.Visible = false;
                this.makemyownButton.Visible = false;
                this.makemyownButtonLbl.Visible = false;
            }
        }

        #region BackgroundWorker methods

        private void popper_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // We had a problem
                this._logger.LogErr("popper: {0}", e.Error.ToString());
            }
            else if (e.Cancelled == true)
            {
                // User cancelled
                this._logger.LogWarn("popper: worker was canceled");
                MyController.RemoveAutoPopProduct();
            }

            // Whatever happened we need to do a little cleanup.
            this.popper.DoWork -= new DoWorkEventHandler(popper_DoWork);
            this.popper.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(popper_RunWorkerCompleted);
            this.popper.Dispose();
        }

        private void popper_DoWork(object sender, DoWorkEventArgs e)
        {
            MakeAutoPopProductInBackground(e);
        }

        #endregion BackgroundWorker methods

        protected void MakeAutoPopProductInBackground(System.ComponentModel.DoWorkEventArgs e)
        {
            bool proceed = false;
            try
            {
                proceed = MyController.MakeAutoPopProduct(_upsell);

                if (this.IsActiveForm && this != null)
                {
                    this.BeginInvoke((MethodInvoker)delegate()
                   {
                       this.MyPleaseWaitDialog = null;
                   });
                }
                else
                {
                    // The form has been closed already. At least for now we do nothing. Later we may want to log something.
                    this._logger.LogWarn("MakeAutoPopProductInBackground: not active form, returning");
                    return;
                }
                if (popper != null && popper.CancellationPending)
                {
                    // User requested cancel - but we had finished what we needed to do anyway - this is just
                    // a catch for timing issues involving rapid starting and stopping of the thread where we
                    // want to kill it as soon as possible.
                    this._logger.LogWarn("MakeAutoPopProductInBackground: canceled");
                    e.Cancel = true;
                    return;
                }
                if (proceed == false)
                {
                    this._logger.LogInfo("not making an autopop - promo animation only and MakeMyOwn for " + _upsell);
                }
            }
            catch (Exception ex)
            {
                if (popper != null && popper.CancellationPending)
                {
                    this._logger.LogWarn("MakeAutoPopProductInBackground: exception caught, but worker was being canceled so it probably doesn't matter: {0}", ex.ToString());
                }
                else
                {
                    this._logger.LogErr("MakeAutoPopProductInBackground: exception caught, not canceling, will try to proceed anyway: {0}", ex.ToString());
                }
            }
            if (this.IsActiveForm)
            {
                if (this == null)
                {
                    this._logger.LogWarn("FormOrderSummaryUpsell: IsActiveForm returned true but this == null. Not starting the upsell movie.");
                    return;
                }
                try
                {
                    this.Invoke(new PostAutoPopDelegate(PostAutoPopStartUpsell), proceed);
                }
                catch (Exception ex)
                {
                    this._logger.LogErr("FormOrderSummaryUpsell: Invoke of PostAutoPopStartUpsell threw exception: {0}", ex.ToString());
                }
            }
        }

        protected void PostAutoPopStartUpsell(bool proceed)
        {
            if (proceed)
            {
                if (MyController.ShowSongs)
                {
                    flashViewer.Size = new System.Drawing.Size(664, 573);
                }
                // normal phase:
                // show name & price, buttons etc
                //
                MyController.CurrentPage = 0;
                MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
                MyController.GetPreviewImage();
            }
            else
            {
                // For non-purchasable Promo items...

                // possible values of upsell are:
                // AutoPopArchiveDVD, AutoPopPictureCD, AutoPopMovieDVD, AutoPoPPhotoBook, 
                // AutoPopCollage, AutoPop3x5Print, AutoPop4x6Print, 
                // Promo-1, Promo-2, Promo-3, Promo-4-1, Promo-4-2

                string noProductUpsell = _upsell;
                if (_upsell.ToLower().Contains("photobook"))
                {
                    noProductUpsell = "AutoPopPhotoBook"; // avoid names like MakeAutoPoPPhotoBook
                }
                if (_upsell.ToLower().Contains("collage"))
                {
                    noProductUpsell = "AutoPopPhotoBook"; // avoid names like MakeAutoPopCollage
                }
                this.StartMovie(MediaSupport.Instance.GetMultiMedia(noProductUpsell + "_ACTIVE_UPSELL_NO_PRODUCT"));
                AddMessageFilter();
                yesPleaseButton.Visible = false;
                editAutopopButton.Visible = false;
                makemyownButton.Visible = true;
            }
        }

        private System.Windows.Forms.Timer ShowNavButtonsTimer
        {
            get
            {
                lock (this)
                {
                    if (_showNavButtonsTimer == null)
                    {
                        _showNavButtonsTimer = new System.Windows.Forms.Timer();
                        _showNavButtonsTimer.Interval = 2000;
                        _showNavButtonsTimer.Tick += new EventHandler(_showNavButtonsTimer_Tick);
                    }
                    return _showNavButtonsTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null && _showNavButtonsTimer != null)
                    {
                        _showNavButtonsTimer.Stop();
                        _showNavButtonsTimer.Tick -= new EventHandler(_showNavButtonsTimer_Tick);
                        _showNavButtonsTimer.Dispose();
                        _showNavButtonsTimer = null;
                    }
                }
            }
        }

        public override void HandlePrevious()
        {
            // don't allow 'previous' while animations are playing
            if (_upsell == null)
            {
                base.HandlePrevious();
            }
            else
            {
                CleanUpUpsell();
                _upsell = null;
                base.HandlePrevious();
            }
        }

        protected override bool VerifyStartOver()
        {
            if (_upsell == null)
            {
                return base.VerifyStartOver();
            }

            _dialogPosted = true;
            // need to remove messageFilter for catch dialog click
            RemoveMessageFilter();
            bool retValue = base.VerifyStartOver();
            _dialogPosted = false;
            if (retValue == true)
            {
                //there is currently no way to close the dialog and this return here - we can get here while the animation for
                //upsell is still playing (if you wait 75 seconds before clicking start over) - so cancel the popper thread and kill the upsell.
                //so we can't do the clean up inline because there will be a race condition if this is still in progress - so instead
                //post a callback to the form to clean up - or just set a global and move on.
                if (popper != null)
                {
                    popper.CancelAsync();
                }
                CleanUpUpsell();
                _upsell = null;
            }
            else
            {
                AddMessageFilter();
            }
            return retValue;
        }

        public override void HandleAction()
        {
            //need to make sure we are not in the middle of a generation - cancel it and let it clean up, should be okay.
            if (popper != null)
            {
                popper.CancelAsync();
            }

            CleanUpUpsell();
            Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.upsellByPassed(_upsell);
            if (MyController.IsAutoPop(this._upsell))
            {
                MyController.RemoveAutoPopProduct();
            }
            _upsell = null;
            base.HandleAction();
            // if active dialog this form is disposed. can tell by checking IsDisposed variable
        }

        public override void HandleTimeout()
        {
            ///don't allow 'timeout' while animations are playing
            ///not sure why the problem above doesn't also happen here, but I don't want to change it unless I have to.
            if (_upsell == null)
            {
                base.HandleTimeout();
            }
            else
            {
                //don't cleanup here - the timeout will always come in when in the middle of an autogenerate, so nnot sure what
                //to keep here - not cleaning up results in it failing later when it gets to the update call for handletimeout, so going
                //to leave the cancel, but skip the cleanup - some things that may need cleanup should already be cleaning themselves up (e.g. messge filter).
                if (popper != null)
                {
                    popper.CancelAsync();
                }
                RemoveMessageFilter();
                base.HandleTimeout();
            }
        }

        public override void TimeoutDialogContinueWorking()
        {
            // don't allow 'timeout' while animations are playing
            if (_upsell == null)
            {
                base.TimeoutDialogContinueWorking();
            }
            else
            {
                AddMessageFilter();
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                if (_upsell == null)
                {
                    return "Common.LargeGreenDone";
                }
                else
                {
                    return "FormOrderSummaryUpsell.NoThanks";
                }
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "FormOrderSummary.ContinueToCheckout";
            }
        }

        public bool appClick(Point screnP)
        {
            //In the past here we called HandleMouseDown() - which did not exist in the apps at the time I got this code,
            //so it had to have a cast to KioskFormBase - HandleMouseDown presently (until changed) just called
            //mouseButton1Hit.
            if (this.IsActiveForm)
            {
                Rectangle formRectangle = this.flashViewer.ClientRectangle;
                formRectangle = this.flashViewer.RectangleToScreen(formRectangle);
                if (formRectangle.Contains(screnP))
                {
                    // screen was clicked.
                    this.yesPleaseButton_Click(null, null);
                    return true;
                }
            }
            return false;
        }

        protected void CleanUpUpsell()
        {
            //only need to remove handler here. the current event is finished,
            //so we should not get another event until we use this.
            _cleaningUp = true; // for preview ready handler.
            ActiveUpsellHelper.Instance.CleanUp();
            RemoveMessageFilter();
            if (MyController.IsAutoPop(_upsell))
            {
                MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
                MyController.CleanUpPreviewHandler();
            }
            StopMovie();
            this.Refresh();
        }
        private void AddMessageFilter()
        {
            if (_dialogPosted == false)
            {
                if (_myFilter == null)
                {
                    _myFilter = new MyFilter();
                    _logger.LogInfo("AddMessageFilter called with null filter");
                }
                else
                {
                    _logger.LogInfo("AddMessageFilter called with existing filter");
                }
                _myFilter.appClickEvent += new MyFilter.myClickHandler(appClick);
                System.Windows.Forms.Application.AddMessageFilter(_myFilter);
            }
            else
            {
                _logger.LogInfo("AddMessageFilter called but ignored - a dialog is active");
            }
        }

        private void RemoveMessageFilter()
        {
            if (_myFilter != null)
            {
                this._logger.LogInfo("RemoveMessageFilter called with existing filter");
                System.Windows.Forms.Application.RemoveMessageFilter(_myFilter);
                _myFilter.appClickEvent -= new MyFilter.myClickHandler(appClick);
                _myFilter = null;
            }
            else
            {
                this._logger.LogInfo("RemoveMessageFilter called with null filter");
            }
        }

        private void editormakeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                editormakeTimer_ElapsedCallback cb = new editormakeTimer_ElapsedCallback(editormakeTimer_Elapsed);
                this.BeginInvoke(cb, new object[] { sender, e });
            }
            else
            {
                this._logger.LogInfo("Entering editormakeTimer_Elapsed");
                if (this._upsell != null)
                {
                    MyController.DoActiveUpsell(_upsell);
                    if ((_upsell.Equals("AutoPopPictureCD")) || (_upsell.Equals("AutoPopArchiveDVD")))
                    {
                        CleanUpUpsell();
                    }
                }
                else
                {
                    this._logger.LogWarn("editormakeTimer_Elapsed called when upsell is null");
                }
                _upsell = null;
                this._logger.LogInfo("Leaving editormakeTimer_Elapsed");
            }
        }

        private void MyController_PreviewReady(Image img)
        {
            if (this.InvokeRequired)
            {
                PreviewReadyHandler cb = new PreviewReadyHandler(MyController_PreviewReady);
                this.BeginInvoke(cb, new object[] { img });
            }
            else
            {
                if (_upsell == null)
                {
                    // this happens if the user hits 'back' while the upsell animation is playing.
                    // in that case we loose control of the animation and we need to get out of
                    // this while ignoring the actual preview img and do not try to set buttons visible etc -
                    // that is cleaned up in the handleprevious(), so just return from the handler.

                    _logger.LogWarn("MyController_PreviewReady: _upsell variable should not be null in this method - just return.");
                    return;
                }
                DateTime showTime = System.DateTime.Now;
                _logger.LogInfo("Upsell autopop & preview ready " + showTime.ToString());

                MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
                MyController.CleanUpPreviewHandler();

                if (this._autopopSetupNeeded)
                {
                    _autopopSetupNeeded = false;
                    // PreviewReady event could happen more than once - that's a problem for if check and yesPleaseButton, etc.
                    // so do the post-processing here so that PreviewReady won't trigger it multiple times
                    if (!_cleaningUp)
                    {
                        AddMessageFilter();
                        yesPleaseButton.Visible = true;
                        yesPleaseLabel.Visible = true;
                        editAutopopButton.Visible = true;
                        editAutopopLabel.Visible = true;
                        this.makemyownButton.Visible = true;
                        this.makemyownButtonLbl.Visible = true;
                        string name = null;
                        string price = null;
                        MyController.GetAutoPopProductInfo(_upsell, out name, out price);
                        if (string.IsNullOrEmpty(price) == false && string.IsNullOrEmpty(name) == false)
                        {
                            name = MediaSupport.Instance.GetTextStringSubst("FormOrderSummaryUpsell.AutoPopMessageProductPrice", new String[] { name, price });
                            labelOrderTotal.TextDatabaseKey = name;
                        }
                        else if (string.IsNullOrEmpty(name) == false)
                        {
                            labelOrderTotal.TextDatabaseKey = name;
                        }
                        else
                        {
                            labelOrderTotal.TextDatabaseKey = null;
                            labelOrderTotal.Text = " ";
                        }
                        labelOrderTotal.Visible = true;
                        if (MyController.ShowSongs)
                        {
                            string song = MyController.GetSongDBKey(0);
                            Song1Button.TextDatabaseKey = song;
                            song = MyController.GetSongDBKey(1);
                            Song2Button.TextDatabaseKey = song;
                            song = MyController.GetSongDBKey(2);
                            Song3Button.TextDatabaseKey = song;
                            Song1Button.Visible = true;
                            Song2Button.Visible = true;
                            Song3Button.Visible = true;
                            SetSongButton(0);
                        }
                    }
                }

                if ((!_cleaningUp) && (MyController.IsMultiPage))
                {
                    MyController.CurrentPage++;
                    if (MyController.CurrentPage < MyController.NumPages)
                    {
                        // get next page preview image
                        MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
                        MyController.GetPreviewImage();
                    }
                }
            }
        }

        private void StopMovie()
        {
            if (flashViewer.IsPlaying())
            {
                flashViewer.Stop();
            }
        }

        private void StartMovie(string movieName)
        {
            this._logger.LogInfo("StartMovie of animation file = " + movieName);
            if (flashViewer.IsPlaying())
            {
                flashViewer.Stop();
            }
            if (movieName != null)
            {
                if (MyController.ShowSongs)
                {
                    //pretty ugly way to make the flash viewer a little larger to get the song buttons and the print to all fit - but too much music on one
                    //screen makes the animation look bad, so we cut it.
                    flashViewer.Size = new System.Drawing.Size(664, 573);
                }
                flashViewer.Movie = movieName;
                flashViewer.Rewind();
            }
            flashViewer.ScaleMode = 2; // to make small images play.
            flashViewer.Visible = true;
            flashViewer.Enabled = true;
            flashViewer.Play();
        }

        private void _showNavButtonsTimer_Tick(object sender, EventArgs e)
        {
            ShowNavButtonsTimer = null; // dispose and null
            _navButtonsVisible = true;
            ConfigureContainerGuiElements();
        }

        public override bool PreviousVisible
        {
            get
            {
                return _navButtonsVisible && base.PreviousVisible;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return _navButtonsVisible;
            }
        }

        public bool ActionVisible
        {
            get
            {
                return _navButtonsVisible;
            }
        }

        private void yesPleaseButton_Click(object sender, EventArgs e)
        {
            // active the containing preview info's active upsell display.
            // record that product is added to cart
            if (!_cleaningUp)
            {           
                if ((_upsell.Equals("AutoPopPictureCD")) || (_upsell.Equals("AutoPopArchiveDVD")))
                {
                    makemyownButton_Click(sender, e);
                }
                else
                {
                    if (_upsell.ToLower().Contains("promo"))
                    {
                        int choice = CheckChoice(); 
                        MyController.MakePromoProduct(_upsell,choice);
                        CleanUpUpsell();
                        MyPleaseWaitDialog = null;
                        _upsell = null;
                        //strangest thing: this call causes a dialog with the upsell animation to popup. didn't track down
                        //the source of the incorrect extra form, but it does seem clear that the proper place for this form to 
                        //be flipped to is the navigation.actions that the other app (non-social card) forms use.
                        base.HandleAction();  
                    }
                    else if (yesPleaseButton.Visible)
                    {
                        CleanUpUpsell();
                        if (_upsell.Equals("AutoPopMovieDVD"))
                        {
                            Thread upsellThread;
                            upsellThread = new Thread(new ThreadStart(PMDVDBackgroundProcessing));
                            upsellThread.Name = "PMDVDBackgroundProcessing";
                            upsellThread.IsBackground = true; //must be run in background.
                            upsellThread.Start();
                            MyPleaseWaitDialog = "Dialog.PleaseWait.CompletingPictureMovieDVD";                            
                        }
                        else
                        {
                            if (popper !=null && popper.IsBusy)
                            {
                                MyPleaseWaitDialog = "Dialog.PleaseWait.GeneratingUpsell";
                            }
                            MyController.FinalizeForOrder(_upsell);
                        }
                        this._logger.LogInfo("FinalizeForOrder completed");
                        MyPleaseWaitDialog = null;
                        _upsell = null;
                        base.HandleAction();
                    }
                    else
                    {
                        makemyownButton_Click(sender, e);
                    }
                }
            }
        }

        public void PMDVDBackgroundProcessing()
        {
            // just one item in the queue is not enough to delay the end.
            // put two items in the print-queue make the printing wait.
            MyController.FinalizeForOrder(_upsell);
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate()
                {
                    MyPleaseWaitDialog = null;
                });
            }
        }

        private void editAutopopButton_Click(object sender, EventArgs e)
        {
            if ((!_cleaningUp) && (_upsell != null))
            {
                CleanUpUpsell();
                MyController.PrepProductForEdit(_upsell);
                MyController.RemoveAutoPopProduct();
                this.editormakeTimer.Enabled = true;
            }
        }

        private void makemyownButton_Click(object sender, EventArgs e)
        {
            if ((!_cleaningUp) && (_upsell != null))
            {
                //need to make sure we are not in the middle of a generation - cancel it and let it clean up, should be okay.
                if (popper != null)
                {
                    popper.CancelAsync();
                }
                CleanUpUpsell();
                MyController.PrepForMakeMyOwn(_upsell);
                MyController.RemoveAutoPopProduct();
                editormakeTimer.Enabled = true;
            }
        }

        private void StartPleaseWaitDialogTimer()
        {
            if (_pleaseWaitExitTimer == null)
            {
                _pleaseWaitExitTimer = new System.Windows.Forms.Timer();
                _pleaseWaitExitTimer.Tick += new EventHandler(ShowPleaseWaitDialog);
            }
            _pleaseWaitExitTimer.Stop();
            _pleaseWaitExitTimer.Interval = 2000;
            _pleaseWaitExitTimer.Start();
        }

        private void ShowPleaseWaitDialog(object sender, EventArgs e)
        {
            MyPleaseWaitDialog = "Dialog.PleaseWait.CompletingPictureMovieDVD";
            _pleaseWaitExitTimer.Tick -= new EventHandler(ShowPleaseWaitDialog);
            _pleaseWaitExitTimer.Stop();
            _pleaseWaitExitTimer.Dispose();
            _pleaseWaitExitTimer = null;

        }

        private string MyPleaseWaitDialog
        {
            set
            {
                if (value == null)
                {
                    // remove the dialog
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.DialogResult = DialogResult.OK;
                        _pleaseWaitBox.Close();
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                        this.Refresh();
                    }
                    // also remove the timer
                    if (_pleaseWaitExitTimer != null)
                    {
                        _pleaseWaitExitTimer.Tick -= new EventHandler(ShowPleaseWaitDialog);
                        _pleaseWaitExitTimer.Stop();
                        _pleaseWaitExitTimer.Dispose();
                        _pleaseWaitExitTimer = null;
                    }
                }
                else
                {
                    _pleaseWaitBox = new PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.SignInMess);
                    _pleaseWaitBox.Update();
                    _pleaseWaitBox.ShowDialog();
                }
            }
        }
        #region songs


        private void Song1Button_Click(object sender, EventArgs e)
        {
            SetSongButton(0);
        }

        private void Song2Button_Click(object sender, EventArgs e)
        {
            SetSongButton(1);
        }

        private void Song3Button_Click(object sender, EventArgs e)
        {
            SetSongButton(2);
        }

        private void SetSongButton(int index)
        {
            for (int i = 0; i < SetSongRadioButtons.Length; i++)
            {
                if (i != index)
                {
                    SetSongRadioButtons[i].Checked = false;
                }
            }
            SetSongRadioButtons[index].Checked = true;
            string song = MyController.GetSong(index);
            if (song != null)
            {
                if (_upsell.Equals("AutoPopMovieDVD"))
                {
                    // play a short bit of audio with its own category so we can control the volume
                    IMediaSupport support = MediaSupport.Instance;
                    support.PlayAudio(song, AudioCategory.MovieCreatorMovieSound);
                }
                else
                {
                    StartMovie(MediaSupport.Instance.GetMultiMedia(song));
                }
            }
        }

        private int CheckChoice()
        {
            int returnValue = -1;
            if (Song1Button.Visible == true)
            {
                for (int i = 0; i < SetSongRadioButtons.Length; i++)
                {
                    if (SetSongRadioButtons[i].Checked == true)
                    {
                        returnValue = i;
                    }
                }
            }
            return returnValue;
        }
        #endregion
   }
}
