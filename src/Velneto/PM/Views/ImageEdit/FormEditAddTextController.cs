/*
 * Runs the add-text step of image editing: BeginEditing opens a text edit on the current image
 * through an edit helper and decides whether to start a new text op or reopen the last one. The
 * properties then read and write that helper's named parameters (caption, font, color, size,
 * position, justification, orientation), and EndEditing commits or rolls it back when
 * HandleAction, HandlePrevious or HandleStartOver leaves the screen. It also models a multi-line
 * text field in software: tempArray and tempArray1 hold the lines, while textBoxSelectionStart and
 * CurrentLine track the caret. Key, Space, Tab, Return, BackSpace and the arrow handlers read the
 * caret flags set by CaratLocation and the running length set by ComputeLength, then rebuild the
 * lines from _oldData. AssignTextLines joins the lines into Caption with "\n", and ParseTextLines
 * splits a caption back into lines. The helper, image, checkpoint and new-edit flag are static, so
 * every instance shares them.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormEditAddTextController : EditFormBaseController, ICheckpointDuringEditing, FormEditAddTextWithPreview.IController, FormEditAddTextNoKeyboard.IController, ITextAttributesEditing
    {
        #region Class level variables
        /// <summary>
        /// Win32 flag passed as dwFlags to keybd_event to send a key release instead of a press;
        /// simulateKeyPress sends a press and then this release.
        /// </summary>
        private const byte KEYEVENTF_KEYUP = 0x2;
        /// <summary>
        /// Number of text holes in the product's spec file, read in BeginEditing; when it is
        /// positive it chooses which hole a new text op starts at.
        /// </summary>
        int numTextHoles;
        /// <summary>
        /// Static, so the helper opened by one instance's BeginEditing is the one every other
        /// instance reads; EndEditing sets it back to null, and EditInProgress tests it.
        /// </summary>
        protected static IEditFormHelper mHelper = null;
        protected static RetailPlatform.Input.IRenderable mHelp1 = null;
        private static IEditImage mImage = null;
        /// <summary>
        /// Set in BeginEditing to the open helper, cast to ICheckpointDuringEditing; all checkpoint
        /// members forward to it, so it is null until the first BeginEditing.
        /// </summary>
        private static ICheckpointDuringEditing mCheckpoint = null;
        /// <summary>
        /// True makes the next BeginEditing start a new text op (UseLastOp false) and lets the
        /// Caption setter apply the configured overrides; false reopens the last op. The
        /// StartNewTextEdit getter forces it to false once State holds "text-caption".
        /// </summary>
        protected static bool _startNewTextEdit = true;
        private LoggingHelper m_log;

        /// <summary>
        /// Creates the logger on first use and reuses it afterwards.
        /// </summary>
        protected LoggingHelper Logger
        {
            get 
            {
                if (m_log == null)
                {
                    m_log = new LoggingHelper("FormEditAddTextController");
                }

                return m_log;
            }
        }

        /// <summary>
        /// Per-line character limit read by Key, Space, Tab and CaratLocation. Together with
        /// MaxLines it caps the whole field at MaxCharacters*MaxLines plus 2 for each line break,
        /// e.g. 40*6 + (2*6-1) = 251 characters.
        /// </summary>
        private int _maxCharacters = 40;
        /// <summary>
        /// Backs MaxLineLength, which only Tab's caret cap reads; it is separate from
        /// _maxCharacters.
        /// </summary>
        private int _maxlen = 40;
        /// <summary>
        /// Backs MaxLines, which sizes tempArray and tempArray1 in EnteringForm, BeginEditing and
        /// ParseTextLines.
        /// </summary>
        private int _maxlns = 6;
        /// <summary>
        /// Total length of the lines above CurrentLine, set by ComputeLength. The caret math adds 2
        /// per line break to it to turn a position within a line into a position in the whole
        /// field, and the reverse.
        /// </summary>
        private int length;
        /// <summary>
        /// The five overrides are parsed from navigator attributes in SetViewSettings. The Caption
        /// setter applies one only when it is positive and a new text edit is starting, so 0 means
        /// no override.
        /// </summary>
        private double XLOC_OVERRIDE;
        private double YLOC_OVERRIDE;
        private int JUSTIFICATION_OVERRIDE = 0;
        private int FONTNUM_OVERRIDE;
        private int FONTSIZE_OVERRIDE;

        /// <summary>
        /// Index of the line holding the caret, from 0 to MaxLines-1.
        /// </summary>
        private int currentLine = 0;
        /// <summary>
        /// Caret position in the whole field text, counting each CRLF as 2 characters; the
        /// textBoxSelectionStart property exposes it.
        /// </summary>
        private int SelectionStart = 0;
        /// <summary>
        /// The four caret flags are reset and recomputed by CaratLocation and read by the key and
        /// arrow handlers.
        /// </summary>
        private bool begField;
        private bool endLine;
        private bool begLine;
        private bool endField;
        /// <summary>
        /// Field text before the current keystroke. The handlers cut it at the caret into
        /// _firsthalf and _lasthalf and put the new data between the two halves.
        /// </summary>
        private string _oldData = "";
        private string _firsthalf = "";
        private string _lasthalf = "";
        private string caption;

        /// <summary>
        /// Position and bounds filled by PredictCoordinates and used by PositionClicked. These are
        /// separate from the XLoc, MinX and similar properties, which read the helper's parameters
        /// directly.
        /// </summary>
        protected double xLoc;
        protected double yLoc;
        protected double maxX;
        protected double maxY;
        protected double minX;
        protected double minY;
        /// <summary>
        /// tempArray holds the latest split of the text. tempArray1 has MaxLines slots and is what
        /// the handlers return as fieldLinesOut and what AssignTextLines joins into the caption; a
        /// null slot marks an unused line.
        /// </summary>
        public string[] tempArray = null;
        public string[] tempArray1 = null;
        private bool _slidingPanels = false;
        private bool _explodingViewer = false;
        /// <summary>
        /// True when BeginEditing's viewport step is what added the text edit to the chain, so a
        /// cancelled EndEditing removes the edit again; EndEditing then resets it.
        /// </summary>
        private bool _roiWasFirstToAddTextEditToChain = false; 
        #endregion

        /// <summary>
        /// Win32 call that synthesizes one keyboard event.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        protected static extern void keybd_event(byte bVk, byte notUsed, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Win32 call that maps a character to a virtual-key code in the low byte, with the shift
        /// state in the high byte.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        protected static extern short VkKeyScan(char ch);

        public FormEditAddTextController(Navigator navigator)
           : base(navigator)
        {
        }

        /// <summary>
        /// Reads optional defaults from the navigator's attributes. Each parse has its own try
        /// block, so a missing or malformed value leaves only that field unchanged and the other
        /// attributes are still read.
        /// </summary>
        public void SetViewSettings(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings)
        {
            string temp = settings.Navigator.GetAttribute("DefaultXLoc", "");
            try
            {
                if (temp != null && temp.Length > 0)
                {
                    XLOC_OVERRIDE = double.Parse(temp);
                }
            }
            catch (Exception) { }

            temp = settings.Navigator.GetAttribute("DefaultYLoc", "");
            try
            {
                if (temp != null && temp.Length > 0)
                {
                    YLOC_OVERRIDE = double.Parse(temp);
                }
            }
            catch (Exception) { }

            temp = settings.Navigator.GetAttribute("DefaultTextJustification", "");
            try
            {
                if (temp != null && temp.Length > 0)
                {
                    JUSTIFICATION_OVERRIDE = int.Parse(temp);
                }
            }
            catch (Exception) { }

            temp = settings.Navigator.GetAttribute("DefaultFont", "");
            try
            {
                if (temp != null && temp.Length > 0)
                {
                    FONTNUM_OVERRIDE = int.Parse(temp);
                }
            }
            catch (Exception) { }
            
            temp = settings.Navigator.GetAttribute("StartingFontSize", "");
            try
            {
                if (temp != null && temp.Length > 0)
                {
                    FONTSIZE_OVERRIDE = int.Parse(temp);
                }
            }
            catch (Exception) { }
        }

        #region ICheckpointDuringEditing
        /// <summary>
        /// The checkpoint members pass straight through to mCheckpoint, so they act on whatever
        /// text helper the last BeginEditing opened.
        /// </summary>
        public virtual void CreateCheckpoint()
        {
            mCheckpoint.CreateCheckpoint();
        }

        public virtual void DeleteCheckpoint(int i)
        {
            mCheckpoint.DeleteCheckpoint(i);
        }

        public virtual void DeleteAllCheckpoints()
        {
            mCheckpoint.DeleteAllCheckpoints();
        }

        public virtual void RollbackToCheckpoint(int i)
        {
            mCheckpoint.RollbackToCheckpoint(i);
        }

        public virtual void RollbackToLastCheckpoint()
        {
            mCheckpoint.RollbackToLastCheckpoint();
        }

        public virtual int NumberOfCheckpoints
        {
            get
            {
                return mCheckpoint.NumberOfCheckpoints;
            }
        }
        #endregion

        /// <summary>
        /// True from BeginEditing or DeleteAllText until EndEditing clears the shared helper;
        /// because the field is static, any instance sees it.
        /// </summary>
        public bool EditInProgress
        {
            get
            {
                if (mHelper == null)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// The getter returns the open helper. The setter writes mHelp1, not mHelper, after casting
        /// the value to IRenderable, so a value that is not IRenderable throws
        /// InvalidCastException.
        /// </summary>
        public IEditFormHelper mHelp
        {
            get
            {
                return mHelper;
            }
            set
            {
                mHelp1 = (RetailPlatform.Input.IRenderable)value;
            }
        }

        #region ITextAttributesEditing
        public virtual bool SlidingPanels
        {
            get { return _slidingPanels; }
        }

        public virtual bool ExplodingViewer
        {
            get { return _explodingViewer; }
            set { _explodingViewer = value; }
        }

        /// <summary>
        /// Reading this has a side effect: when State contains "text-caption", the shared flag
        /// becomes false and stays false until something sets it again.
        /// </summary>
        public virtual bool StartNewTextEdit
        {
            get
            {
                if (State.Contains("text-caption"))
                    _startNewTextEdit = false;

                return _startNewTextEdit;
            }
            set
            {
                _startNewTextEdit = value;
            }
        }

        /// <summary>
        /// The setter is empty; the font is changed only through CurrentFontNum, IncrementFont and
        /// DecrementFont.
        /// </summary>
        public virtual String CurrentFont
        {
            get
            {
                return mHelper.ReadNamedStringParameter(ParameterNames.CurrentFont);
            }
            set { }
        }

        /// <summary>
        /// Font index held in the helper's parameters; MinFontNum and MaxFontNum give its bounds,
        /// and the setter throws ArgumentOutOfRangeException when its range check fails.
        /// </summary>
        public virtual int CurrentFontNum
        {
            get
            {
                return mHelper.ReadNamedIntParameter(ParameterNames.CurrentFontIndex);
            }
            set
            {
                int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentFontIndex);
                int maxFont = mHelper.ReadNamedIntParameter(ParameterNames.MaxFontIndex);
                int minFont = mHelper.ReadNamedIntParameter(ParameterNames.MinFontIndex);
                if (current <= maxFont && current >= minFont)
                    mHelper.WriteNamedIntParameter(ParameterNames.CurrentFontIndex, value);
                else
                    throw new ArgumentOutOfRangeException("value", value, "The value is out of range for available font indices.");
            }
        }

        public virtual int MaxFontNum
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MaxFontIndex); }
        }

        public virtual int MinFontNum
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MinFontIndex); }
        }

        /// <summary>
        /// The setter is empty; the color is changed only through CurrentColorNum, IncrementColor
        /// and DecrementColor.
        /// </summary>
        public virtual System.Drawing.Color CurrentColor
        {
            get
            {
                return mHelper.ReadNamedColorParameter(ParameterNames.CurrentColor);
            }
            set { }
        }
        /// <summary>
        /// Color index held in the helper; BeginEditing sets it from "starting-color-index" for a
        /// new edit, and a failed range check throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual int CurrentColorNum
        {
            get
            {
                return mHelper.ReadNamedIntParameter(ParameterNames.CurrentColorIndex);
            }
            set
            {
                int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentColorIndex);
                int maxColor = mHelper.ReadNamedIntParameter(ParameterNames.MaxColorIndex);
                int minColor = mHelper.ReadNamedIntParameter(ParameterNames.MinColorIndex);
                if (current <= maxColor && current >= minColor)
                    mHelper.WriteNamedIntParameter(ParameterNames.CurrentColorIndex, value);
                else
                    throw new ArgumentOutOfRangeException("value", value, "The value is out of range for available color indices.");
            }
        }

        public virtual int MaxColorNum
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MaxColorIndex); }
        }

        public virtual int MinColorNum
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MinColorIndex); }
        }

        /// <summary>
        /// The setter accepts only MinSizeIndex &lt;= value &lt;= MaxSizeIndex. For example, with
        /// bounds 1..5, setting 6 throws and the stored index stays as it was.
        /// </summary>
        public virtual int CurrentSizeNum
        {
            get
            {
                return mHelper.ReadNamedIntParameter(ParameterNames.CurrentSizeIndex);
            }
            set
            {
                int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentSizeIndex);
                int maxSize = mHelper.ReadNamedIntParameter(ParameterNames.MaxSizeIndex);
                int minSize = mHelper.ReadNamedIntParameter(ParameterNames.MinSizeIndex);
                if (value <= maxSize && value >= minSize)
                    mHelper.WriteNamedIntParameter(ParameterNames.CurrentSizeIndex, value);
                else
                    throw new ArgumentOutOfRangeException("value", value, "The value is out of range for available font size indices.");
            }
        }
        public virtual int MaxSizeNum
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MaxSizeIndex); }
        }

        public virtual int MinSizeNum
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MinSizeIndex); }
        }

        public virtual int CurrentLine
        {
            get { return currentLine; }
            set { currentLine = value; }
        }

        /// <summary>
        /// Read only by Tab to cap the caret position; the per-line limit in the other handlers is
        /// MaxCharacters.
        /// </summary>
        public int MaxLineLength
        {
            get { return _maxlen; }
            set { _maxlen = value; }
        }

        public int MaxLines
        {
            get { return _maxlns; }
            set { _maxlns = value; }
        }

        public bool BegField
        {
            get { return begField; }
            set { begField = value; }
        }

        public bool EndField
        {
            get { return endField; }
            set { endField = value; }
        }

        public bool BegLine
        {
            get { return begLine; }
            set { begLine = value; }
        }

        public bool EndLine
        {
            get { return endLine; }
            set { endLine = value; }
        }

        public int MaxCharacters
        {
            get { return _maxCharacters; }
            set { _maxCharacters = value; }
        }

        /// <summary>
        /// The helper must be a TextHelper or the cast throws. The helper draws the text p onto the
        /// given bitmap, and that same bitmap is returned.
        /// </summary>
        public System.Drawing.Image PreviewString(string p, System.Drawing.Bitmap bitmap)
        {
            ((TextHelper)mHelper).PreviewString(p, bitmap);
            return bitmap;
        }

        /// <summary>
        /// Asks the TextHelper for the position and bounds of caption cap inside a width by height
        /// area, fills the fields through out parameters, then writes the same values again through
        /// the properties so that subclasses overriding them see the new values.
        /// </summary>
        public virtual void PredictCoordinates(String cap, double width, double height)
        {
            ((TextHelper)mHelper).PredictCoordinates(cap, width, height, out xLoc, out yLoc, out minX, out minY,
                out maxX, out maxY);
            xLocation = xLoc;
            yLocation = yLoc;
            maxXLoc = maxX;
            minXLoc = minX;
            maxYLoc = maxY;
            minYLoc = minY;
        }

        public virtual double xLocation
        {
            get
            {
                return xLoc;
            }
            set
            {
                xLoc = value;
            }
        }

        public virtual double yLocation
        {
            get
            {
                return yLoc;
            }
            set
            {
                yLoc = value;
            }
        }

        public virtual double maxXLoc
        {
            get
            {
                return maxX;
            }
            set
            {
                maxX = value;
            }
        }

        public virtual double maxYLoc
        {
            get
            {
                return maxY;
            }
            set
            {
                maxY = value;
            }
        }

        public virtual double minXLoc
        {
            get
            {
                return minX;
            }
            set
            {
                minX = value;
            }
        }

        public virtual double minYLoc
        {
            get
            {
                return minY;
            }
            set
            {
                minY = value;
            }
        }

        /// <summary>
        /// The getter turns a null helper caption into "". The setter ignores null. While a new
        /// text edit is starting, every set also rewrites each positive override after the caption,
        /// so the defaults apply again each time the caption is assigned.
        /// </summary>
        public virtual string Caption
        {
            get
            {
                string result = mHelper.ReadNamedStringParameter(ParameterNames.Caption);
                if (result == null)
                    return "";

                return result;
            }
            set
            {
                if (value != null)
                {
                    mHelper.WriteNamedStringParameter(ParameterNames.Caption, value);
                
                    if (_startNewTextEdit)
                    {
                        if (XLOC_OVERRIDE > 0)
                            mHelper.WriteNamedDoubleParameter(ParameterNames.XLoc, XLOC_OVERRIDE);
                        if (YLOC_OVERRIDE > 0)
                            mHelper.WriteNamedDoubleParameter(ParameterNames.YLoc, YLOC_OVERRIDE);
                        if (JUSTIFICATION_OVERRIDE > 0)
                        {
                            // The justification override needs the helper to implement
                            // IEditFormHelper2; the configured integer is wrapped in a
                            // TextJustification before it is written.
                            IEditFormHelper2 helper2 = mHelper as IEditFormHelper2;
                            TextJustification just = new TextJustification(JUSTIFICATION_OVERRIDE);
                            helper2.WriteNamedEditParameter(ParameterNames.TextJustification, just);
                        }
                        if (FONTSIZE_OVERRIDE > 0)
                            mHelper.WriteNamedIntParameter(ParameterNames.CurrentSizeIndex, FONTSIZE_OVERRIDE);
                        if (FONTNUM_OVERRIDE > 0)
                            mHelper.WriteNamedIntParameter(ParameterNames.CurrentFontIndex, FONTNUM_OVERRIDE);
                    }
                }
            }
        }

        /// <summary>
        /// Both accessors need the helper to implement IEditFormHelper2; otherwise the as-cast
        /// gives null and the call throws NullReferenceException.
        /// </summary>
        public virtual IEditParameter Justification
        {
            get
            {
                IEditFormHelper2 helper2 = mHelper as IEditFormHelper2;
                return helper2.ReadNamedEditParameter(ParameterNames.TextJustification);
            }
            set
            {
                IEditFormHelper2 helper2 = mHelper as IEditFormHelper2;
                helper2.WriteNamedEditParameter(ParameterNames.TextJustification, (IEditParameter)value);
            }
        }

        /// <summary>
        /// These read-only properties read the helper's stored bounds, position and pan step on
        /// every call; nothing is cached here.
        /// </summary>
        public virtual double MaxX
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.MaxX); }
        }

        public virtual double MinX
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.MinX); }
        }

        public virtual double MaxY
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.MaxY); }
        }

        public virtual double MinY
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.MinY); }
        }

        public virtual double XLoc
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.XLoc); }
        }

        public virtual double YLoc
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.YLoc); }
        }

        public virtual double PanAmt
        {
            get { return mHelper.ReadNamedDoubleParameter(ParameterNames.PanAmount); }
        }
        #endregion

        /// <summary>
        /// Cancels the text edit first (EndEditing(false) rolls it back and releases the helper),
        /// resets the flag so the next entry starts a new text op, and only then lets the base
        /// class navigate back.
        /// </summary>
        public override void HandlePrevious()
        {
            this.EndEditing(false);
            DVDHandlePrevious();
            base.HandlePrevious();
        }

        /// <summary>
        /// Leaves without ending the edit, with the flag false, so the next BeginEditing reopens
        /// the last text op (UseLastOp true).
        /// </summary>
        public void NoTextCleanUpPrevious()
        {
            _startNewTextEdit = false;

            Navigator.Navigate("previous");
        }

        /// <summary>
        /// Discards the edit and marks the next entry as a new text op before the base class starts
        /// over.
        /// </summary>
        public override bool HandleStartOver()
        {
            this.EndEditing(false);
            _startNewTextEdit = true;
            return base.HandleStartOver();
        }

        /// <summary>
        /// Commit path: EndEditing(true) stores the image in State["image-to-edit"] before
        /// base.HandleAction navigates on.
        /// </summary>
        public override void HandleAction()
        {
            this.EndEditing(true);
            DVDHandleAction();
            base.HandleAction();
        }

        /// <summary>
        /// Overridable hooks run after EndEditing in HandleAction and HandlePrevious; by default
        /// they only mark the next entry as a new text op.
        /// </summary>
        public virtual void DVDHandleAction()
        {
            _startNewTextEdit = true;
        }

        public virtual void DVDHandlePrevious()
        {
            _startNewTextEdit = true;
        }

        /// <summary>
        /// Gives both line buffers MaxLines empty (null) slots.
        /// </summary>
        public virtual void EnteringForm()
        {
            tempArray = new string[MaxLines];
            tempArray1 = new string[MaxLines];
        }

        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void ConstraintLocation()
        { }

        /// <summary>
        /// Navigates to "addText" without ending the edit.
        /// </summary>
        public void Next()
        {
            Navigate("addText");
        }

        /// <summary>
        /// Marks the next entry as a new text op and navigates back without ending the edit.
        /// </summary>
        public void Cancel()
        {
            _startNewTextEdit = true;
            Navigate("previous");
        }

        public virtual void BeginEditing()
        {
            string fn = "";
            try
            {
                // A creative product takes its spec file from the border info. Otherwise the CTS
                // file is used only for product IDs starting with "DuplexCalendar" or
                // "MonthlyCalendars"; the length tests come before Substring so that shorter IDs
                // do not throw.
                if (State.Contains("Creative-ProductID"))
                {
                    fn = PathAccessor.Qualify(ProductSupportMgr.Mgr.GetBorderInfo((String)State["Creative-ProductID"]).SpecFileName);
                    numTextHoles = CtsTextHoleReference.NumTextHoles(fn);
                }
                else
                {
                    string productID = State["CURRENTPRODUCTID"].ToString();
                    if (State.Contains("CTSFileName"))
                    {
                        if (((productID.Length >= 14) && (productID.Substring(0, 14) == "DuplexCalendar")) ||
                            ((productID.Length >= 16) && (productID.Substring(0, 16) == "MonthlyCalendars")))
                        {
                            fn = (String)State["CTSFileName"];
                            numTextHoles = CtsTextHoleReference.NumTextHoles(fn);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.LogErr("FormEditAddTextController: Error setting spec file name for the product"+e +e.StackTrace);
            }
            try
            {
                mImage = GetCurrentImage();
                
                // When a viewport ROI is in State, a short edit writes the ROI and commits it
                // before the main edit opens. The code first notes whether the text edit was
                // already in the chain, so EndEditing knows whether this step added it.
                if (State.Contains("text-edit-viewport-roi"))
                {
                    if (!mImage.EditIsInChain(EditNames.TextName))
                    {
                        _roiWasFirstToAddTextEditToChain = true;
                    }

                    try
                    {
                        mHelper = mImage.BeginEdit(EditNames.TextName, true);

                        RetailPlatform.Imaging.Common.Roi roi = State["text-edit-viewport-roi"] as RetailPlatform.Imaging.Common.Roi;
                        mHelper.WriteNamedRoiParameter(ParameterNames.Viewport, roi);

                        mImage.EndEdit(true);
                    }
                    catch (Exception e)
                    {
                        Logger.LogWarn("An exception occurred while in the FormEditAddTextController.BeginEditing() method, while attempting to set the ROI on the text edit helper: {0}.", e.ToString());
                        mImage.EndEdit(false);
                    }
                }

                // This second BeginEdit stays open until EndEditing. The same helper serves as the
                // checkpoint target, and the cache point is set after it opens.
                mHelper = mImage.BeginEdit(EditNames.TextName, true);
                mCheckpoint = (ICheckpointDuringEditing)mHelper;
                mImage.SetCachePoint();

                String currentLanguage = RetailPlatform.Media.Languages.Current;
                mHelper.WriteNamedStringParameter(ParameterNames.CurrentLanguage, currentLanguage);

                // A new op starts with UseLastOp false and, if "starting-color-index" is present,
                // with that color through CurrentColorNum; the state value is converted through
                // its string with Convert.ToInt16. Otherwise UseLastOp is true, so the helper
                // continues the previous op.
                if (StartNewTextEdit)
                {
                    mHelper.WriteNamedBoolParameter(ParameterNames.UseLastOp, false);
                    //Will start new texting with a color predefined from CT  
                    if (State.Contains("starting-color-index"))
                    {
                        CurrentColorNum = System.Convert.ToInt16((State["starting-color-index"]).ToString());
                    }
                }
                else
                {
                    mHelper.WriteNamedBoolParameter(ParameterNames.UseLastOp, true);
                }

                // AddEdit runs only when the text edit is not yet in the chain, so entering the
                // screen again does not add a second one.
                if (!mImage.EditIsInChain(EditNames.TextName))
                {
                    mImage.AddEdit();
                }
            }
            catch (Exception e)
            {
                Logger.LogErr("FormEditAddTextController: Error getting the image and beginning the edit" +e +e.StackTrace);
            }
                try
                {
                    // A text hole is set only for new ops, and only when the image is not a
                    // ProdItemProductEdits or a CTS file name is present. Holes are used in turn:
                    // with 4 holes and 5 existing text ops, 5 % 4 gives hole 1; with no holes the
                    // count itself is passed.
                    ProdItemProductEdits productEditHelper = mImage as ProdItemProductEdits;
                    if (productEditHelper == null || State.Contains("CTSFileName"))
                    {
                        if (StartNewTextEdit)
                        {
                            int numTextOps = mHelper.ReadNamedIntParameter(ParameterNames.NumTextOps);

                            if (numTextHoles > 0)
                            {
                                ((IInitFromCTSTextHole)mHelper).SetCtsTextHoleReference(fn, numTextOps % numTextHoles);
                            }
                            else
                            {
                                ((IInitFromCTSTextHole)mHelper).SetCtsTextHoleReference(fn, numTextHoles);
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("FormEditAddTextController: Error setting Text Hole Reference"+e+e.StackTrace);
                }
            // Fresh line buffers and the caret at the start of the field for the new session.
            tempArray = new string[MaxLines];
            tempArray1 = new string[MaxLines];
            textBoxSelectionStart = 0;
            CurrentLine = 0;
        }

        /// <summary>
        /// Commits or rolls back the open edit. When a viewport ROI was used, the edit is reopened
        /// to clear the viewport and committed, and on cancel the text edit is removed entirely if
        /// the ROI step added it. The shared image and helper are cleared at the end even when no
        /// image was open.
        /// </summary>
        public virtual void EndEditing(bool commit)
        {
            if (mImage != null)
            {
                if (commit)
                {
                    mImage.EndEdit(true);
                    State["image-to-edit"] = mImage;
                }
                else
                {
                    mImage.EndEdit(false);
                }

                if (State.Contains("text-edit-viewport-roi"))
                {
                    IEditFormHelper temp = null;
                    try
                    {
                        if (mImage.EditIsInChain(EditNames.TextName))
                        {
                            temp = mImage.BeginEdit(EditNames.TextName, true);

                            temp.WriteNamedRoiParameter(ParameterNames.Viewport, null);

                            mImage.EndEdit(true);
                        }


                        if (!commit && _roiWasFirstToAddTextEditToChain)
                        {
                            temp = mImage.BeginEdit(EditNames.TextName, true);

                            mImage.RemoveEdit(EditNames.TextName);

                            mImage.EndEdit(true);
                        }

                    }
                    catch (Exception e)
                    {
                        Logger.LogWarn("An exception occurred while in the FormEditAddTextController.EndEditing() method, while attempting to either remove the ROI from the text edit helper or remove the text edit altogether: {0}", e.ToString());
                        mImage.EndEdit(false);
                    }

                    _roiWasFirstToAddTextEditToChain = false;
                    temp = null;
                }
            }

            mImage = null;
            mHelper = null;
        }

        /// <summary>
        /// Renders the current image synchronously through the shared RenderThread queue at preview
        /// size, limited to maxDimension. On failure any partial image is disposed before throwing;
        /// on success the caller owns the returned image.
        /// </summary>
        public virtual System.Drawing.Image GetPreviewImage(int maxDimension)
        {
            RetailPlatform.Input.IRenderable helper = GetCurrentImage() as RetailPlatform.Input.IRenderable;
            if (helper == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

            RenderRequest request = new RenderRequest("FormEditAddTextController", helper, null, (uint)maxDimension, ImageSize.Preview);
            System.Drawing.Image result = null;
            
            bool bError = !RenderThread.Queue.AddAndWait(request, out result);

            if (bError)
            {
                if (result != null)
                {
                    result.Dispose();
                    result = null;
                }

                throw new Exception("Error during synchronous render preview image.");
            }

            return result;
        }

        /// <summary>
        /// A plain stored string, separate from Caption, which lives in the helper.
        /// </summary>
        public string CaptionSoFar
        {
            get
            {
                return this.caption;
            }

            set
            {
                this.caption = value;
            }
        }

        public void ComputeLength(String fieldText, String[] fieldLines)
        {
            length = 0;
            if (fieldLines.Length > 0)
            {
                try
                {
                    for (int i = 0; i < CurrentLine; i++)
                    {
                        length += fieldLines[i].Length;
                    }
                }
                catch (Exception e)
                {
                    Logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message + "length" + length + " selectionstart:"
                    + textBoxSelectionStart + " fieldText:" + fieldText);
                }
            }
        }

        /// <summary>
        /// Moves the text to the cached xLocation and yLocation, for example those set by
        /// PredictCoordinates, by writing XLoc and YLoc to the helper.
        /// </summary>
        public void PositionClicked()
        {
            string x = "";
            for (int i = 0; i < tempArray1.Length; i++)
            {
                if (tempArray1[i] != null)
                {
                    if (i > 0)
                    {
                        x = x + "\n" + tempArray1[i].ToString();
                    }
                    else
                    {
                        x += tempArray1[i].ToString();
                    }
                }
            }
            MoveTo(xLocation, yLocation);
        }


        // A backspace at the start of a line: the line joins the end of the line above it and the lines below move up one.
        private void shiftTextUp(String fieldText, String[] fieldLines, out string[] fieldLinesOut)
        {
            // Works on tempArray1, not on fieldLines; if the shift throws (for example,
            // CurrentLine 0 indexes -1) the input lines are returned. Example:
            // ["ab","cd","ef",null] with CurrentLine 1 becomes ["abcd","ef",null,null].
            fieldLinesOut = fieldLines;
            try
            {
                tempArray1[CurrentLine - 1] = (tempArray1[CurrentLine - 1] ?? "") + (tempArray1[CurrentLine] ?? "");
                for (int i = CurrentLine; i < tempArray1.Length - 1; i++)
                {
                    tempArray1[i] = tempArray1[i + 1];
                }
                tempArray1[tempArray1.Length - 1] = null;

                fieldLinesOut = tempArray1;
            }
            catch (Exception e)
            {
                Logger.LogErr("length" + length + " selectionstart:" + textBoxSelectionStart + "fieldText:" + fieldText + " " + e);
            }
        }

        private void shiftTextDown(String fieldText, String[] fieldLines, out string[] fieldLinesOut)
        {
            // Splits the current line at the caret and pushes the lines below down one slot; the
            // column is textBoxSelectionStart - length - 2*CurrentLine. Example with MaxLines 6:
            // lines "hello" and "world", CurrentLine 1, length 5 and caret 10 give column 3, so
            // the result is "hello", "wor", "ld".
            fieldLinesOut = fieldLines;
            try
            {
                string firstPart;
                string secondPart;

                firstPart = tempArray1[CurrentLine].ToString().Substring(0, textBoxSelectionStart - length - (CurrentLine * 2));
                secondPart = tempArray1[CurrentLine].ToString().Substring((textBoxSelectionStart - length - (CurrentLine * 2)), (tempArray1[CurrentLine].Length - firstPart.Length));
                int counter = 0;
                // Walking up from MaxLines, a slot within tempArray's line count moves down one
                // place; slots past that count are cleared and counted. tempArray is then rebuilt
                // with MaxLines - counter + 1 entries, e.g. 6 - 4 + 1 = 3 for two lines.
                for (int i = MaxLines; i >= CurrentLine + 1; i--)
                {
                    if (tempArray.Length < MaxLines && i <= tempArray.Length)
                    {
                        tempArray1[i] = tempArray1[i - 1];
                        tempArray1[i - 1] = null;
                    }
                    else
                    {
                        tempArray1[i - 1] = null;
                        counter++;
                    }
                }

                tempArray = new string[tempArray1.Length - counter + 1];
                for (int i = 0; i < tempArray.Length; i++)
                {
                    tempArray[i] = tempArray1[i];
                }

                tempArray1[CurrentLine] = firstPart;
                tempArray1[CurrentLine + 1] = secondPart;

                fieldLinesOut = tempArray1;

            }
            catch (Exception e)
            {
                Logger.LogErr("length"+ length+ " selectionstart:"+ textBoxSelectionStart +"fieldText:"+ fieldText +" "+e);
            }
        }

        /// <summary>
        /// Does nothing at the start of the field. At the start of a line it steps back over the
        /// CRLF (2 characters) onto the line above; otherwise it moves back 1.
        /// </summary>
        public void ArrowLeft()
        {
            if (!BegField)
            {
                if (BegLine)
                {
                    CurrentLine -= 1;
                    textBoxSelectionStart -= 2;
                    
                }
                else
                {
                    textBoxSelectionStart -= 1;
                }
            }

        }

        public void ArrowRight(String fieldText, String[] fieldLines)
        {
            if (BegField)
            {
                if (fieldText == "")
                {
                    return;
                }
                else if (fieldText == "\r\n\r\n\r\n\r\n\r\n")
                {
                    return;
                }
            }

            if (BegField && fieldLines[0] == "" && !EndField)
            {
                CurrentLine += 1;
                textBoxSelectionStart += 2;
            }
            else
            {
                //if not end of caption
                if (!EndField)
                {
                    //check for max lines and field length
                    if (EndLine && CurrentLine == MaxLines - 1)
                    {
                        return;
                    }
                    else if (EndLine && fieldLines[(CurrentLine + 1)].Length <= 0)
                    {
                        return;
                    }
                    else if (EndLine && CurrentLine < MaxLines - 1 && fieldLines[(CurrentLine + 1)].Length > 0)
                    {
                        CurrentLine += 1;
                        textBoxSelectionStart += 2;
                    }
                    else
                    {
                        textBoxSelectionStart += 1;
                    }

                }
            }
        }

        public void ArrowUp(String[] fieldLines)
        {

            // Keeps the caret at the same relative position on the line above. Example: lines
            // "abcd" and "abcdefgh", CurrentLine 1, length 4, caret 10 give column 10-(4+2)=4,
            // percent 4/8=0.5, new column (int)(0.5*4)=2, and caret 2+(4-4)+0=2. An empty current
            // line counts as 0.5; length is not updated here.
            if (CurrentLine != 0)
            {
                //Have to recreate correct index based on spaces and line breaks.  CaratLocation()
                //is being used by the keyboard so I didn't want to embed a stack overflow.  Instead I
                //recreated index from the code below to be used twice further below.
                double temp = textBoxSelectionStart;
                double temp2 = length + (2 * CurrentLine);
                double temp3 = temp - temp2;
                double percent = 0.0;
                if (fieldLines[CurrentLine].Length != 0)
                {
                    percent = temp3 / fieldLines[CurrentLine].Length;
                }
                else
                {
                    percent = .5;
                }

                int tempstart = (int)(percent * fieldLines[CurrentLine - 1].Length);


                textBoxSelectionStart = tempstart + (length - fieldLines[CurrentLine - 1].Length) +
                    (2 * (CurrentLine - 1));
                CurrentLine -= 1;

            }
        }

        /// <summary>
        /// Moves down only when some later line has text and the caret is not on the last line.
        /// Example: lines "abcdefgh" and "abcd", CurrentLine 0, length 0, caret 4 give percent 0.5,
        /// column 2, and caret 2+0+8+2=12, which is just after "ab" in "abcdefgh\r\nab".
        /// </summary>
        public void ArrowDown(String[] fieldLines)
        {
            bool line = false;
            for (int i = CurrentLine; i < fieldLines.Length - 1; i++)
            {
                if (fieldLines[i + 1].Length > 0)
                {
                    line = true;
                    break;
                }
                else
                {
                    line = false;
                }
            }

            if (CurrentLine < MaxLines - 1)
            {
                if (line)
                {
                    //Have to recreate correct index based on spaces and line breaks.  CaratLocation()
                    //is being used by the keyboard so I didn't want to embed a stack overflow.  Instead I
                    //recreated index from the code below to be used twice further below.
                    double temp = textBoxSelectionStart;
                    double temp2 = length + (2 * CurrentLine);
                    double temp3 = (temp - temp2);
                    double percent = 0.0;
                    if (fieldLines[CurrentLine].Length != 0)
                    {
                        percent = (temp3 / (fieldLines[CurrentLine].Length));
                    }
                    else
                    {
                        percent = .5;
                    }
                    int tempstart = (int)(percent * fieldLines[CurrentLine + 1].Length);

                    textBoxSelectionStart = tempstart + length + (fieldLines[CurrentLine].Length)
                        + (2 * (CurrentLine + 1));
                    CurrentLine += 1;
                }
            }
        }
        /// <summary>
        /// The caret is first taken from the view. Nothing happens when there is no earlier text or
        /// the caret is at the start of the field. At the start of a later line, that line is
        /// joined to the one above (see shiftTextUp) and the caret moves back over the CRLF.
        /// </summary>
        public void BackSpace(String fieldText, String[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, string data)
        {
            textBoxSelectionStart = fieldSelectionStart;

            fieldLinesOut = fieldLines;

            if (_oldData!=null)
            {
                if (_oldData.Length == 0)
                {
                    return;
                }
                else
                {
                    //if pressing back space at beginning of field, do nothing
                    if (BegField)
                    {
                        return;
                    }
                    else if (BegLine) //beginingn of line
                    {
                        if (CurrentLine > 0)
                        {
                            string[] temp;

                            shiftTextUp(fieldText, fieldLines, out temp);

                            fieldLinesOut = temp;
                            textBoxSelectionStart -= 2;
                            CurrentLine -= 1;
                        }
                    }
                    else
                    {
                        // In the middle of a line, the text before the caret minus one character,
                        // plus data, plus the rest is split again on Environment.NewLine. Split
                        // results are copied slot by slot into tempArray1, and slots past the
                        // split count keep their earlier contents.
                        _firsthalf = _oldData.Substring(0, fieldSelectionStart - 1);

                        if ((fieldText.Length - _firsthalf.Length) > 0 && (fieldSelectionStart != fieldText.Length))
                        {
                            _lasthalf = _oldData.Substring(fieldSelectionStart, (_oldData.Length - _firsthalf.Length) - 1);
                        }

                        
                        tempArray = System.Text.RegularExpressions.
                            Regex.Split(_firsthalf + data + _lasthalf, System.Environment.NewLine);

                        for (int i = 0; i < tempArray.Length; i++)
                        {
                            tempArray1[i] = tempArray[i];
                        }

                        int nullLines = 0;
                        int emptyLines = 0;
                        for (int i = 0; i < tempArray1.Length; i++)
                        {
                            if (tempArray1[i] == "")
                                emptyLines++;

                            if (tempArray1[i] == null)
                                nullLines++;
                        }

                        // When every slot is empty or null, the buffer is reset to a single empty
                        // first line and the caret line to 0.
                        if (emptyLines + nullLines == MaxLines )
                        {
                            tempArray1[0] = "";

                            for (int i = 1; i < tempArray1.Length; i++)
                            {
                                tempArray1[i] = null;
                            }

                            CurrentLine = 0;
                        }
                        
                        fieldLinesOut = tempArray1;
                        if (textBoxSelectionStart > 0)
                        {
                            textBoxSelectionStart -= 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refuses when the current line is within 4 characters of _maxCharacters or the whole
        /// field is at its size cap. At the field start, or with no earlier text, only the caret
        /// moves by 5 and fieldLinesOut stays the input.
        /// </summary>
        public void Tab(String fieldText, String[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, string data)
        {
            fieldLinesOut = fieldLines;

            if (fieldText != "")
            {
                if (fieldLines[CurrentLine].Length >= _maxCharacters - 4)
                {
                    return;
                }
            }
            if (fieldText.Length < (MaxCharacters * MaxLines + (2 * MaxLines - 1)))
            {
                if (BegField || _oldData==null || _oldData.Length==0)
                {
                    fieldText = data + fieldText;
                    textBoxSelectionStart += 5;
                }
                else if (!EndField)
                {
                    // Caret cap for inserting: MaxLines*2 + MaxLineLength*MaxLines - 5, e.g. 6*2 +
                    // 40*6 - 5 = 247 with the defaults.
                    if (fieldSelectionStart > ((MaxLines * 2) + (MaxLineLength * MaxLines) - 5))
                    {
                        return;
                    }

                    // At the end of a nearly full line, if a next line exists with room, the caret
                    // line moves down and data is put in front of that line in tempArray
                    // (tempArray1 is not touched).
                    if (EndLine && fieldLines[CurrentLine].Length > _maxCharacters - 5)
                    {
                        if (tempArray.Length >= CurrentLine + 2 && fieldLines[CurrentLine + 1].Length <= _maxCharacters - 5)
                        {
                            CurrentLine += 1;
                            _firsthalf = tempArray[CurrentLine];
                            tempArray[CurrentLine] = data + _firsthalf;
                        }
                    }
                    else
                    {
                        // In the middle of a line, _oldData is cut at the caret, data goes between
                        // the two halves, and the result is split into lines again; the caret
                        // moves by 5.
                        if (fieldSelectionStart != 0)
                            _firsthalf = _oldData.Substring(0, fieldSelectionStart);
                        else
                            _firsthalf = "";

                        if (fieldSelectionStart != fieldText.Length)
                        {
                            _lasthalf = _oldData.Substring(fieldSelectionStart,
                                (_oldData.Length - _firsthalf.Length));
                        }
                        else
                        {
                            _lasthalf = "";
                        }

                        tempArray = System.Text.RegularExpressions.
                            Regex.Split(_firsthalf + data + _lasthalf, System.Environment.NewLine);

                        for (int i = 0; i < tempArray.Length; i++)
                        {
                            tempArray1[i] = tempArray[i];
                        }

                        fieldLinesOut = tempArray1;
                        textBoxSelectionStart += 5;
                    }
                }
            }
        }

        /// <summary>
        /// True when every character is ' ' or '\n', including for an empty string; any other
        /// character, '\r' among them, makes it false.
        /// </summary>
        public bool AllSpaces(string inputString)
        {
            bool isAll = true;

            for (int i = 0; i < inputString.Length; i++)
            {
                if (!inputString[i].Equals(' '))
                {
                    if (!inputString[i].Equals('\n'))
                    {
                        isAll = false;
                        break;
                    }
                }
            }
            return isAll;
        }

        public void Return(String fieldText, String[] fieldLines, out string[] fieldLinesOut)
        {
            fieldLinesOut = fieldLines;
            if (CurrentLine != MaxLines - 1)
            {
                if (CurrentLine == 0)
                {
                    if (_oldData == null || AllSpaces(_oldData))
                    {
                        return;
                    }
                    else if (_oldData.Length == 0)
                    {
                        return;
                    }
                }
                else if (CurrentLine < MaxLines - 1 && (_oldData == null || _oldData.Length == 0))
                {
                    CurrentLine += 1;
                    return;
                }
                // A line can be split only while the last slot is free; shiftTextDown then splits
                // at the caret, and the caret moves past the new CRLF onto the next line.
                if (tempArray1[tempArray1.Length - 1] == null || tempArray1[tempArray1.Length - 1] == "")
                {
                    string[] temp;

                    shiftTextDown(fieldText, fieldLines, out temp);

                    fieldLinesOut = temp;
                    CurrentLine += 1;
                    textBoxSelectionStart += 2;
                }
            }
        }

        /// <summary>
        /// Refuses when the current line already holds MaxCharacters or the field is at its size
        /// cap. With no earlier text, a space at caret 0 is ignored; otherwise only the caret moves
        /// by 1.
        /// </summary>
        public void Space(String fieldText, String[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, string data)
        {
            fieldLinesOut = fieldLines;

            if (fieldText != "")
            {
                if (fieldLines[CurrentLine].Length >= MaxCharacters)
                {
                    return;
                }
            }

            if (fieldText.Length < (MaxCharacters * MaxLines + (2 * MaxLines - 1)))
            {
                if (_oldData == null || _oldData.Length == 0)
                {
                    if (textBoxSelectionStart == 0)
                    {
                        return;
                    }

                    fieldText += " ";
                    textBoxSelectionStart += 1;
                }
                else if (!EndField)
                {
                    // At the end of a full line, if a next line exists with room, the caret line
                    // moves down and data is put in front of that line in tempArray. Otherwise the
                    // space is inserted at the caret and the lines are split again.
                    if (EndLine && fieldLines[CurrentLine].Length == MaxCharacters)
                    {
                        if (tempArray.Length >= CurrentLine + 2
                            && fieldLines[CurrentLine + 1].Length < MaxCharacters)
                        {
                            CurrentLine += 1;
                            _firsthalf = tempArray[CurrentLine];
                            tempArray[CurrentLine] = data + _firsthalf;
                        }
                    }
                    else
                    {
                        _firsthalf = _oldData.Substring(0, fieldSelectionStart);

                        if (fieldSelectionStart != fieldText.Length)
                        {
                            _lasthalf = _oldData.Substring(fieldSelectionStart,
                                (_oldData.Length - _firsthalf.Length));
                        }
                        else
                        {
                            _lasthalf = "";
                        }

                        tempArray = System.Text.RegularExpressions.
                            Regex.Split(_firsthalf + data + _lasthalf, System.Environment.NewLine);

                        for (int i = 0; i < tempArray.Length; i++)
                        {
                            tempArray1[i] = tempArray[i];
                        }

                        fieldLinesOut = tempArray1;
                        textBoxSelectionStart += 1;
                    }
                }
            }
        }

        /// <summary>
        /// fieldSelectionStartOut is -1 when the view keeps its own caret. When the accept key is
        /// hidden or the language is Korean, it returns the stored caret for the view to apply;
        /// otherwise the stored caret takes the view's value.
        /// </summary>
        public void Key(String fieldText, String[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, bool keyEnterAcceptVisible, out int fieldSelectionStartOut, string data)
        {
            fieldLinesOut = fieldLines;
            fieldSelectionStartOut = -1;

            if (fieldText != "")
            {
                if (fieldLines[CurrentLine].Length >= MaxCharacters)
                {
                    return;
                }
            }

            if (!EndField && fieldText.Length < (MaxCharacters * MaxLines + (2 * MaxLines - 1)))
            {
                if (keyEnterAcceptVisible == false || RetailPlatform.Media.Languages.Current == "Korean")
                    fieldSelectionStartOut = textBoxSelectionStart;
                    else
                    textBoxSelectionStart = fieldSelectionStart;


                // At the start of the field the whole of the earlier text becomes the second half;
                // otherwise the text is cut at the view's caret.
                if (!BegField)
                {
                    int len = fieldSelectionStart;
                    _firsthalf = _oldData.Substring(0, len);
                }
                else
                {
                    _firsthalf = "";
                }

                if ((_oldData.Length - _firsthalf.Length) != 0)
                {
                    _lasthalf = _oldData.Substring(fieldSelectionStart,
                                (_oldData.Length - _firsthalf.Length));
                }

                if (CurrentLine != MaxLines - 1 &&
                    (_firsthalf.Length % (MaxCharacters + (length + (CurrentLine * 2)))) == 0 &&
                    EndLine)
                {
                    data = System.Environment.NewLine + data;
                    CurrentLine += 1;
                    textBoxSelectionStart += 3;
                }
                else
                {
                    textBoxSelectionStart += 1;
                }

                // When the second half ends with a line break, every line break in it is removed
                // before the split.
                if (_lasthalf.EndsWith(System.Environment.NewLine))
                {
                    _lasthalf = _lasthalf.Replace(System.Environment.NewLine, "");
                }

                tempArray = System.Text.RegularExpressions.
                           Regex.Split(_firsthalf + data + _lasthalf, System.Environment.NewLine);

                for (int i = 0; i < tempArray.Length; i++)
                {
                    tempArray1[i] = tempArray[i];
                }

                fieldLinesOut = tempArray1;
            }
        }
        /// <summary>
        /// Rebuilds Caption from tempArray1, joining slots with "\n" and skipping null slots; each
        /// step writes through the Caption setter to the helper. An empty first line adds nothing
        /// and marks a new text edit. Example: ["Hi","","there",null] gives "Hi\n\nthere".
        /// </summary>
        public void AssignTextLines()
        {
            Caption = "";

            try
            {
                for (int i = 0; i < tempArray1.Length; i++)
                {
                    if (tempArray1[i] != null)
                    {
                        if (i > 0)
                        {
                            Caption = Caption + "\n" + (tempArray1[i].ToString());
                        }
                        else if (tempArray1[i].Length > 0)
                        {
                            Caption += tempArray1[i].ToString();
                        }
                        else
                        {
                            StartNewTextEdit = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogErr("Problem in Assinging Text Lines" + e);
            }
            Logger.LogInfo("Caption : " + Caption);
        }

        public String[] TempArray1
        {
            get { return tempArray1; }
            set { tempArray1 = value; }
        }

        public String[] TempArray
        {
            get { return tempArray; }
            set { tempArray = value; }
        }

        /// <summary>
        /// Joins the given lines with "\n", using at most MaxLines of them (null lines join as
        /// empty), and in both branches marks the next edit as new.
        /// </summary>
        public void AssignTextLines2(String[] fieldLines)
        {
            try
            {
                Caption = "";

                if (fieldLines.Length < MaxLines)
                {
                    for (int i = 0; i < fieldLines.Length; i++)
                    {
                        if (i > 0)
                        {
                            Caption = Caption + "\n" + (fieldLines[i]);
                        }
                        else
                        {
                            Caption += fieldLines[i];
                        }
                    }
                    StartNewTextEdit = true;
                }
                else
                {
                    for (int i = 0; i < MaxLines; i++)
                    {
                        if (i > 0)
                        {
                            Caption = Caption + "\n" + (fieldLines[i]);
                        }
                        else
                        {
                            Caption += fieldLines[i];
                        }
                    }
                    StartNewTextEdit = true;
                }
            }
            catch (Exception e)
            {
                Logger.LogErr("Problem in Assinging Text Lines 2" + e);
            }

            Logger.LogInfo("Caption : " + Caption);
        }

        /// <summary>
        /// The reverse of AssignTextLines: CRLF, or else a lone CR, becomes "\n" before splitting;
        /// fieldText gets the caption as it was. At most MaxLines lines are copied into tempArray1.
        /// </summary>
        public virtual void ParseTextLines(out string fieldText, out string[] fieldLines, out int textBoxSelectionStart)
        {
            tempArray1 = new string[MaxLines];
            tempArray = new string[MaxLines];
            fieldText = Caption;
            string tempCaption = Caption;

            if (tempCaption.Contains("\r\n"))
            {
                tempCaption = tempCaption.Replace("\r\n", "\n");
            }
            else if (tempCaption.Contains("\r"))
            {
                tempCaption = tempCaption.Replace("\r", "\n");
            }

            tempArray = System.Text.RegularExpressions.
                Regex.Split(tempCaption, "\n");

            fieldLines = null;

            try
            {
                int max = tempArray.Length;
                if(tempArray.Length > MaxLines)
                {
                    max = MaxLines;
                }

                // For Korean and both Chinese variants the view gets tempArray, which can hold
                // more than MaxLines lines; for other languages it gets the MaxLines-slot
                // tempArray1.
                if (RetailPlatform.Media.Languages.Current != "Korean" && RetailPlatform.Media.Languages.Current != "Chinese - Simplified" && RetailPlatform.Media.Languages.Current != "Chinese - Traditional")
                {
                    for (int i = 0; i < max; i++)
                    {
                        tempArray1[i] = tempArray[i];
                    }
                    fieldLines = tempArray1;
                }
                else
                {
                    for (int i = 0; i < max; i++)
                    {
                        tempArray1[i] = tempArray[i];
                    }
                    fieldLines = tempArray;
                }

                int len = 0;
                for (int i = 0; i < max; i++)
                {
                    len += tempArray[i].Length;
                }

                if (max > 1)
                {
                    len += (2 * (max - 1));
                }

                textBoxSelectionStart = len;
                CurrentLine = max - 1;

                Logger.LogInfo("Caption to Edit:" + Caption + " Current Line:" + CurrentLine + "Selection Start: " + textBoxSelectionStart);
            }
            catch (Exception e)
            {
                textBoxSelectionStart = 0;
                CurrentLine = 0;
                Logger.LogErr("ParseTextLines Exception: " + e.Message);

                return;
            }
        }

        public string OldData
        {
            get { return _oldData; }
            set { _oldData = value; }
        }

        public string FirstHalf
        {
            get { return _firsthalf; }
            set { _firsthalf = value; }
        }

        public string LastHalf
        {
            get { return _lasthalf; }
            set { _lasthalf = value; }
        }

        public void CaratLocation(String[] fieldLines, int fieldSelectionStart, String fieldText)
        {
            BegField = false;
            EndLine = false;
            BegLine = false;
            EndField = false;
            try
            {
                if (CurrentLine == 0 && fieldSelectionStart == 0)
                {
                    BegField = true;
                }
                else if ((fieldSelectionStart % (MaxCharacters + (length + (CurrentLine * 2))) == 0) ||
                        (fieldSelectionStart == fieldLines[CurrentLine].Length && CurrentLine == 0) ||
                        fieldSelectionStart == (length + fieldLines[CurrentLine].Length + (CurrentLine * 2)) && CurrentLine != 0)
                {
                    EndLine = true;
                }

                // On lines after the first, BegLine is set when the two characters before the
                // caret form Environment.NewLine, and the method returns early with EndField left
                // false. Example: lines "abc" and "de", CurrentLine 1, caret 5 gives "\r\n" at
                // 3..4.
                if (CurrentLine > 0)
                {
                    if (fieldText[fieldSelectionStart - 1].Equals(System.Environment.NewLine))
                    {
                        BegLine = true;
                        return;
                    }
                    else if ((fieldText[fieldSelectionStart - 2].ToString()
                        + fieldText[fieldSelectionStart - 1]).Equals(System.Environment.NewLine))
                        {
                            BegLine = true;
                            return;
                        }
                }
                if (CurrentLine == MaxLines - 1 && fieldLines[MaxLines-1].Length >= MaxCharacters)
                {
                    EndField = true;
                }
            }
            catch (Exception e)
            {
                Logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message + "Current Line:" + CurrentLine +
                    " fieldSelectionStart: " + fieldSelectionStart + "textBoxSelectionStart " + textBoxSelectionStart + " MaxLines: " + MaxLines
                    + " fieldText:\n" + fieldText);
            }
        }

        /// <summary>
        /// If a text edit exists, writes an empty caption with UseLastOp until the helper reports
        /// an empty caption, removes the edit, and commits through HandleAction. Otherwise it marks
        /// a new text edit and only runs the base action.
        /// </summary>
        public void DeleteAllText()
        {
            mImage = GetCurrentImage();

            if (mImage.EditIsInChain(EditNames.TextName))
            {
                mHelper = mImage.BeginEdit(EditNames.TextName, true);
                mHelper.WriteNamedStringParameter(ParameterNames.Caption, "");
                mHelper.WriteNamedBoolParameter(ParameterNames.UseLastOp, true);
                string s = mHelper.ReadNamedStringParameter(ParameterNames.Caption);
                while (s != null && s.Length > 0)
                {
                    mHelper.WriteNamedStringParameter(ParameterNames.Caption, "");
                    mHelper.WriteNamedBoolParameter(ParameterNames.UseLastOp, true);
                    s = mHelper.ReadNamedStringParameter(ParameterNames.Caption);
                }

                mImage.RemoveEdit(EditNames.TextName);

                HandleAction();
            }
            else
            {
                _startNewTextEdit = true;
                mImage = null;
                base.HandleAction();
            }
        }

        #region Text Attribute Increment or Decrement

        /// <summary>
        /// Steps the color index down by the helper's own step, throwing
        /// ArgumentOutOfRangeException when it is already at MinColorIndex.
        /// </summary>
        public void DecrementColor()
        {
            int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentColorIndex);
            int minColor = mHelper.ReadNamedIntParameter(ParameterNames.MinColorIndex);
            if (current > minColor)
                mHelper.DecrementParameter(ParameterNames.CurrentColorIndex);
            else
                throw new ArgumentOutOfRangeException("Decrementing would put the value is out of range for available color indices.");
        }

        /// <summary>
        /// Steps the color index up, throwing when it is already at MaxColorIndex.
        /// </summary>
        public void IncrementColor()
        {
            int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentColorIndex);
            int maxColor = mHelper.ReadNamedIntParameter(ParameterNames.MaxColorIndex);
            if (current < maxColor)
                mHelper.IncrementParameter(ParameterNames.CurrentColorIndex);
            else
                throw new ArgumentOutOfRangeException("Incrementing would put the value is out of range for available color indices.");
        }

        /// <summary>
        /// The two font steppers check the helper's font index limits before stepping and throw
        /// ArgumentOutOfRangeException at a limit.
        /// </summary>
        public virtual void DecrementFont()
        {
            int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentFontIndex);
            int maxFont = mHelper.ReadNamedIntParameter(ParameterNames.MaxFontIndex);
            if (current < maxFont)
                mHelper.IncrementParameter(ParameterNames.CurrentFontIndex);
            else
                throw new ArgumentOutOfRangeException("Decrementing would put the value is out of range for available font indices.");
        }

        public virtual void IncrementFont()
        {
            int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentFontIndex);
            int minFont = mHelper.ReadNamedIntParameter(ParameterNames.MinFontIndex);
            if (current > minFont)
                mHelper.DecrementParameter(ParameterNames.CurrentFontIndex);
            else
                throw new ArgumentOutOfRangeException("Incrementing would put the value is out of range for available font indices.");
        }

        /// <summary>
        /// Steps the size index down, throwing when it is already at MinSizeIndex.
        /// </summary>
        public virtual void DecrementSize()
        {
            int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentSizeIndex);
            int minSize = mHelper.ReadNamedIntParameter(ParameterNames.MinSizeIndex);
            if (current > minSize)
                mHelper.DecrementParameter(ParameterNames.CurrentSizeIndex);
            else
                throw new ArgumentOutOfRangeException("Decrementing would put the value is out of range for available size indices.");
        }

        /// <summary>
        /// Steps the size index up, throwing when it is already at MaxSizeIndex.
        /// </summary>
        public virtual void IncrementSize()
        {
            int current = mHelper.ReadNamedIntParameter(ParameterNames.CurrentSizeIndex);
            int maxSize = mHelper.ReadNamedIntParameter(ParameterNames.MaxSizeIndex);
            if (current < maxSize)
                mHelper.IncrementParameter(ParameterNames.CurrentSizeIndex);
            else
                throw new ArgumentOutOfRangeException("Incrementing would put the value is out of range for available size indices.");
        }

        /// <summary>
        /// The move methods step XLoc or YLoc by the helper's increment; MoveUp decrements YLoc, so
        /// Y grows downward.
        /// </summary>
        public virtual void MoveLeft()
        {
            mHelper.DecrementParameter(ParameterNames.XLoc);
        }

        public virtual void MoveRight()
        {
            mHelper.IncrementParameter(ParameterNames.XLoc);
        }

        public virtual void MoveUp()
        {
            mHelper.DecrementParameter(ParameterNames.YLoc);
        }

        public virtual void MoveDown()
        {
            mHelper.IncrementParameter(ParameterNames.YLoc);
        }

        /// <summary>
        /// Cycles Original, Rotate90, Rotate270, Rotate180, then Original again; any other
        /// orientation is left unchanged.
        /// </summary>
        public virtual void RotateText()
        {
            Orientation orientation = mHelper.ReadNamedOrientationParameter(ParameterNames.ReorientVal);
            if (orientation == Orientation.Original)
                mHelper.WriteNamedOrientationParameter(ParameterNames.ReorientVal, Orientation.Rotate90);
            else if (orientation == Orientation.Rotate90)
                mHelper.WriteNamedOrientationParameter(ParameterNames.ReorientVal, Orientation.Rotate270);
            else if (orientation == Orientation.Rotate270)
                mHelper.WriteNamedOrientationParameter(ParameterNames.ReorientVal, Orientation.Rotate180);
            else if (orientation == Orientation.Rotate180)
                mHelper.WriteNamedOrientationParameter(ParameterNames.ReorientVal, Orientation.Original);
        }

        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void LoadDefaults()
        {

        }

        /// <summary>
        /// Writes an absolute position, bypassing the helper's step.
        /// </summary>
        public virtual void MoveTo(double X, double Y)
        {
            mHelper.WriteNamedDoubleParameter(ParameterNames.XLoc, X);
            mHelper.WriteNamedDoubleParameter(ParameterNames.YLoc, Y);
        }
        #endregion

        public int textBoxSelectionStart
        {
            get
            {
                return SelectionStart;
            }
            set
            {
                SelectionStart = value;
            }
        }

        #region Simulate a keypress
        /// <summary>
        /// Keeps only the low byte of VkKeyScan's result, so the shift state is dropped and a
        /// shifted character sends its unshifted key.
        /// </summary>
        public void simulateKeyPress(char c)
        {
            simulateKeyPress((byte)VkKeyScan(c));
        }

        /// <summary>
        /// Synthesizes a press and then a release of the virtual key.
        /// </summary>
        public void simulateKeyPress(byte keyCode)
        {
            keybd_event(keyCode, 0, 0, 0);
            keybd_event(keyCode, 0, KEYEVENTF_KEYUP, 0);
        }
        #endregion        

    }// End of Class FormEditAddTextController
}// End of Namespace Velneto.PM.Views.ImageEdit
