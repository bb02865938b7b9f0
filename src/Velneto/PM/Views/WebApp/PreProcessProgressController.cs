using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Input;


namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Form-processing progress controller. 
    /// </summary>
    /// <remarks>
    /// This controller does the following tasks:
    /// 1) Rotates images in place where the user has rotated an image.
    /// 
    /// This controller is entirely conditional. It only runs when there is work to do, as 
    /// described above.
    /// 
    /// This controller runs after the preview screen and before the file select screen. It is to provide tasks
    /// that must be done before uploading files.
    /// 
    /// Notes:
    /// 1) Controller cannot be resumed after bumping into trouble. It will clean up after itself, i.e. its event
    /// handlers. Then we're off to the selected "next" page. 
    /// </remarks>
    public class FormPreProcessProgressController : ProgressControllerBase
    {
        /// <summary>
        /// The logging source.
        /// </summary>
        protected override string LoggingSource { get { return "WebApp.FormPreProcessProgressController"; } }
        
        #region Private fields.

        /// <summary>
        /// List of sources that are selected files.
        /// </summary>
        private List<ISource> _selectedSources = null;
        /// <summary>
        /// List of sources that have ISource2 interfaces and are rotated.
        /// </summary>
        private List<ISource2> _rotatedSources = null;
        /// <summary>
        /// Object to lock to ensure single-thread access to the doWork method.
        /// </summary>
        private object _lockProcessing = new object();
        #endregion

        #region Constructors.

        /// <summary>
        /// Constructors.
        /// </summary>
        /// <param name="navigator">The current navigator, used to navigate between this controller's action handlers.</param>
        public FormPreProcessProgressController(Navigator navigator) : base(navigator) { }

        #endregion


        #region Collection properties.

        /// <summary>
        /// The IsProcessingNeeded property gets a value that determines if this controller should
        /// run any processing. It bases its decision on whether there are any sources that are both
        /// ISource and ISource2, and have a rotation that's not 0 degrees.
        /// </summary>
        protected virtual bool IsProcessingNeeded
        {
            get
            {
                if (State.Contains("StateKey_FormSelectFilesController_SelectedFiles") &&
                    State["StateKey_FormSelectFilesController_SelectedFiles"] != null)
                {
                    bool bNeedsProcessing = (1 <= RotatedSources.Count);
                    return bNeedsProcessing;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The SelectedSources property gets the list of selected sources the user selected on
        /// the file select screen.
        /// </summary>
        protected List<ISource> SelectedSources
        {
            get
            {
                if (!State.Contains("StateKey_FormSelectFilesController_SelectedFiles") ||
                    State["StateKey_FormSelectFilesController_SelectedFiles"] == null)
                {
                    return new List<ISource>();
                }

                if (this._selectedSources == null)
                {
                    List<object> tmp = State["StateKey_FormSelectFilesController_SelectedFiles"] as List<object>;
                    this._selectedSources = new List<ISource>();
                    foreach (object value in tmp)
                    {
                        if (value is ISource)
                        {
                            this._selectedSources.Add((ISource)value);
                        }
                    }
                }
                return this._selectedSources;
            }
        }

        /// <summary>
        /// The RotatedSources property gets the rotated sources from the SelectedSources.
        /// </summary>
        protected List<ISource2> RotatedSources
        {
            get
            {
                if (this._rotatedSources == null)
                {
                    this._rotatedSources = new List<ISource2>();
                    foreach (ISource2 s in this.SelectedSources.Where(s => (s is ISource2)).Cast<ISource2>())
                    {
                        object o;

                        o = s.GetTrampAttribute("WebApp.Scanner.ImageRotation");
                        if (o != null && o is int)
                        {
                            int nRotation = (int)o;
                            if (nRotation != 0)
                            {
                                this._rotatedSources.Add(s);
                            }
                        }
                    }
                }
                return this._rotatedSources;
            }
        }
        #endregion


        #region Other properties.

        /// <summary>
        /// The TotalOperations property counts the atomic operations we intend to accomplish.
        /// </summary>
        protected virtual int TotalOperations
        {
            get
            {
                int nCount = 0;
                nCount += this.RotatedSources.Count;
                return nCount;
            }
        }

        /// <summary>
        /// The OrderID property gets the ID of the current order.
        /// </summary>
        protected virtual int OrderID
        {
            get
            {
                int nOrderID = -1;
                try
                {
                    ISession ws = SessionManager.Instance.GetTaskSession(State.TaskId);
                    IOrderAccessor oa = ws.GetBusinessObject("order-accessor") as IOrderAccessor;
                    nOrderID = (int)oa.Order.Id;
                }
                catch (Exception x)
                {
                    nOrderID = -1;
                    this.Log.LogWarn("get_OrderID - exception getting the current order ID. " + x.ToString());
                }

                if (nOrderID < 0)
                {
                    this.Log.LogErr("get_OrderID - unable to get the current order ID.");
                }
                return nOrderID;
            }
        }

        /// <summary>
        /// The GetOperationProgress method gets an operation progress percentage from the given progress value.
        /// Gets a percentage for the given progress, based on the TotalOperations property.
        /// Returns 99 or less.
        /// </summary>
        /// <param name="progress">The progress value.</param>
        /// <returns>The percentage of progress done.</returns>
        protected int GetOperationProgress(int progress)
        {
            int nProgress = (progress * 100) / this.TotalOperations;
            if (nProgress >= 100)
            {
                nProgress = 99;
            }
            return nProgress;
        }
        #endregion


        #region Actual work.

        /// <summary>
        /// Do image rotation on rotated images.
        /// </summary>
        protected virtual int DoRotation(int progressSoFar)
        {
            int nOrderID = this.OrderID;
            if (nOrderID < 0)
            {
                this.Log.LogErr("DoRotation - unable to get an order ID for these images. No images will be rotated.");
                return progressSoFar;

            }

            int nRotclockwise = 0;
            for (int i = 0; i < this.RotatedSources.Count; i++)
            {
                progressSoFar++;
                this.RaiseOnProgress(this.GetOperationProgress(progressSoFar));

                ISource2 s = this.RotatedSources[i];
                nRotclockwise = (int)s.GetTrampAttribute("WebApp.Scanner.ImageRotation");

                RotateFlipType rft = RotateFlipType.RotateNoneFlipNone;

                switch (nRotclockwise)
                {
                    case 90:
                        rft = RotateFlipType.Rotate270FlipNone;
                        break;
                    case 180:
                        rft = RotateFlipType.Rotate180FlipNone;
                        break;
                    case 270:
                        rft = RotateFlipType.Rotate90FlipNone;
                        break;
                }

                Bitmap b = null;
                try
                {
                    b = Image.FromStream(new MemoryStream(File.ReadAllBytes(s.OriginalFileName))) as Bitmap;
                    b.RotateFlip(rft);
                    b.Save(s.OriginalFileName, b.RawFormat);
                }
                finally
                {
                    if (b != null)
                    {
                        b.Dispose();
                    }
                }

                s.DeleteCopiedFile();
                s.WriteDataToFile(nOrderID, false);
            }
            return progressSoFar;
        }

        /// <summary>
        /// Process the selected sources and run the needed steps.
        /// </summary>
        protected virtual void DoWork()
        {
            lock (this._lockProcessing)
            {
                int nProgressSoFar = 0;
                nProgressSoFar = this.DoRotation(nProgressSoFar);
                this.RaiseOnProgress(100);
            }
        }
        #endregion


        #region Overrides.
        /// <summary>
        /// Determines whether or not this controller has a view
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            ViewChange vc = IsProcessingNeeded ? ViewChange.Show : ViewChange.Hide;

            if (vc == ViewChange.Hide)
            {
                DoNavigate("continue");
            }
            return vc;
        }

        /// <summary>
        /// The DoProgressTask method calls the work method.
        /// </summary>
        protected override void DoProgressTask()
        {
            DoWork();
        }

        /// <summary>
        /// The DoEnd method causes the navigation.
        /// </summary>
        /// <param name="bFailure"></param>
        public override void DoEnd(bool bFailure)
        {
            this.DoNavigate("continue");
        }

        /// <summary>
        /// The DoCancel method intentionally does nothing, because this controller 
        /// does not need to test for a cancel condition.
        /// </summary>
        public override void DoCancel()
        {
        }

        /// <summary>
        /// The name of the progress context as described in the @Progress element's @Name attribute in the navigation file.
        /// </summary>
        public override string ProgressContext
        {
            get { return "WebApp.FormPreProcessProgress"; }
        }
        #endregion

        #region Removing this controller from navigation.
        /// <summary>
        /// Release and remove items from State that won't be needed
        /// if we navigate back here. 
        /// </summary>
        /// <remarks>
        /// We are now free to navigate back here. The
        /// controller will run again. So we need to remove any references we hold,
        /// in case we are holding on to any files, etc., files we intend to upload. 
        /// When we navigate back, we expect to be running again with a new list of files.
        /// </remarks>
        protected void ViewBeingRemoved()
        {
            _selectedSources = null;
            _rotatedSources = null;
        }

        /// <summary>
        /// When navigating to a new view, all the cleanup has to be done in the
        /// right sequence. 
        /// This method handles navigation and cleanup.
        /// </summary>
        /// <param name="navChoice">The navigation value to use</param>
        protected void DoNavigate(string navChoice)
        {
            lock (_lockProcessing)
            {
                ViewBeingRemoved();
                Navigate(navChoice);
            }
        }
        #endregion
    }
}
