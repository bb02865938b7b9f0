using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using System.Collections.Generic;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    public partial class SmoothScrollBox : UserControl, ITopLevelKioskWindow, ITransparencyImageProvider, ISmoothScrollBox
    {
        #region delegates and events
        public event ClickEventHandler ClickEvent;
        public event ScrollEventHandler ScrollEvent;
        private void _smoothScrollBox_ScrollEvent(int rownum)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ClickEventHandler(_smoothScrollBox_ScrollEvent), rownum);
                return;
            }

            RefreshScrollWidget();
            if (ScrollEvent != null)
                ScrollEvent(rownum);
        }
        private void _smoothScrollBox_ClickEvent(int rownum)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ScrollEventHandler(_smoothScrollBox_ClickEvent), rownum);
                return;
            }

            if (ClickEvent != null)
                ClickEvent(rownum);
        }
        private void btnScrollUp_Click(object sender, EventArgs e)
        {
            int toprow = _smoothScrollBox.GetTopRowNumber();
            if (toprow > _smoothScrollBox.ScrollingAmount)
                _smoothScrollBox.ScrollToRow(toprow - _smoothScrollBox.ScrollingAmount, true);
            else
            {
                if (toprow > 0)
                    _smoothScrollBox.ScrollToRow(0, true);
                else
                    if (_allowscrollwrap) _smoothScrollBox.ScrollToRow(NumScrollbarSteps, true);
            }
        }
        private void btnScrollDown_Click(object sender, EventArgs e)
        {
            int toprow = _smoothScrollBox.GetTopRowNumber();
            if (toprow + _smoothScrollBox.ScrollingAmount < NumScrollbarSteps)
                _smoothScrollBox.ScrollToRow(toprow + _smoothScrollBox.ScrollingAmount, true);
            else
            {
                if (toprow < NumScrollbarSteps)
                    _smoothScrollBox.ScrollToRow(NumScrollbarSteps, true);
                else
                    if (_allowscrollwrap) _smoothScrollBox.ScrollToRow(0, true);
            }
        }
        private void btnScrollBar_ValueModified(object sender, EventArgs e)
        {
            if (_smoothScrollBox.GetTopRowNumber() == btnScrollBar.Value)
                return;

            _smoothScrollBox.ScrollToRow(btnScrollBar.Value, false);
        }
        public Image Image
        {
            get
            {
                Image img = MediaSupport.Instance.GetBitmap(this._originalbackimagekey);
                return img;
            }
        }
        public event EventHandler ImageChanged;
        #endregion
        #region defaults
        private int _bordersize = 1;
        #endregion
        private string _originalbackimagekey;
        private Bitmap _slidingbitmap;
        private bool _toprowalwaysselected;
        private bool _selectionalwaysvisible;
        private bool _allowscrollwrap;
        private bool _hideControlsIfNoScrolling;
        private ScrollBarType _scrollbartype;
        #region common interface public functions
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for auto scrolling through the animated contents of the frame
        /// </Description>
        /// <Inputs>
        /// int rownumber
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Ample number of controls provided
        /// </Prerequisites>
        /// <TriggerCondition>
        /// Attempt to access and animate the given row
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void ScrollUntilRowVisible(int rownumber)
        {
            int rowtomove = rownumber;
            int topmostrow = _smoothScrollBox.GetTopRowNumber();
            if (rowtomove < 0)
                rowtomove = 0;
            if (rowtomove - NumVisibleControls >= NumScrollbarSteps)
                rowtomove = this.NumberOfRows;
            if (topmostrow == rowtomove)
                return;
            if (rowtomove < topmostrow || rowtomove > topmostrow + NumVisibleControls - 1)
            {
                if (rowtomove < topmostrow)
                    _smoothScrollBox.ScrollToRow(rowtomove, true);
                else
                {
                    if (rowtomove > topmostrow + NumVisibleControls - 1)
                        _smoothScrollBox.ScrollToRow(rowtomove - NumVisibleControls + 1, true);
                }
            }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for scrolling through the frame
        /// </Description>
        /// <Inputs>
        /// int row
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites>
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void ScrollUntilRowAtTop(int row)
        {
            _smoothScrollBox.ScrollToRow(row, true);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for scrolling through the frame
        /// </Description>
        /// <Inputs>
        /// int row
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites>
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void ScrollUntilRowAtTopSync(int row)
        {
            _smoothScrollBox.ScrollToRow(row, false);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the visual properties of the frame
        /// </Description>
        /// <Inputs>
        /// ScrollBarEnum scroller
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public ScrollBarType ScrollingAppearance
        {
            get { return _scrollbartype; }
            set { _scrollbartype = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating auto scrolling behavior
        /// </Description>
        /// <Inputs>
        /// int scrollingamount
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites>
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int ScrollingAmount
        {
            get { return _smoothScrollBox.ScrollingAmount; }
            set { _smoothScrollBox.ScrollingAmount = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the location of the control frame
        /// </Description>
        /// <Inputs>
        /// ScrollDirection scrolldirection
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites>
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public ScrollDirection ScrollingDirection
        {
            get { return _smoothScrollBox.ScrollingDirection; }
            set { _smoothScrollBox.ScrollingDirection = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the speed of animations
        /// </Description>
        /// <Inputs>
        /// int scrollingspeed
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites>
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int ScrollingSpeed
        {
            get { return _smoothScrollBox.ScrollingSpeed; }
            set { _smoothScrollBox.ScrollingSpeed = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the number of steps the frame must take to move from one row to the next
        /// </Description>
        /// <Inputs>
        /// int scrollingsteps
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int ScrollingSteps
        {
            get { return _smoothScrollBox.ScrollingSteps; }
            set { _smoothScrollBox.ScrollingSteps = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of borders around the frame
        /// </Description>
        /// <Inputs>
        /// int bordersize
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int BorderAroundScrollList
        {
            get { return _bordersize; }
            set { _bordersize = value; ImageKeyBackground = _originalbackimagekey; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of buffers between all the individual controls of the frame
        /// </Description>
        /// <Inputs>
        /// int horizontalbuffer
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int BorderBetweenControls
        {
            get { return _smoothScrollBox.HorizontalBuffer; }
            set { _smoothScrollBox.HorizontalBuffer = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of buffers between all the rows in the frame
        /// </Description>
        /// <Inputs>
        /// int verticalbuffer
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int BorderBetweenRows
        {
            get { return _smoothScrollBox.VerticalBuffer; }
            set { _smoothScrollBox.VerticalBuffer = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame is allowed to redraw itself
        /// </Description>
        /// <Inputs>
        /// bool pauselayoutredrawing
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool PauseLayoutRedrawing
        {
            get { return _smoothScrollBox.PauseUpdating; }
            set { _smoothScrollBox.PauseUpdating = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame allows you to deselect visible rows (only valid if using the selection box)
        /// </Description>
        /// <Inputs>
        /// bool usedeselection
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool UseDeselection
        {
            get { return _smoothScrollBox.AllowDeselection; }
            set { _smoothScrollBox.AllowDeselection = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame will allow you to scroll manually by clicking and dragging with the mouse
        /// </Description>
        /// <Inputs>
        /// bool allowslidescrolling
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool UseSlideScrolling
        {
            get { return _smoothScrollBox.AllowSlideScrolling; }
            set { _smoothScrollBox.AllowSlideScrolling = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether the frame is allowed to show dividing lines between controls
        /// </Description>
        /// <Inputs>
        /// bool usedividers
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Must supply a reasonably sized divider graphic
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool UseDividers
        {
            get { return _smoothScrollBox.UseVerticalDivider; }
            set { _smoothScrollBox.UseVerticalDivider = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether the frame will snap the rows to the grid when scrolling through
        /// </Description>
        /// <Inputs>
        /// bool usesnaptogrid
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool UseSnapToGrid
        {
            get { return _smoothScrollBox.UseSnapToGrid; }
            set { _smoothScrollBox.UseSnapToGrid = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether the frame will display the selection box over a particular row
        /// </Description>
        /// <Inputs>
        /// bool showselectedrow
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool UseSelectedRow
        {
            get { return _smoothScrollBox.ShowSelectedRow; }
            set { _smoothScrollBox.ShowSelectedRow = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for cancelling all of the renders queued in the frame
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void CancelAllRenderRequests()
        {
            _smoothScrollBox.CancelAllRenderRequests();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for flushing all of the renders queued in the frame
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void FlushAllRenders()
        {
            _smoothScrollBox.FlushAllRenders();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for flushing the particular render queued in the frame
        /// </Description>
        /// <Inputs>
        /// int rownum, int controlnum, int rendernum
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void FlushRender(int rownum, int controlnum, int rendernum)
        {
            _smoothScrollBox.FlushRender(rownum, controlnum, rendernum);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for accepting an array of controls to anonymously add to the frame
        /// </Description>
        /// <Inputs>
        /// ArrayList list
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void AddControls(ArrayList list)
        {
            AddControls(list, _smoothScrollBox.MaxControlRow + 1, null as IProvideIRenderables);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for accepting an array of controls to add to the frame in, at the row location given (index 0)
        /// </Description>
        /// <Inputs>
        /// ArrayList list, int requestedplace
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void AddControls(ArrayList list, int requestedplace)
        {
            AddControls(list, requestedplace, null as IProvideIRenderables);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for accepting an array of controls to add to the frame in, at the row location given (index 0) and allows for image rendering if the incoming controls implement IProvideIRenderables
        /// </Description>
        /// <Inputs>
        /// ArrayList list, int requestedplace, IProvideIRenderables Irender
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void AddControls(ArrayList list, int requestedplace, IProvideIRenderables Irender)
        {
            _smoothScrollBox.AddControls(list, requestedplace, false, Irender);
            RefreshScrollWidget();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to request controls from the current class whenever they are needed (optimizes size of scrolling frame)
        /// </Description>
        /// <Inputs>
        /// int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void AddPsuedoControls(int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider)
        {
            AddPsuedoControls(location, numofpsuedorows, numcontrolsperrow, samplecontrol, controlprovider, null as IProvideIRenderables);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to request controls from the current class whenever they are needed (optimizes size of scrolling frame), and allows for image rendering if the incoming controls implement IProvideIRenderables
        /// </Description>
        /// <Inputs>
        /// int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, IProvideIRenderables Irender
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void AddPsuedoControls(int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, IProvideIRenderables Irender)
        {
            _smoothScrollBox.UsePsuedoRows(location, numofpsuedorows, numcontrolsperrow, samplecontrol, controlprovider, Irender);
            RefreshScrollWidget();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to remove the given row from the collection of rows, and dispose of all its controls and memory structures
        /// </Description>
        /// <Inputs>
        /// int rownum, bool dispose
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Row must exist
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void RemoveRow(int rownum, bool dispose)
        {
            _smoothScrollBox.RemoveRow(rownum, dispose);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to remove all rows from the scrolling collection, and dispose of them
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void RemoveAllRows()
        {
            _smoothScrollBox.ResetControlList();
            RefreshScrollWidget();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to remove all rows from the scrolling collection, and dispose of them based on the user input
        /// </Description>
        /// <Inputs>
        /// bool dispose
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public void RemoveAllRows(bool dispose)
        {
            _smoothScrollBox.ResetControlList(dispose);
            RefreshScrollWidget();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning and updating the row which contains the selection box
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Must be showing selection box
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int NumberOfSelectedRow
        {
            get { return _smoothScrollBox.SelectedRow; }
            set { _smoothScrollBox.SelectedRow = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning maximum control row
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int NumberOfRows
        {
            get { return _smoothScrollBox.MaxControlRow; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the row number of the row which is currently at the top (row 0) of the scrolling window
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int NumberOfTopRow
        {
            get { return _smoothScrollBox.GetTopRowNumber(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the row number which includes the requested control
        /// </Description>
        /// <Inputs>
        /// Control con
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public int GetControlRow(Control con)
        {
            return _smoothScrollBox.FindControlRow(con);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the controls on the requested row
        /// </Description>
        /// <Inputs>
        /// int rownum
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// Array of controls which are on the given row at the current time
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public List<Control> GetControlsInRow(int rownum)
        {
            return _smoothScrollBox.GetControlsInRow(rownum);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the last control over which the mouse was located
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// Control of the last mouse over
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public Control GetControlMouseOver()
        {
            return _smoothScrollBox.MouseOverControl;
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the control which is at the given location
        /// </Description>
        /// <Inputs>
        /// Point point
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// Control which is at the given location
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public Control GetControlAtPoint(Point requestedpoint)
        {
            return _smoothScrollBox.GetControlAtPoint(requestedpoint);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the control which satifies the following constraints: is on top of/below a control, at the given location and of a certain type. This use case is specific to ContentTransformPanels which may be on top of ImageBoxes which we access at the same time.
        /// </Description>
        /// <Inputs>
        /// Point point, String controlType
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// Control of the appropriate type
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public Control GetSubControlAtPoint(Point requestedpoint, string controltype)
        {
            return _smoothScrollBox.GetSubControlAtPoint(requestedpoint, controltype);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the down arrow button
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeyDownButton
        {
            get { return btnScrollDown.DatabaseKey; }
            set { btnScrollDown.DatabaseKey = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the up arrow button
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeyUpButton
        {
            get { return btnScrollUp.DatabaseKey; }
            set { btnScrollUp.DatabaseKey = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the scrollbar itself
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeyScrollBar
        {
            get { return btnScrollBar.BarKey; }
            set { btnScrollBar.BarKey = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the scrollbar's knob
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeyScrollKnob
        {
            get { return btnScrollBar.KnobKey; }
            set { btnScrollBar.KnobKey = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the divider between all the rows of the frame
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeyDivider
        {
            get { return _smoothScrollBox.VerticalDividerImageKey; }
            set { _smoothScrollBox.VerticalDividerImageKey = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the selection box
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeySelectionBox
        {
            get { return _smoothScrollBox.SetSelectionBoxImg; }
            set { _smoothScrollBox.SetSelectionBoxImg = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the background upon which the control is going to be created and placed
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public string ImageKeyBackground
        {
            get { return _originalbackimagekey; }
            set { _originalbackimagekey = value; bpBackground.DatabaseKey = value; RefreshScrollBarAppearance(); }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for hiding or showing the scroll bar
        /// </Description>
        /// <Inputs>
        /// bool hidescrollbar
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        public bool HideScrollBar
        {
            get { if (_scrollbartype == ScrollBarType.None) return true; return false; }
            set { if (value) _scrollbartype = ScrollBarType.None; else _scrollbartype = ScrollBarType.Standard; RefreshScrollBarAppearance(); }
        }
        #endregion
        #region common interface obsolete functions
        /// <InterfaceMethod>
        /// <Description>
        /// This is no longer supported.
        /// </Description>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; it doesn't do anything.")]
        public int EnhanceSlideScrollingControl
        {
            get { return 0; }
            set { }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the visual properties of the frame
        /// </Description>
        /// <Inputs>
        /// ScrollBarEnum scroller
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ScrollingAppearance instead.")]
        public ScrollBarType ScrollBarAppearance
        {
            get { return ScrollingAppearance; }
            set { ScrollingAppearance = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for scrolling through the frame
        /// </Description>
        /// <Inputs>
        /// int row
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites>
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ScrollUntilRowAtTop instead.")]
        public void ScrollToRow(int row)
        {
            ScrollUntilRowAtTop(row);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for auto scrolling through the animated contents of the frame
        /// </Description>
        /// <Inputs>
        /// int rownumber
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Ample number of controls provided
        /// </Prerequisites>
        /// <TriggerCondition>
        /// Attempt to access and animate the given row
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ScrollUntilRowVisible instead.")]
        public void MakeRowVisible(int rownumber)
        {
            ScrollUntilRowVisible(rownumber);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of borders between the rows of the frame
        /// </Description>
        /// <Inputs>
        /// int topmargin
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use BorderBetweenRows instead.")]
        //This function is obsolete; use BorderBetweenRows instead.
        public int TopMargin
        {
            get { return 0; }
            set { }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of borders between each control of the frame
        /// </Description>
        /// <Inputs>
        /// int leftmargin
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use BorderBetweenControls instead.")]
        public int LeftMargin
        {
            get { return 0; }
            set { }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of buffers between the individual controls of the frame
        /// </Description>
        /// <Inputs>
        /// int horizontalbuffer
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use BorderBetweenControls instead.")]
        public int HorizontalBuffer
        {
            get { return BorderBetweenControls; }
            set { BorderBetweenControls = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of buffers between each row of the frame
        /// </Description>
        /// <Inputs>
        /// int verticalbuffer
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use BorderBetweenRows instead.")]
        public int VerticalBuffer
        {
            get { return BorderBetweenRows; }
            set { BorderBetweenRows = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating the size of borders around the frame
        /// </Description>
        /// <Inputs>
        /// int bordersize
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use BorderAroundScrollList instead.")]
        public int BorderSize
        {
            get { return BorderAroundScrollList; }
            set { BorderAroundScrollList = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the divider between all the rows of the frame
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeyDivider instead.")]
        public string VerticalDividerImageKey
        {
            get { return ImageKeyDivider; }
            set { ImageKeyDivider = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the down arrow button
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeyDownButton instead.")]
        public string DownButtonImageKey
        {
            get { return ImageKeyDownButton; }
            set { ImageKeyDownButton = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the up arrow button
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeyUpButton instead.")]
        public string UpButtonImageKey
        {
            get { return ImageKeyUpButton; }
            set { ImageKeyUpButton = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the scrollbar itself
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeyScrollBar instead.")]
        public string ScrollBarImageKey
        {
            get { return ImageKeyScrollBar; }
            set { ImageKeyScrollBar = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the scrollbar's knob
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeyScrollKnob instead.")]
        public string ScrollKnobImageKey
        {
            get { return ImageKeyScrollKnob; }
            set { ImageKeyScrollKnob = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the selection box
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeySelectionBox instead.")]
        public string SetSelectionBoxImg
        {
            set { ImageKeySelectionBox = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating and modifying the image key associated with the background upon which the control is going to be created and placed
        /// </Description>
        /// <Inputs>
        /// string imagekeyDB
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use ImageKeyBackground instead.")]
        public string BackgroundImageKey
        {
            get { return ImageKeyBackground; }
            set { ImageKeyBackground = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether the frame will display the selection box over a particular row
        /// </Description>
        /// <Inputs>
        /// bool showselectedrow
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseSelectedRow instead.")]
        public bool ShowSelectedRow
        {
            get { return UseSelectedRow; }
            set { UseSelectedRow = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether the frame is allowed to show dividing lines between controls
        /// </Description>
        /// <Inputs>
        /// bool usedividers
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Must supply a reasonably sized divider graphic
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseDividers instead.")]
        public bool UseVerticalDivider
        {
            get { return UseDividers; }
            set { UseDividers = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame allows you to deselect visible rows (only valid if using the selection box)
        /// </Description>
        /// <Inputs>
        /// bool usedeselection
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseDeselection instead.")]
        public bool AllowDeselection
        {
            get { return UseDeselection; }
            set { UseDeselection = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame will allow you to scroll manually by clicking and dragging with the mouse
        /// </Description>
        /// <Inputs>
        /// bool allowslidescrolling
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseSlideScrolling instead.")]
        public bool AllowSlideScrolling
        {
            get { return UseSlideScrolling; }
            set { UseSlideScrolling = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame will allows the ability to scroll to the top from the bottom and vice versa
        /// </Description>
        /// <Inputs>
        /// bool usescrollwrap
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseScrollWrap instead.")]
        public bool AllowScrollWrap
        {
            get { return UseScrollWrap; }
            set { UseScrollWrap = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame allows the selection box to always be visible over one of the rows in the frame
        /// </Description>
        /// <Inputs>
        /// bool usesnaptogrid
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseSelectionAlwaysVisible instead.")]
        public bool SelectionAlwaysVisible
        {
            get { return UseSelectionAlwaysVisible; }
            set { UseSelectionAlwaysVisible = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether the frame will always show the selection box over the top row
        /// </Description>
        /// <Inputs>
        /// bool usetoprowalwasyselected
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use UseTopRowAlwaysSelected instead.")]
        public bool TopRowAlwaysSelected
        {
            get { return UseTopRowAlwaysSelected; }
            set { UseTopRowAlwaysSelected = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to remove all rows from the scrolling collection, and dispose of them
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use RemoveAllRows instead.")]
        public void ResetControlList()
        {
            RemoveAllRows();
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to remove all rows from the scrolling collection, and dispose of them based on the user input
        /// </Description>
        /// <Inputs>
        /// bool dispose
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use RemoveAllRows instead.")]
        public void ResetControlList(bool dispose)
        {
            RemoveAllRows(dispose);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the row number which includes the requested control
        /// </Description>
        /// <Inputs>
        /// Control con
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use GetControlRow instead.")]
        public int FindControlRow(Control con)
        {
            return GetControlRow(con);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for updating whether or not the frame is allowed to redraw itself
        /// </Description>
        /// <Inputs>
        /// bool pauselayoutredrawing
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use PauseLayoutRedrawing instead.")]
        public bool PauseUpdating
        {
            get { return PauseLayoutRedrawing; }
            set { PauseLayoutRedrawing = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning maximum control row
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use NumberOfRows instead.")]
        public int MaxControlRow
        {
            get { return NumberOfRows; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning the row number of the row which is currently at the top (row 0) of the scrolling window
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use NumberOfTopRow instead.")]
        public int GetTopRowNumber()
        {
            return NumberOfTopRow;
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for returning and updating the row which contains the selection box
        /// </Description>
        /// <Inputs>
        /// None
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// Must be showing selection box
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use NumberOfSelectedRow instead.")]
        public int SelectedRow
        {
            get { return NumberOfSelectedRow; }
            set { NumberOfSelectedRow = value; }
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to request controls from the current class whenever they are needed (optimizes size of scrolling frame)
        /// </Description>
        /// <Inputs>
        /// int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use AddPsuedoControls instead.")]
        public void UsePsuedoRows(int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider)
        {
            AddPsuedoControls(location, numofpsuedorows, numcontrolsperrow, samplecontrol, controlprovider, null as IProvideIRenderables);
        }
        /// <InterfaceMethod>
        /// <Description>
        /// Highest level function for asking the frame to request controls from the current class whenever they are needed (optimizes size of scrolling frame), and allows for image rendering if the incoming controls implement IProvideIRenderables
        /// </Description>
        /// <Inputs>
        /// int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, IProvideIRenderables Irender
        /// </Inputs>
        /// <Outputs>
        /// None
        /// </Outputs>
        /// <Returns>
        /// None
        /// </Returns>
        /// <Prerequisites>
        /// None
        /// </Prerequisites> 
        /// <TriggerCondition>
        /// None
        /// </TriggerCondition>
        /// <ContinuationCondition>
        /// None
        /// </ContinuationCondition>
        /// <Side Effects>
        /// None
        /// </Side Effects>
        /// <Remarks>
        /// None
        /// </Remarks>
        /// </InterfaceMethod>
        [Obsolete("This function is obsolete; use AddPsuedoControls instead.")]
        public void UsePsuedoRows(int location, int numofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, IProvideIRenderables Irender)
        {
            AddPsuedoControls(location, numofpsuedorows, numcontrolsperrow, samplecontrol, controlprovider, Irender);
        }
        #endregion
        #region delegates and private functions
        public delegate void RefreshFormHandler();
        private void RefreshScrollWidget()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new RefreshFormHandler(RefreshScrollWidget));
                return;
            }
            int windowheight = _smoothScrollBox.Height;
            if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Horizontal)
                windowheight = _smoothScrollBox.Width;
            int toprow = _smoothScrollBox.GetTopRowNumber();

            if (_allowscrollwrap)
            {
                btnScrollDown.Enabled = true;
                btnScrollUp.Enabled = true;
            }
            else
            {
                if (toprow > 0)
                    btnScrollUp.Enabled = true;
                else
                    btnScrollUp.Enabled = false;
                if (toprow < NumScrollbarSteps)
                    btnScrollDown.Enabled = true;
                else
                    btnScrollDown.Enabled = false;
            }

            if (NumScrollbarSteps <= 0)
            {
                if (_hideControlsIfNoScrolling)
                {
                    btnScrollBar.Visible = false;
                    btnScrollUp.Visible = false;
                    btnScrollDown.Visible = false;
                }
                else
                {
                    btnScrollBar.Enabled = false;
                }
            }
            else
            {
                bool showarrows = _scrollbartype != ScrollBarType.None;
                btnScrollUp.Visible = showarrows;
                btnScrollDown.Visible = showarrows;
                btnScrollBar.Visible = showarrows && _scrollbartype != ScrollBarType.LargeArrowsOnly;
                btnScrollBar.Enabled = true;

                btnScrollBar.Minimum = 0;
                btnScrollBar.Maximum = NumScrollbarSteps;
                btnScrollBar.Value = _smoothScrollBox.GetTopRowNumber();
            }

            if (_toprowalwaysselected)
            {
                _smoothScrollBox.SelectedRow = _smoothScrollBox.GetTopRowNumber();
            }

            if (_selectionalwaysvisible)
            {
                int selrow = _smoothScrollBox.SelectedRow;
                if (selrow < toprow)
                {
                    _smoothScrollBox.SelectedRow = toprow;
                }
                else
                {
                    if (selrow > toprow + NumVisibleControls - 1)
                    {
                        _smoothScrollBox.SelectedRow = toprow + NumVisibleControls - 1;
                    }
                }
            }
        }
        private void RefreshForm()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new RefreshFormHandler(RefreshForm));
                return;
            }
        }
        private void RefreshScrollBarAppearance()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new RefreshFormHandler(RefreshScrollBarAppearance));
                return;
            }

            btnScrollDown.Size = MediaSupport.Instance.GetButtonGraphic(btnScrollDown.DatabaseKey, ButtonGraphicType.Normal).Size;
            btnScrollUp.Size = MediaSupport.Instance.GetButtonGraphic(btnScrollUp.DatabaseKey, ButtonGraphicType.Normal).Size;
            btnScrollBar.Size = MediaSupport.Instance.GetBitmap(btnScrollBar.BarKey).Size;

            switch (_scrollbartype)
            {
                case ScrollBarType.Standard:
                case ScrollBarType.Overlay:
                    btnScrollDown.Visible = true;
                    btnScrollUp.Visible = true;
                    if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Vertical)
                    {
                        btnScrollUp.Location = new Point(this.Width - btnScrollUp.Width, _bordersize);
                        btnScrollDown.Location = new Point(btnScrollUp.Location.X, this.Height - btnScrollDown.Height - _bordersize);
                        if ((this.Height - btnScrollUp.Height - btnScrollDown.Height) > 0)
                        {
                            int barheight = 2 + (this.Height - btnScrollUp.Height - btnScrollDown.Height) - _bordersize * 2;
                            if (barheight < btnScrollBar.Width)
                            {
                                barheight = btnScrollBar.Width + 1;
                                btnScrollBar.HideKnob = true;
                            }
                            else
                            {
                                btnScrollBar.HideKnob = false;
                            }
                            btnScrollBar.Visible = true;
                            btnScrollBar.Size = new Size(btnScrollBar.Size.Width, barheight);
                            btnScrollBar.Location = new Point(btnScrollUp.Location.X + btnScrollUp.Width / 2 - btnScrollBar.Width / 2, btnScrollUp.Location.Y + btnScrollUp.Height - 1);
                        }
                        else
                        {
                            btnScrollBar.Visible = false;
                        }
                    }
                    else
                    {
                        btnScrollUp.Location = new Point(_bordersize, this.Height - btnScrollUp.Height);
                        btnScrollDown.Location = new Point(this.Width - btnScrollDown.Width - _bordersize, btnScrollUp.Location.Y);
                        if ((this.Width - btnScrollUp.Width - btnScrollDown.Width) > 0)
                        {
                            int barwidth = 2 + (this.Width - btnScrollUp.Width - btnScrollDown.Width) - _bordersize * 2;
                            if (barwidth < btnScrollBar.Height)
                            {
                                barwidth = btnScrollBar.Height + 1;
                                btnScrollBar.HideKnob = true;
                            }
                            else
                            {
                                btnScrollBar.HideKnob = false;
                            }
                            btnScrollBar.Visible = true;
                            btnScrollBar.Size = new Size(barwidth, btnScrollBar.Size.Height);
                            btnScrollBar.Location = new Point(btnScrollUp.Location.X + btnScrollUp.Width - 1, btnScrollUp.Location.Y + btnScrollUp.Height / 2 - btnScrollBar.Height / 2);
                        }
                        else
                        {
                            btnScrollBar.Visible = false;
                        }
                    }
                    break;
                case ScrollBarType.LargeArrowsOnly:
                    btnScrollDown.Visible = true;
                    btnScrollUp.Visible = true;
                    btnScrollBar.Visible = false;
                    if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Vertical)
                    {
                        btnScrollUp.Location = new Point(this.Width / 2 - btnScrollUp.Width / 2, _bordersize);
                        btnScrollDown.Location = new Point(btnScrollUp.Location.X, this.Height - _bordersize - btnScrollDown.Height);
                    }
                    else
                    {
                        btnScrollUp.Location = new Point(_bordersize, this.Height / 2 - btnScrollUp.Height / 2);
                        btnScrollDown.Location = new Point(this.Width - _bordersize - btnScrollDown.Width, btnScrollUp.Location.Y);
                    }
                    break;
                case ScrollBarType.None:
                    btnScrollBar.Visible = false;
                    btnScrollDown.Visible = false;
                    btnScrollUp.Visible = false;
                    btnScrollUp.Size = new Size(0, 0);
                    break;
            }

            if (_slidingbitmap != null)
            {
                // the slider paints it as its background: taken off the slider first, so that a new one that cannot be
                // made (below) leaves no disposed image there to paint
                if (_smoothScrollBox != null)
                    _smoothScrollBox.SliderBackgroundImage = null;
                _slidingbitmap.Dispose();
                _slidingbitmap = null;
            }
            if (_originalbackimagekey != null)
            {
                try
                {
                    Bitmap source = MediaSupport.Instance.GetBitmap(_originalbackimagekey);
                    if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Vertical)
                    {
                        _slidingbitmap = new Bitmap(source.Width - _bordersize * 2 - btnScrollUp.Width, source.Height - _bordersize * 2);
                    }
                    else
                    {
                        _slidingbitmap = new Bitmap(source.Width - _bordersize * 2, source.Height - _bordersize * 2 - btnScrollUp.Height);
                    }

                    using (Graphics gfx = Graphics.FromImage(_slidingbitmap))
                    {
                        Rectangle srcrect = new Rectangle(_bordersize, _bordersize, _slidingbitmap.Width, _slidingbitmap.Height);
                        Rectangle destrect = new Rectangle(0, 0, _slidingbitmap.Width, _slidingbitmap.Height);
                        gfx.DrawImage(source, destrect, srcrect, GraphicsUnit.Pixel);
                    }
                    _smoothScrollBox.SliderBackgroundImage = _slidingbitmap;
                }
                catch (Exception)
                {
                    //if we have a problem then just don't show the background
                }
            }
            bpBackground.Size = Size;
            switch (_scrollbartype)
            {
                case ScrollBarType.Standard:
                    _smoothScrollBox.Location = new Point(_bordersize, _bordersize);
                    if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Vertical)
                    {
                        _smoothScrollBox.Size = new Size(Size.Width - 2 * _bordersize - btnScrollUp.Width, Size.Height - 2 * _bordersize);
                    }
                    else
                    {
                        _smoothScrollBox.Size = new Size(Size.Width - 2 * _bordersize, Size.Height - 2 * _bordersize - btnScrollUp.Height);
                    }
                    break;
                case ScrollBarType.LargeArrowsOnly:
                    if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Vertical)
                    {
                        _smoothScrollBox.Location = new Point(_bordersize, _bordersize * 2 + btnScrollUp.Height);
                        _smoothScrollBox.Size = new Size(Size.Width - 2 * _bordersize, Size.Height - 4 * _bordersize - 2 * btnScrollUp.Height);
                    }
                    else
                    {
                        _smoothScrollBox.Location = new Point(_bordersize * 2 + btnScrollUp.Width, _bordersize);
                        _smoothScrollBox.Size = new Size(Size.Width - 4 * _bordersize - 2 * btnScrollUp.Width, Size.Height - 2 * _bordersize);
                    }
                    break;
                case ScrollBarType.None:
                case ScrollBarType.Overlay: // the buttons of Standard over the whole list
                    _smoothScrollBox.Location = new Point(_bordersize, _bordersize);
                    _smoothScrollBox.Size = new Size(Size.Width - 2 * _bordersize, Size.Height - 2 * _bordersize);
                    break;
            }
            RefreshScrollWidget();
            if (ImageChanged != null)
                ImageChanged(this, new EventArgs());
        }
        #endregion
        #region constructor and private/protected member vars/structures/etc.
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RefreshScrollBarAppearance();
        }
        private int NumScrollbarSteps
        {
            get
            {
                int darnit = 0;
                if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Horizontal)
                {
                    darnit = _smoothScrollBox.MaxControlRow + 1 - NumVisibleControls;
                }
                else
                {
                    int windowheight = _smoothScrollBox.Height;
                    darnit = _smoothScrollBox.NumVerticalScrollbarSteps(windowheight);
                }
                return darnit;
            }
        }
        private int NumVisibleControls
        {
            get
            {
                int windowheight = _smoothScrollBox.Height;
                if (_smoothScrollBox.ScrollingDirection == ScrollDirection.Horizontal)
                    windowheight = _smoothScrollBox.Width;

                return _smoothScrollBox.NumVisibleControls(windowheight);
            }
        }
        public SmoothScrollBox()
        {
            InitializeComponent();
        }
        public bool UseScrollWrap
        {
            get { return _allowscrollwrap; }
            set { _allowscrollwrap = value; RefreshScrollWidget(); }
        }
        public bool UseTopRowAlwaysSelected
        {
            get { return _toprowalwaysselected; }
            set { _toprowalwaysselected = value; }
        }
        public bool UseSelectionAlwaysVisible
        {
            get { return _selectionalwaysvisible; }
            set { _selectionalwaysvisible = value; }
        }
        public bool HideControlsIfNoScrolling
        {
            get { return _hideControlsIfNoScrolling; }
            set { _hideControlsIfNoScrolling = value; }
        }
        #endregion
    }
}
