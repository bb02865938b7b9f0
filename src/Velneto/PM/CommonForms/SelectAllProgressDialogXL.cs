/*
 * A borderless dialog, kept off the taskbar, that shows the progress of a select-all operation: a
 * title, a file-count line, a size line, a progress bar and a cancel button over a background
 * image. Progress reports go to MyController_SelectAllProgress, which hands them to
 * DoLayoutProgress on the UI thread. DoLayoutProgress turns the counts into a percentage, rewrites
 * the labels with substituted text from _mm, and caps the value at the bar's maximum. Setting
 * IsAppleWifi to true hides the size line, and later reports then update only the count. The
 * cancel button raises SelectAllCancelPressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.CommonForms
{
    public class SelectAllProgressDialogXL : Form, ISelectAllProgressDialog
    {
        /// <summary>
        /// Its signature matches DoLayoutProgress, so BeginInvoke can post that method to the UI
        /// thread.
        /// </summary>
        public delegate void SelectAllProgressHandler(int percentComplete, double capacity, double totalSizeProgress, double totalCount);

        public event EventHandler SelectAllCancelPressed;

        private TransparentLabel label1;
        private ImageBox imageBox1;
        private ProgressBar progressBar;

        private TransparentLabel titleText;
        private ImageButtonWithLabel _cancel;
        private TransparentLabel label2;
        /// <summary>
        /// Chooses the count-only branch in DoLayoutProgress; it is set only through IsAppleWifi.
        /// </summary>
        private bool _isAppleWifi;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SelectAllProgressDialogXL()
        {
            _fakeSelectAllProgress = 1;
            InitializeComponent();
            // The field initializer for _mm runs before this constructor body, so it can be used
            // here. Formatting with "F" shows zero as "0.00" in the size line.
            SetXofYFileSize(_mm.GetTextStringSubst("FormBatchSelectTN8XL.NofXFilesSize", new string[] {0.ToString("F"), 0.ToString("F")}));
            SetXofYFiles(_mm.GetTextStringSubst("FormBatchSelectTN8XL.NofXFiles", new[] { 0.ToString(), 0.ToString() }));
            // Replaces the designer's DimGray and Gold with media-configured colors, falling back
            // to white and blue.
            this.progressBar.BackColor = RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White);
            this.progressBar.ForeColor = RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Visible = true;
            progressBar.Update();
            this.BringToFront();
        }
        /// <summary>
        /// Only the bar returns to zero; both count labels keep their last text.
        /// </summary>
        public void ResetDialog()
        {
            progressBar.Value = 0;
        }
        private void ResetDialog(object o, EventArgs args)
        {
            progressBar.Value = 0;
        }

        /// <summary>
        /// Sizes the background image and client area to windowSize. This constructor does not set
        /// the initial label text, the configured colors or the bar style.
        /// </summary>
        public SelectAllProgressDialogXL(Size windowSize)
        {
            _fakeSelectAllProgress = 1;
            InitializeComponent();
            imageBox1.Size = new Size(windowSize.Width, windowSize.Height);
            ClientSize = new Size(windowSize.Width, windowSize.Height); 
            this.BringToFront();
        }
        /// <summary>
        /// Callers in this class pass the string returned by GetTextStringSubst. Refresh repaints
        /// the label at once rather than waiting for the next paint.
        /// </summary>
        public void SetXofYFiles(string textID)
        {
            label1.DatabaseKey=textID;
            label1.Refresh();
        }
        public void SetXofYFileSize(string textID)
        {
            label2.DatabaseKey=textID;
            label2.Refresh();
        }
        public void SetTitleText(string textID)
        {
            this.titleText.DatabaseKey=textID;
            this.titleText.Refresh();
        }
        public void SetLabelText(string textID)
        {
        }

        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
        /// DoLayoutProgress clamps only the upper end.
        /// </summary>
        public void SetProgressValue(int progress)
        {
            progressBar.Value = progress;
        }
        public bool IsAppleWifi
        {
            set
            {
                _isAppleWifi = value;
                // Setting false only stores the flag; it does not show label2 again.
                if (value)
                {                                        
                    label2.Visible = false;
                    label2.SendToBack();
                    label2.Refresh();
                }
            }
            get { return _isAppleWifi; }
        }
        /// <summary>
        /// Updates the counters and the progress bar, switching to the UI thread when needed.
        /// percentComplete is the number of files handled so far, totalCount the number of files.
        /// </summary>
        public void MyController_SelectAllProgress(int percentComplete, double allInputPictureSize, double totalSizeProgress, double totalCount) 
        {
            if (InvokeRequired == true)
            {
                // BeginInvoke queues the call and returns at once, so the reporting thread never
                // waits for the UI.
                BeginInvoke(new SelectAllProgressHandler(DoLayoutProgress), new object[] { percentComplete, allInputPictureSize, totalSizeProgress, totalCount});
            }
            else
            {
                DoLayoutProgress(percentComplete, allInputPictureSize, totalSizeProgress, totalCount);
            }
        }


        private void DoLayoutProgress(int percentComplete, double allInputPictureSize, double totalSizeProgress, double totalCount)
        {            
            double tempPercent = 0.0;
            if (_isAppleWifi == true)
            {
                //in AppleWifi download, we don't know the total size of selected files, here we just use number only.
                tempPercent = ((double)percentComplete / (double)totalCount) * 100;   
                SetXofYFiles(_mm.GetTextStringSubst("FormBatchSelectTN8XL.NofXFiles", new[] { percentComplete.ToString(), totalCount.ToString() }));
                int tempProgressPrecent1 = (int)tempPercent;
                
                if (tempProgressPrecent1 > progressBar.Maximum)
                {
                    SetProgressValue(progressBar.Maximum);                    
                }
                else
                {
                    SetProgressValue(tempProgressPrecent1);
                }
            }
            else
            {
                int tempProgressPrecent = 0;              
                tempProgressPrecent = (int)((double)percentComplete / (double)totalCount * 100);
                // Each size is formatted with two decimals, so 1536.5 is shown as "1536.50".
                SetXofYFileSize(_mm.GetTextStringSubst("FormBatchSelectTN8XL.NofXFilesSize", new string[] { totalSizeProgress.ToString("F"), allInputPictureSize.ToString("F") }));
                SetXofYFiles(_mm.GetTextStringSubst("FormBatchSelectTN8XL.NofXFiles", new[] { percentComplete.ToString(), totalCount.ToString() }));
                // Rounding cannot push the value past 100, but a count above the total can. Such
                // values are capped here.
                if (tempProgressPrecent > progressBar.Maximum)
                {
                    SetProgressValue(progressBar.Maximum);                    
                }
                else
                {
                    SetProgressValue(tempProgressPrecent);
                }                                
            }            
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if ( imageBox1 != null )
                {
                    // The reference is nulled after disposal so that a repeated Dispose call skips
                    // this block.
                    imageBox1.Dispose();
                    imageBox1 = null;
                }

                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            this.label1 = new TransparentLabel(); 
            this.imageBox1 = new ImageBox();
            this.progressBar = new ProgressBar();
            this.titleText = new TransparentLabel();
            this._cancel = new ImageButtonWithLabel();
            this.label2 = new TransparentLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.DatabaseKey = null;
            this.label1.Font = new global::System.Drawing.Font("Arial", 13.0f, global::System.Drawing.FontStyle.Bold);
            this.label1.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.DialogRed;
            this.label1.ForeColor = global::System.Drawing.Color.White;
            this.label1.IdentifierForControl = null;
            this.label1.Location = new global::System.Drawing.Point(319, 143);
            this.label1.Name = @"label1";
            this.label1.Size = new global::System.Drawing.Size(699, 63);
            this.label1.StaticContentControl = true;
            this.label1.TabIndex = 1;
            this.label1.Tag = @"\0";
            this.label1.Text = @"label";
            this.label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.TextAlignLocked = true;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = null;
            this.label1.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.DialogRed;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = 255;
            this.label1.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = global::System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = @"Common.PleaseWait";
            this.imageBox1.IdentifierForControl = @"Common.PleaseWait";
            this.imageBox1.Location = new global::System.Drawing.Point(0, 0);
            this.imageBox1.Name = @"imageBox1";
            this.imageBox1.Size = new global::System.Drawing.Size(1330, 452);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 2;
            // 
            // progressBar
            // 
            this.progressBar.BackColor = global::System.Drawing.Color.DimGray;
            this.progressBar.ForeColor = global::System.Drawing.Color.Gold;
            this.progressBar.Location = new global::System.Drawing.Point(190, 272);
            this.progressBar.Name = @"progressBar";
            this.progressBar.Size = new global::System.Drawing.Size(950, 72);
            this.progressBar.TabIndex = 22;
            // 
            // titleText
            // 
            this.titleText.DatabaseKey = @"FormBatchSelectTN8XL.CopyingFiles";
            this.titleText.Font = new global::System.Drawing.Font("Arial", 13.0f, global::System.Drawing.FontStyle.Bold);
            this.titleText.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.SubTitle;
            this.titleText.ForeColor = global::System.Drawing.Color.White;
            this.titleText.IdentifierForControl = null;
            this.titleText.Location = new global::System.Drawing.Point(0, 0);
            this.titleText.Name = @"titleText";
            this.titleText.Size = new global::System.Drawing.Size(1330, 152);
            this.titleText.StaticContentControl = true;
            this.titleText.TabIndex = 23;
            this.titleText.Tag = @"\0";
            this.titleText.Text = @"label";
            this.titleText.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.titleText.TextAlignLocked = true;
            this.titleText.TextColorKey = null;
            this.titleText.TextDatabaseKey = @"FormBatchSelectTN8XL.CopyingFiles";
            this.titleText.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.SubTitle;
            this.titleText.TextMargin = 0;
            this.titleText.TextOpacity = 255;
            this.titleText.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.titleText.TextUseParentText = true;
            this.titleText.Trimming = global::System.Drawing.StringTrimming.Word;
            
            
            // 
            // _cancel
            // 
            this._cancel.ButtonSize = new global::System.Drawing.Size(50, 50);
            this._cancel.Checked = false;
            this._cancel.DatabaseKey = @"Common.Transfer.Cancel";
            this._cancel.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.ButtonRed;
            this._cancel.Hilighted = false;
            this._cancel.IdentifierForControl = null;
            this._cancel.Location = new global::System.Drawing.Point(1116, 0);
            this._cancel.Name = @"_cancel";
            this._cancel.SecureLogging = false;
            this._cancel.Size = new global::System.Drawing.Size(214, 64);
            this._cancel.StaticContentControl = true;
            this._cancel.TabIndex = 24;
            this._cancel.Text = null;
            this._cancel.TextAlignLocked = false;
            this._cancel.TextColorKey = @"Dialog.ButtonText";
            this._cancel.TextDatabaseKey = @"Common.Cancel";
            this._cancel.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.ButtonRed;
            this._cancel.TextImageRelation = global::System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._cancel.TextMargin = 0;
            this._cancel.TextOpacity = 255;
            this._cancel.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this._cancel.TextUseParentText = false;
            this._cancel.Trimming = global::System.Drawing.StringTrimming.Word;
            this._cancel.UseVisualStyleBackColor = true;
            this._cancel.Click += _cancel_Click;
            // 
            // label2
            // 
            this.label2.DatabaseKey = null;
            this.label2.Font = new global::System.Drawing.Font("Arial", 13.0f, global::System.Drawing.FontStyle.Bold);
            this.label2.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.DialogRed;
            this.label2.ForeColor = global::System.Drawing.Color.White;
            this.label2.IdentifierForControl = null;
            this.label2.Location = new global::System.Drawing.Point(319, 206);
            this.label2.Name = @"label2";
            this.label2.Size = new global::System.Drawing.Size(699, 63);
            this.label2.StaticContentControl = true;
            this.label2.TabIndex = 25;
            this.label2.Tag = @"\0";
            this.label2.Text = @"label";
            this.label2.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.TextAlignLocked = true;
            this.label2.TextColorKey = null;
            this.label2.TextDatabaseKey = null;
            this.label2.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.DialogRed;
            this.label2.TextMargin = 0;
            this.label2.TextOpacity = 255;
            this.label2.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.label2.TextUseParentText = true;
            this.label2.Trimming = global::System.Drawing.StringTrimming.Word;
            // 
            // SelectAllProgressDialogXL
            // 
            this.AutoScaleBaseSize = new global::System.Drawing.Size(5, 13);
            this.ClientSize = new global::System.Drawing.Size(1330, 452);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this._cancel);
            this.Controls.Add(this.titleText);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.imageBox1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = @"SelectAllProgressDialogXL";
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = @"PleaseWaitBox";
            this.ResumeLayout(false);

        }
        #endregion

        private void _cancel_Click(object sender, EventArgs e)
        {
            // Returns when no handler is subscribed.
            if (SelectAllCancelPressed == null) { return;}
            // Each subscriber is called separately, and any exception it throws is discarded. A
            // failing handler therefore does not stop the rest from being notified.
            foreach (EventHandler handler in SelectAllCancelPressed.GetInvocationList())
            {
                try
                {                    
                    handler(this, new EventArgs());
                }
                catch {}
            }
        }

        #region _fake_selection_progress

        private int _fakeSelectAllProgress = 1;
        /// <summary>
        /// Media support instance that supplies the substituted label strings and the progress bar
        /// colors.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = RetailPlatform.Media.MediaSupport.Instance;
        #endregion //_fake_selection_progress
    }
}
