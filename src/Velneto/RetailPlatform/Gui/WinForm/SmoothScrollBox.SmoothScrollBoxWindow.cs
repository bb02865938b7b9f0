/*
 * Implements a smooth-scrolling list window. Rows of controls sit on an inner panel five window
 * lengths long along the scroll axis, and scrolling moves that panel rather than the controls.
 * Programmatic scrolls animate in slices on the caller's thread or the thread pool, and each move
 * is marshalled to the UI thread. Mouse drags move the panel directly and snap to the nearest row
 * on release. When the panel drifts out of its middle band it is recentred and every row shifted
 * back, so nothing moves on screen. Placeholder rows are filled from a provider on entering the
 * panel, and visible controls get images through a shared render queue with capped outstanding
 * requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    public partial class SmoothScrollBox
    {
        private partial class SmoothScrollBoxWindow : UserControl, ITopLevelKioskWindow
        {
            /// <summary>
            /// Image key for the divider line added after each row when UseVerticalDivider is on.
            /// It is passed unchanged to ImageBox.DatabaseKey when a divider is created, so
            /// changing it affects only rows added afterwards.
            /// </summary>
            private string _verticaldivider = "FormOrderSettings.ScrollboxLine";
            /// <summary>
            /// Pixel gap kept between the window edge and the first or last row while dragging,
            /// snapping and animating. ScrollingDirection copies it from the slider's buffer along
            /// the scroll axis: the vertical buffer for vertical scrolling, the horizontal one
            /// otherwise.
            /// </summary>
            private int _scrollingbuffer = 10;
            /// <summary>
            /// Number of slices one animated scroll is split into. The saved copy below is what
            /// ScrollToRow copies back into this field before each programmatic scroll.
            /// </summary>
            private int _scrollingsteps = 5;
            private int _savedscrollingsteps = 5;
            /// <summary>
            /// Milliseconds slept between slices of an animation. AsyncScroll may sleep 0 for a
            /// single long jump without changing this field, and ScrollToRow restores it from the
            /// saved copy before each scroll.
            /// </summary>
            private int _scrollingspeed;
            private int _savedscrollingspeed;
            /// <summary>
            /// Rows moved per arrow press. It is only stored here; the outer box's arrow handlers
            /// read it to compute their target row.
            /// </summary>
            private int _scrollingamount = 1;
            /// <summary>
            /// Running counter that gives each directly added control its cookie. It only grows,
            /// and ResetControlList leaves it alone, so cookies are not reused after rows are
            /// removed or the list is cleared.
            /// </summary>
            private int _standardcontrolnum;

            /// <summary>
            /// Row at the top after the last settled scroll. AsyncScroll advances it only when the
            /// animation ends, drag scrolling updates it as the panel moves, and ScrollToRow
            /// measures each new distance from it.
            /// </summary>
            private int _topmostrow;
            /// <summary>
            /// Destination of the scroll in progress, set before the animation starts.
            /// GetTopRowNumber returns this, so callers see the target row at once instead of the
            /// row currently drawn.
            /// </summary>
            private int _asynctopmostrow;
            /// <summary>
            /// Set while an animated scroll runs. ScrollToRow drops, rather than queues, any
            /// request that arrives while it is set, and AsyncScroll clears it in its finally
            /// block.
            /// </summary>
            private bool _asyncscrolllock;

            /// <summary>
            /// Last row control the mouse moved over. Controls not held in any row, such as the
            /// selector box, are not recorded because FindControlRow must find the sender in the
            /// rows.
            /// </summary>
            private Control _lastmouseovercontrol;
            /// <summary>
            /// Inner panel holding every row. Scrolling changes only its Location; RefreshForm
            /// keeps it five window lengths long along the scroll axis, which CheckBuffers depends
            /// on.
            /// </summary>
            private SlidableControl slider;
            private bool _useverticaldivider;
            /// <summary>
            /// Drag reference point from the previous mouse move, in window terms. (-1,-1) means no
            /// drag has started, so the first move with the button down only records the position.
            /// </summary>
            private Point _firstclickmousepos = new Point(-1, -1);
            /// <summary>
            /// False after a drag has moved the panel and its release has not been handled yet. The
            /// next mouse move without the left button then snaps, recentres and raises events.
            /// </summary>
            private bool _bufferchecked = true;
            private bool _usesnaptogrid = true;
            /// <summary>
            /// Scroll events report the settled top row and may be raised on a worker thread during
            /// programmatic scrolls; the outer box marshals its handler to the UI thread.
            /// </summary>
            public event ScrollEventHandler ScrollEvent;
            public event ClickEventHandler ClickEvent;

            public delegate void RefreshFormHandler();

            /// <summary>
            /// The styles make the control paint everything itself in WM_PAINT with double
            /// buffering. ResetControlList then gives the slider an empty row list and zeroes the
            /// top-row state before the slider is placed at the origin.
            /// </summary>
            public SmoothScrollBoxWindow()
            {
                InitializeComponent();
                this.SetStyle(
                    ControlStyles.UserPaint |
                    ControlStyles.SupportsTransparentBackColor |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer,
                    true);
                ResetControlList();
                slider.Location = new Point(0, 0);
            }
            public Image SliderBackgroundImage
            {
                // Hands the image to the slider and asks it to refresh its background at once; the
                // outer box passes its cropped background bitmap through here.
                set { slider.BackgroundImage = value; slider.RefreshBackground(); }
            }
            public string VerticalDividerImageKey
            {
                get { return _verticaldivider; }
                set { _verticaldivider = value; }
            }
            /// <summary>
            /// Setting either buffer moves the slider back to the origin and re-applies the current
            /// direction. That copies the buffer along the scroll axis into the drag gap and lays
            /// the rows out again with the new spacing.
            /// </summary>
            public int HorizontalBuffer
            {
                get { return slider.HorizontalBuffer; }
                set { slider.HorizontalBuffer = value; slider.Location = new Point(0, 0); this.ScrollingDirection = slider._scrolldirection; }
            }
            public int VerticalBuffer
            {
                get { return slider.VerticalBuffer; }
                set { slider.VerticalBuffer = value; slider.Location = new Point(0, 0); this.ScrollingDirection = slider._scrolldirection; }
            }
            public int ScrollingSteps
            {
                get { return _scrollingsteps; }
                // Values below 1 are stored as 1 so AsyncScroll and the snap animation never
                // divide by zero steps; valid values are also saved for the restore done by
                // ScrollToRow.
                set { if (value < 1) { _scrollingsteps = 1; return; } _scrollingsteps = value; _savedscrollingsteps = value; }
            }
            public int ScrollingSpeed
            {
                get { return _scrollingspeed; }
                // Sets both the live and saved speed, so the value survives the restore at the
                // start of each ScrollToRow.
                set { _scrollingspeed = value; _savedscrollingspeed = value; }
            }
            public ScrollDirection ScrollingDirection
            {
                get { return slider._scrolldirection; }
                // Changing direction also changes which slider buffer serves as the drag gap, then
                // relays the rows out. The slider's length is set by RefreshForm on resize, not
                // here.
                set
                {
                    slider._scrolldirection = value;
                    if (value == ScrollDirection.Vertical)
                        _scrollingbuffer = slider.VerticalBuffer;
                    else
                        _scrollingbuffer = slider.HorizontalBuffer;
                    slider.RefreshControl();
                }
            }
            public int ScrollingAmount
            {
                get { return _scrollingamount; }
                set { _scrollingamount = value; }
            }
            /// <summary>
            /// Synchronous form: the whole animation runs on the calling thread before this
            /// returns.
            /// </summary>
            public void ScrollToRow(int row)
            {
                ScrollToRow(row, false);
            }
            public void ScrollToRow(int row, bool isAsync)
            {
                // The row must lie in 0..HighestRow(), which is the row count, so one past the
                // last index also passes. A repeat of the current target, or any request while
                // another scroll runs, is dropped rather than queued.
                if (row < 0 || row > slider.HighestRow() || row == _asynctopmostrow || _asyncscrolllock)
                    return;

                // Copies the step count and speed back from the values last set through the
                // properties before animating.
                _scrollingspeed = _savedscrollingspeed;
                _scrollingsteps = _savedscrollingsteps;
                // Target and lock are set before the work is queued, so a second request arriving
                // before the thread-pool item starts is already rejected.
                _asynctopmostrow = row;
                _asyncscrolllock = true;
                // The distance is counted from _topmostrow, the last settled row: a top row of 2
                // and a target of 5 pass 3, and a target of 0 passes -2. The boxed int is unboxed
                // by AsyncScroll.
                if (!isAsync)
                    AsyncScroll(row - _topmostrow);
                else
                    ThreadPool.QueueUserWorkItem(new WaitCallback(AsyncScroll), row - _topmostrow);
            }
            /// <summary>
            /// Read only when rows are added, so switching it leaves the dividers of existing rows
            /// as they are.
            /// </summary>
            public bool UseVerticalDivider
            {
                get { return _useverticaldivider; }
                set { _useverticaldivider = value; }
            }
            /// <summary>
            /// When off, a released drag stays where it stopped but is still recentred and still
            /// raises the click and scroll events.
            /// </summary>
            public bool UseSnapToGrid
            {
                get { return _usesnaptogrid; }
                set { _usesnaptogrid = value; }
            }
            public string SetSelectionBoxImg
            {
                get { return slider.SelectorImageKey; }
                set { slider.SelectorImageKey = value; }
            }
            public bool ShowSelectedRow
            {
                get { return slider.ShowSelector; }
                set { slider.ShowSelector = value; }
            }
            public bool AllowDeselection
            {
                get { return slider.AllowDeselection; }
                set { slider.AllowDeselection = value; }
            }
            public int SelectedRow
            {
                get { return slider.SelectedRow; }
                set { slider.SelectedRow = value; }
            }
            /// <summary>
            /// Skips divider objects but keeps placeholders, whose control stays null until filled,
            /// so the list can contain nulls. HighestColumn returns 0 for a row that does not
            /// exist, giving an empty list.
            /// </summary>
            public List<Control> GetControlsInRow(int rownum)
            {
                List<Control> someControl = new List<Control>();
                for (int i = 0; i < slider.HighestColumn(rownum); i++)
                {
                    if (slider.GetControl(rownum, i).type != SmoothScrollingObject.ControlType.LineDivider)
                    {
                        someControl.Add(slider.GetControl(rownum, i).control);
                    }
                }

                return someControl;
            }
            public void CancelAllRenderRequests()
            {
                slider.CancelAllRenderRequests();
            }
            public void FlushAllRenders()
            {
                slider.FlushAllRenders();
            }
            /// <summary>
            /// Disposes one stored render and requests it again straight away; bad indices are
            /// caught and logged by the slider.
            /// </summary>
            public void FlushRender(int rownum, int controlnum, int rendernum)
            {
                slider.FlushRender(rownum, controlnum, rendernum);
            }
            /// <summary>
            /// Estimate from the average row extent of the last layout; it is never less than 1.
            /// </summary>
            public int NumVisibleControls(int windowheight)
            {
                return slider.NumofVisibleControls(windowheight);
            }
            /// <summary>
            /// Highest row index that can be scrolled to the top while the rows after it still fill
            /// the window; 0 when every row fits.
            /// </summary>
            public int NumVerticalScrollbarSteps(int winheight)
            {
                int darnit = slider.NumofVerticalScrollbarSteps(winheight);
                return darnit;
            }
            /// <summary>
            /// Index of the last row, -1 when the list is empty.
            /// </summary>
            public int MaxControlRow
            {
                get { return slider.HighestRow() - 1; }
            }
            /// <summary>
            /// Returns the destination of any scroll in progress, not the row currently drawn at
            /// the top.
            /// </summary>
            public int GetTopRowNumber()
            {
                return _asynctopmostrow;
            }
            public Control MouseOverControl
            {
                get { return _lastmouseovercontrol; }
            }
            private bool _allowslidescrolling = false;
            /// <summary>
            /// Off by default; while off, MouseMove only tracks the hovered control and drags do
            /// nothing.
            /// </summary>
            public bool AllowSlideScrolling
            {
                get { return _allowslidescrolling; }
                set { _allowslidescrolling = value; }
            }
            private bool _pauseupdating;
            private System.Windows.Forms.Timer _pauseupdatingtimer;
            /// <summary>
            /// Pausing expires by itself. Setting true starts, or restarts, a 500 ms timer whose
            /// tick clears the flag and redraws, so layout refreshes are suppressed only until half
            /// a second after the latest pause request.
            /// </summary>
            public bool PauseUpdating
            {
                get { return _pauseupdating; }
                set
                {
                    _pauseupdating = value;
                    // Unpausing stops a pending timer first so its tick cannot cause a second
                    // redraw, then redraws immediately.
                    if (!value)
                    {
                        if (_pauseupdatingtimer != null)
                        {
                            _pauseupdatingtimer.Stop();
                            _pauseupdatingtimer = null;
                        }
                        RedrawScrollingControls(100, 0);
                    }
                    else
                    {
                        if (_pauseupdatingtimer == null)
                        {
                            _pauseupdatingtimer = new System.Windows.Forms.Timer();
                            _pauseupdatingtimer.Interval = 500;
                            _pauseupdatingtimer.Tick += new System.EventHandler(this._timer1_Tick);
                            _pauseupdatingtimer.Start();
                        }
                        else
                        {
                            // Stop followed by Start restarts the interval, pushing the automatic
                            // unpause 500 ms past this latest request.
                            _pauseupdatingtimer.Stop();
                            _pauseupdatingtimer.Start();
                        }
                    }
                }
            }
            /// <summary>
            /// The timer object stays allocated after its tick, so a later pause takes the restart
            /// branch and reuses it.
            /// </summary>
            private void _timer1_Tick(object sender, EventArgs e)
            {
                _pauseupdatingtimer.Stop();
                _pauseupdating = false;
                RedrawScrollingControls(100, 0);
            }
            /// <summary>
            /// Appends after the last row; HighestRow() is the current row count.
            /// </summary>
            public void AddControls(ArrayList list)
            {
                AddControls(list, slider.HighestRow());

            }
            public void AddControls(ArrayList list, int requestedplace)
            {
                AddControls(list, requestedplace, false);
            }
            public void AddControls(ArrayList list, int requestedplace, bool placeholderreplacement)
            {
                AddControls(list, requestedplace, placeholderreplacement, null);
            }
            /// <summary>
            /// Wraps each control in a row object and hands the row to the slider. With
            /// placeholderreplacement false a new row is inserted at the clamped index. With true
            /// the objects already in that row are reused column by column and receive real
            /// controls, which marks them temporary so CheckVisibility can give the controls back
            /// when they leave the panel.
            /// </summary>
            public void AddControls(ArrayList list, int requestedplace, bool placeholderreplacement, IProvideIRenderables Irender)
            {
                int newrownumber = 0;
                // The index is clamped to 0..row count, so a negative index inserts first and a
                // too-large one appends.
                if (requestedplace < 0)
                    newrownumber = 0;
                else if (requestedplace > slider.HighestRow()) newrownumber = slider.HighestRow(); else newrownumber = requestedplace;

                List<SmoothScrollingObject> somecontrols = new List<SmoothScrollingObject>();
                for (int i = 0; i < list.Count; i++)
                {
                    SmoothScrollingObject go;
                    if (!placeholderreplacement)
                    {
                        go = new SmoothScrollingObject();
                        go.type = SmoothScrollingObject.ControlType.Control;
                        // Cookie and unique ID come from counters here; the unique ID later keys
                        // this object's render requests in the shared queue.
                        go.controlcookie = _standardcontrolnum;
                        _standardcontrolnum++;
                        go.UniqueID = SlidableControl.NextUniqueID;
                    }
                    else
                    {
                        // Reuses the placeholder in the same column, keeping its cookie, provider
                        // and unique ID, so position i in the list must match the column the
                        // control belongs to.
                        go = slider.GetControl(newrownumber, i);
                        go.type = SmoothScrollingObject.ControlType.TemporaryControl;
                    }

                    go.Irenderimages = Irender;
                    // Assigning control moves it to the object's stored location and copies its
                    // size into the object, so a replacement control appears exactly where its
                    // placeholder was laid out.
                    go.control = list[i] as Control;
                    // Both handlers are removed again by ReleaseControlConnections when the
                    // control is given back or the list is reset.
                    go.control.Click += new System.EventHandler(btnControl_Click);
                    go.control.MouseMove += new MouseEventHandler(this.SmoothScrollBox_MouseMove);
                    // scrollingsize is the extent along the scroll axis; layout, snapping and
                    // animated scrolls read it from the first object of each row.
                    if (slider._scrolldirection == ScrollDirection.Vertical)
                    {
                        go.scrollingsize = go.control.Size.Height;
                    }
                    else
                    {
                        go.scrollingsize = go.control.Size.Width;
                    }

                    try
                    {
                        // A fresh RenderedImages gets one slot per render the provider reports,
                        // all in the initial state. It stays invisible, and so asks for nothing,
                        // until CheckVisibility finds the object inside the panel.
                        if (Irender != null)
                        {
                            go.renderedImages = new RenderedImages();
                            go.renderedImages.Init(Irender.NumberofRenders(go.control, go.controlcookie));
                        }
                    }
                    catch(Exception ex)
                    {
                        LoggingHelper log = new LoggingHelper("SmoothScroller");
                        log.LogErr("Add Control fail accessing IProvideRenderables. " + ex.Message + ex.StackTrace);
                    }


                    somecontrols.Add(go);


                }
                // The flag stays true while the row currently at the target index holds no
                // divider. Appending checks an index with no row, where HighestColumn is 0, so
                // each appended row gets one; placeholder replacement never adds one.
                if (_useverticaldivider)
                {
                    bool containsDivider = true;
                    for (int i = 0; i < slider.HighestColumn(newrownumber); i++)
                    {
                        if (slider.GetControl(newrownumber, i).type == SmoothScrollingObject.ControlType.LineDivider)
                        {
                            containsDivider = false;
                            break;
                        }
                    }
                    if (containsDivider && !placeholderreplacement)
                    {
                        ImageBox imgDivider = new ImageBox();
                        imgDivider.DatabaseKey = _verticaldivider;
                        if (slider._scrolldirection == ScrollDirection.Vertical)
                        {
                            // A one-pixel line across the window for vertical scrolling, or down
                            // it for horizontal; RefreshControl places it midway through the gap
                            // after its row.
                            imgDivider.Size = new Size(this.Width, 1);
                        }
                        else
                        {
                            imgDivider.Size = new Size(1, this.Height);
                        }
                        // Only MouseMove is wired, so dragging over a divider still scrolls but
                        // clicking it selects nothing.
                        imgDivider.MouseMove += new MouseEventHandler(this.SmoothScrollBox_MouseMove);
                        SmoothScrollingObject dividerCon = new SmoothScrollingObject();
                        dividerCon.control = imgDivider;
                        dividerCon.type = SmoothScrollingObject.ControlType.LineDivider;
                        somecontrols.Add(dividerCon);
                    }
                }
                // A new row is laid out at once. Replacement is reached from CheckVisibility
                // during a layout pass, and its objects already hold their positions, so calling
                // RefreshControl there would start another pass inside the running one.
                slider.AddControl(somecontrols, newrownumber, placeholderreplacement);
                if (!placeholderreplacement)
                    slider.RefreshControl();

            }
            public int FindControlRow(Control con)
            {
                return slider.FindControlRow(con);
            }
            /// <summary>
            /// Converts the point to slider coordinates along the scroll axis and searches rows
            /// from last to first, so the first row starting at or before the point contains it. In
            /// that row it keeps the last control starting at or before the point across. Example:
            /// rows at Y 10, 120, 230, slider at Y -100, point Y 50 gives 150, so row 1 wins; with
            /// controls at X 10 and 120 and point X 130, the one at 120 is returned.
            /// </summary>
            public Control GetControlAtPoint(Point requestedpoint)
            {
                Control requestedcontrol = null;
                try
                {
                    for (int i = MaxControlRow; i >= 0; i--)
                    {
                        List<Control> somecontrols = GetControlsInRow(i);
                        //need to make sure we find _a_ control in case the selection is the very last control
                        bool foundRow = false;
                        foreach (Control controlitr in somecontrols)
                        {
                            // A null entry is an unfilled placeholder; the rest of the row is
                            // skipped and the search moves to the previous row.
                            if (controlitr == null)
                                break;
                            if (ScrollingDirection == ScrollDirection.Vertical)
                            {
                                // Subtracting the slider's offset turns a window coordinate into a
                                // slider coordinate; the cross-axis coordinate is compared without
                                // any offset.
                                if (controlitr.Location.Y > requestedpoint.Y + -slider.Location.Y)
                                    break;
                                foundRow = true;
                                if (controlitr.Location.X > requestedpoint.X)
                                    break;
                                requestedcontrol = controlitr;
                            }
                            else
                            {
                                if (controlitr.Location.X > requestedpoint.X + -slider.Location.X)
                                    break;
                                foundRow = true;
                                if (controlitr.Location.Y > requestedpoint.Y)
                                    break;
                                requestedcontrol = controlitr;
                            }
                        }
                        // Once a row starting at or before the point is found the search stops,
                        // even if no control in it matched across, which leaves null.
                        if (foundRow)
                            break;
                    }
                }
                catch (Exception)
                {
                }
                // Exceptions in the search are swallowed, so this returns whatever was found
                // before the failure, possibly null.
                return requestedcontrol;
            }
            /// <summary>
            /// Looks inside the control at the point for the first child whose full type name
            /// equals controltype and whose top-left corner, in slider coordinates, lies at or
            /// before the point on both axes. Only the corner is tested, not the child's size.
            /// Returns the outer control when no child matches, and null when nothing is at the
            /// point.
            /// </summary>
            public Control GetSubControlAtPoint(Point requestedpoint, string controltype)
            {
                Control requestedcontrol = GetControlAtPoint(requestedpoint);

                if (requestedcontrol == null)
                    return null;

                try
                {
                    foreach (Control con in requestedcontrol.Controls)
                    {
                        if (con.GetType().ToString() == controltype && requestedcontrol.Location.Y + con.Location.Y <= requestedpoint.Y + -slider.Location.Y && requestedcontrol.Location.X + con.Location.X <= requestedpoint.X + -slider.Location.X)
                        {
                            requestedcontrol = con;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return requestedcontrol;
            }
            public void RemoveRow(int rownum, bool dispose)
            {
                slider.RemoveRow(rownum, dispose);
            }
            public void ResetControlList()
            {
                ResetControlList(true);
            }
            /// <summary>
            /// Empties the slider, optionally disposing the controls, cancels a pending unpause and
            /// returns top-row tracking to 0; drag state and the cookie counter are left as they
            /// are.
            /// </summary>
            public void ResetControlList(bool dispose)
            {
                slider.ResetControlList(dispose);
                if (_pauseupdatingtimer != null)
                {
                    _pauseupdatingtimer.Stop();
                    _pauseupdatingtimer = null;
                }
                _lastmouseovercontrol = null;
                _asynctopmostrow = 0;
                _topmostrow = 0;
            }
            /// <summary>
            /// The slider first inserts the placeholder rows and lays them out without visibility
            /// checks; the full pass that follows fills the placeholders now inside the panel from
            /// the provider and starts rendering.
            /// </summary>
            public void UsePsuedoRows(int location, int totalnumofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, IProvideIRenderables Irender)
            {
                slider.UsePsuedoRows(location, totalnumofpsuedorows, numcontrolsperrow, samplecontrol, controlprovider, this, Irender);
                slider.RefreshControl();
            }
            /// <summary>
            /// Resizes the slider before the base raises SizeChanged, so handlers already see the
            /// new slider length.
            /// </summary>
            protected override void OnSizeChanged(EventArgs e)
            {
                this.RefreshForm();
                base.OnSizeChanged(e);
            }
            /// <summary>
            /// Left empty so no background is erased before painting.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }
            /// <summary>
            /// Undoes the subscriptions made in AddControls. Removing with a newly made delegate
            /// works because delegates for the same method and target compare equal.
            /// </summary>
            private void ReleaseControlConnections(Control con)
            {
                if (con != null)
                {
                    con.Click -= new System.EventHandler(this.btnControl_Click);
                    con.MouseMove -= new MouseEventHandler(this.SmoothScrollBox_MouseMove);
                }
            }
            /// <summary>
            /// Posts itself to the UI thread with BeginInvoke when called elsewhere. The slider is
            /// five window lengths along the scroll axis and one across it, which CheckBuffers
            /// relies on: a 200 px high window gives a 1000 px slider, recentred to Y -400 whenever
            /// its Y leaves -600..-200.
            /// </summary>
            private void RefreshForm()
            {
                if (this.InvokeRequired)
                {
                    BeginInvoke(new RefreshFormHandler(RefreshForm));
                    return;
                }

                if (slider._scrolldirection == ScrollDirection.Vertical)
                {
                    slider.Width = this.Width;
                    slider.Height = this.Height * 5;
                }
                else
                {
                    slider.Width = this.Width * 5;
                    slider.Height = this.Height;
                }
            }

            /// <summary>
            /// Does nothing while paused; otherwise relays out the slider, which also checks
            /// visibility and starts rendering.
            /// </summary>
            private void RedrawScrollingControls(int scrollpercent, int direction)
            {
                if (_pauseupdating)
                    return;
                slider.RefreshControl();
            }
            /// <summary>
            /// Clicks that end a drag are ignored. Otherwise the row holding the sender becomes the
            /// selection and ClickEvent carries SelectedRow, which stays the previous selection
            /// when the sender is in no row.
            /// </summary>
            private void btnControl_Click(object sender, EventArgs e)
            {
                if (_slidescrollunderway)
                {
                    return;
                }
                Control con = sender as Control;
                if (con == null) return;
                for (int i = 0; i < slider.HighestRow(); i++)
                {

                    for (int j = 0; j < slider.HighestColumn(i); j++)
                    {
                        if (slider.GetControl(i, j).control == con)
                        {
                            this.SelectedRow = i;
                            // This break leaves only the column loop; the row scan continues to
                            // the end.
                            break;
                        }
                    }
                }
                this.HandleClickEvent(this.SelectedRow);
            }
            /// <summary>
            /// Maps a click to the row whose first object spans the click coordinate along the
            /// scroll axis, from its location to location plus scrollingsize. Example: rows at Y 10
            /// and 120, each 100 long: Y 130 selects row 1, while Y 115 matches no row and the
            /// previous selection is reported.
            /// </summary>
            private void imgBackground_Click(object sender, EventArgs e)
            {
                if (_slidescrollunderway)
                {
                    return;
                }
                MouseEventArgs mea = e as MouseEventArgs;
                int position = 0;
                if (slider._scrolldirection == ScrollDirection.Vertical)
                {
                    position = mea.Y;
                }
                else
                {
                    position = mea.X;
                }

                for (int i = 0; i < slider.HighestRow(); i++)
                {
                    int topatrow = 0;
                    if (slider._scrolldirection == ScrollDirection.Vertical)
                    {
                        topatrow = slider.GetControl(i, 0).Location.Y;
                    }
                    else
                    {
                        topatrow = slider.GetControl(i, 0).Location.X;
                    }
                    if (topatrow <= position && topatrow + slider.GetControl(i, 0).scrollingsize >= position)
                    {
                        this.SelectedRow = i;
                        break;
                    }
                }
                this.HandleClickEvent(this.SelectedRow);
            }
            /// <summary>
            /// True from the moment a drag passes its 5 px dead zone until the release is handled;
            /// both click handlers ignore clicks while it is set.
            /// </summary>
            private bool _slidescrollunderway = false;
            /// <summary>
            /// Drag scrolling. Moves come from row controls and dividers, so positions are relative
            /// to the sender; adding the slider offset cancels the panel's own motion, since when
            /// the panel moves by d the sender moves with it and its local coordinate changes by
            /// -d. There is no MouseUp handling: the first move without the left button after a
            /// drag performs the release.
            /// </summary>
            private void SmoothScrollBox_MouseMove(object sender, MouseEventArgs e)
            {
                Control someControl = sender as Control;
                // Records the hovered control only when it belongs to a row.
                if (someControl != _lastmouseovercontrol && slider.FindControlRow(someControl) != -1)
                    _lastmouseovercontrol = someControl;

                if (!_allowslidescrolling)
                    return;

                if (e.Button == MouseButtons.Left)//this is for sliding the scrolling control about
                {
                    Point hypotheticallocation = e.Location;
                    if (slider._scrolldirection == ScrollDirection.Vertical)
                    {
                        hypotheticallocation.Y = e.Y + slider.Location.Y;
                    }
                    else
                    {
                        hypotheticallocation.X = e.X + slider.Location.X;
                    }

                    // The first move with the button down only stores the start point.
                    if (_firstclickmousepos.X == -1)
                    {
                        _firstclickmousepos = hypotheticallocation;
                    }
                    else
                    {
                        SmoothScrollingObject top = slider.GetControl(0, 0);
                        SmoothScrollingObject bottom = slider.GetControl(slider.HighestRow() - 1, 0);
                        if (slider._scrolldirection == ScrollDirection.Vertical)
                        {
                            // Positive howfar means the mouse moved up, so the panel moves up and
                            // later rows come into view.
                            int howfar = _firstclickmousepos.Y - hypotheticallocation.Y;
                            // Moves under 5 px before a drag is underway are ignored, so a click
                            // with slight jitter still counts as a click.
                            if (!_slidescrollunderway && Math.Abs(howfar) < 5)
                                return;

                            _slidescrollunderway = true;
                            // The panel may follow the mouse while the first row's top is above
                            // the gap or the drag is upward, and the last row's end is below the
                            // window or the drag is downward. Otherwise it is pinned with the
                            // first row one gap below the top, or with the last row flush with the
                            // bottom.
                            if ((top.Location.Y - _scrollingbuffer + slider.Location.Y < 0 || howfar > 0) &&
                                (bottom.Location.Y + slider.Location.Y + bottom.Size.Height > this.Height || howfar < 0))
                            {
                                slider.Location = new Point(slider.Location.X, slider.Location.Y - howfar);

                            }
                            else if ((top.Location.Y + slider.Location.Y - _scrollingbuffer) > 0)
                            {
                                // Example: with the first row at slider Y 410 and a gap of 10, the
                                // panel goes to Y -400, putting that row at window Y 10.
                                slider.Location = new Point(slider.Location.X, 0 - top.Location.Y + _scrollingbuffer);

                            }
                            else if ((bottom.Location.Y + slider.Location.Y + bottom.Size.Height) < this.Height)
                            {
                                // Puts the end of the last row's first object exactly on the
                                // window's bottom edge.
                                slider.Location = new Point(slider.Location.X, this.Height - bottom.Location.Y - bottom.Size.Height);

                            }
                        }
                        else
                        {
                            int howfar = _firstclickmousepos.X - hypotheticallocation.X;
                            if (!_slidescrollunderway && Math.Abs(howfar) < 5)
                                return;

                            _slidescrollunderway = true;
                            if ((top.Location.X - _scrollingbuffer + slider.Location.X < 0 || howfar > 0) &&
                                (bottom.Location.X + slider.Location.X + bottom.Size.Width > this.Width || howfar < 0))
                            {
                                slider.Location = new Point(slider.Location.X - howfar, slider.Location.Y);
                            }
                            else if ((top.Location.X + slider.Location.X - _scrollingbuffer) > 0)
                            {
                                slider.Location = new Point(0 - top.Location.X + _scrollingbuffer, slider.Location.Y);
                            }
                            else if ((bottom.Location.X + slider.Location.X + bottom.Size.Width) < this.Width)
                            {
                                slider.Location = new Point(this.Width - bottom.Location.X - bottom.Size.Width, slider.Location.Y);
                            }
                        }
                        // The first row whose first object starts below the window's top edge
                        // becomes both the settled and the target top row, so a row partly
                        // scrolled off the top does not count.
                        for (int i = 0; i < slider.HighestRow(); i++)
                        {
                            if (slider._scrolldirection == ScrollDirection.Vertical)
                            {
                                if ((slider.GetControl(i, 0).Location.Y + slider.Location.Y) > 0)
                                {
                                    _topmostrow = i;
                                    _asynctopmostrow = i;
                                    break;
                                }
                            }
                            else if ((slider.GetControl(i, 0).Location.X + slider.Location.X) > 0)
                            {
                                _topmostrow = i;
                                _asynctopmostrow = i;
                                break;
                            }
                        }
                        // The current point becomes the reference for the next move, so each step
                        // moves the panel by the change since the previous event, not since the
                        // press.
                        _firstclickmousepos = hypotheticallocation;
                        _bufferchecked = false;
                        slider.Update();
                        this.HandleScrollEvent();
                    }
                }
                else
                {
                    if (!_bufferchecked)
                    {
                        // Snap: measures how far the row above the top row and the top row itself
                        // are from the window's top edge and animates to the nearer. Example: row
                        // 3 at window Y -60 and row 4 at 50 with a gap of 10: 50 is nearer, so the
                        // panel moves up 40 and row 4 rests at Y 10; had row 3 been at -30, the
                        // panel would move down 40 and row 3 would become the top row.
                        if (_usesnaptogrid)
                        {
                            int howfar = 0;
                            int direction = 1;
                            // Both distances start large so a side that is not measured loses the
                            // comparison; at row 0 only the row below is measured.
                            int distanceabove = 9999;
                            int distancebelow = 9999;
                            if (this.ScrollingDirection == ScrollDirection.Vertical)
                            {
                                if (_topmostrow != 0)
                                {
                                    distanceabove = Math.Abs(slider.GetControl(_topmostrow - 1, 0).Location.Y + slider.Location.Y);
                                }
                                if (_topmostrow <= slider.HighestRow())
                                {
                                    distancebelow = Math.Abs(slider.GetControl(_topmostrow, 0).Location.Y + slider.Location.Y);
                                }
                            }
                            else
                            {
                                if (_topmostrow != 0)
                                {
                                    distanceabove = Math.Abs(slider.GetControl(_topmostrow - 1, 0).Location.X + slider.Location.X);
                                }
                                if (_topmostrow <= slider.HighestRow())
                                {
                                    distancebelow = Math.Abs(slider.GetControl(_topmostrow, 0).Location.X + slider.Location.X);
                                }
                            }
                            if (distanceabove < distancebelow)
                            {
                                howfar = distanceabove + _scrollingbuffer;
                                direction = -1;
                                _topmostrow = _topmostrow - 1;
                                _asynctopmostrow = _asynctopmostrow - 1;
                            }
                            else
                            {
                                howfar = distancebelow - _scrollingbuffer;
                                direction = 1;
                            }
                            int amountmoved = 0;
                            // Integer division leaves a remainder moved in one final step: 33 px
                            // over 5 steps moves 6 px five times, then 3 px.
                            int amounttomove = howfar / _scrollingsteps;
                            for (int i = 0; i < _scrollingsteps; i++)
                            {
                                this.ScrollControl(direction, amounttomove);
                                amountmoved += amounttomove;
                                // This runs on the thread handling the mouse event, so
                                // ScrollControl moves the panel directly and each sleep holds that
                                // thread for _scrollingspeed ms.
                                Thread.Sleep(_scrollingspeed);
                            }
                            this.ScrollControl(direction, howfar - amountmoved);
                        }
                        // Drag state is cleared, the panel recentred with rendering, and both
                        // events raised with the current selection and top row, whether or not
                        // snapping ran.
                        _firstclickmousepos = new Point(-1, -1);
                        _slidescrollunderway = false;
                        _bufferchecked = true;
                        slider.CheckBuffers(true);
                        this.HandleClickEvent(this.SelectedRow);
                        this.HandleScrollEvent();
                    }
                }//End sliding control logic
            }
            /// <summary>
            /// Animates a scroll by scrollobject rows, a boxed int that is positive for later rows.
            /// The pixel distance is the sum of scrollingsize plus the gap of each row passed; it
            /// is moved in _scrollingsteps slices with a sleep between them, or, when more rows are
            /// crossed than there are steps, one slice per row with no sleep. Runs on a worker or
            /// the caller's thread; ScrollControl marshals each move.
            /// </summary>
            private void AsyncScroll(object scrollobject)
            {
                try
                {
                    _asyncscrolllock = true;
                    int direction = 1;
                    int showfar = (int)scrollobject;
                    int slicenumber = _scrollingsteps;
                    long spaceavail = 0;
                    int widthofslice = 0;
                    if (showfar > 0)
                        direction = 1;
                    else
                        direction = -1;
                    // Going forward the rows passed are top to top+n-1; going back they are top-1
                    // down to top-n. Example: top 2, distance 3, rows 100 px with a 10 px gap:
                    // rows 2, 3 and 4 give 330 px, and 5 steps move 66 px each.
                    for (int x = 0; x < Math.Abs(showfar); x++)
                    {
                        int rownum = _topmostrow + direction * x;
                        if (direction < 0)
                            rownum--;
                        if (rownum >= 0 && rownum < slider.HighestRow())
                            spaceavail += slider.GetControl(rownum, 0).scrollingsize + _scrollingbuffer;
                    }
                    widthofslice = (int)(spaceavail / _scrollingsteps);
                    int newscrollspeed = _scrollingspeed;
                    // With less than one pixel per step, slices become 1 px and their count is
                    // taken from the current top row's scrollingsize; the call after the loop then
                    // moves the difference between the total and what the slices covered.
                    if (widthofslice == 0)
                    {
                        widthofslice = 1;
                        slicenumber = slider.GetControl(_topmostrow, 0).scrollingsize;
                    }
                    else if (slicenumber < Math.Abs(showfar))
                    {
                        slicenumber = Math.Abs(showfar);
                        widthofslice = (int)(spaceavail / slicenumber);
                        newscrollspeed = 0;
                    }
                    // Counts pixels moved since the last recentring; past 30000 the slider is
                    // recentred without rendering and that slice skips its sleep.
                    int howmuchmin30kcounter = 0;
                    int maxwindowsize = this.Height;
                    if (slider._scrolldirection == ScrollDirection.Horizontal)
                        maxwindowsize = this.Width;

                    for (int i = 0; i < slicenumber; i++)
                    {

                        ScrollControl(direction, widthofslice);
                        howmuchmin30kcounter += widthofslice;
                        if (howmuchmin30kcounter > 30000)
                        {
                            if (i >= slicenumber)
                                CheckSliderBuffer(true);
                            else
                                CheckSliderBuffer(false);
                            howmuchmin30kcounter = 0;
                        }
                        else
                        {
                            Thread.Sleep(newscrollspeed);
                        }
                    }
                    // Moves the integer-division remainder: 331 px in 5 slices of 66 leaves 1.
                    this.ScrollControl(direction, (int)(spaceavail - widthofslice * slicenumber));
                    // The settled top row advances only now, clamped to a valid index; the final
                    // recentring also starts rendering for the rows now in view.
                    _topmostrow += showfar;
                    if (_topmostrow < 0)
                        _topmostrow = 0;
                    if (_topmostrow >= slider.HighestRow())
                        _topmostrow = slider.HighestRow() - 1;

                    CheckSliderBuffer(true);
                    this.HandleScrollEvent();
                }
                catch (Exception ex)
                {
                    LoggingHelper log = new LoggingHelper("SmoothScroller");
                    log.LogErr("Error in AsyncScroll. " + ex.Message + ex.StackTrace);
                }
                finally
                {
                    // Released even after an exception so later ScrollToRow calls are accepted
                    // again.
                    _asyncscrolllock = false;
                }
            }
            public delegate void ScrollBtnHandler(object obj, object scroll);
            /// <summary>
            /// Moves the slider by scrollamount pixels, upward or leftward when scrolldirection is
            /// positive. From another thread the call is posted to the slider's thread and the
            /// caller waits at most 50 ms for it, pacing the animation to the UI without waiting
            /// indefinitely on a busy UI thread.
            /// </summary>
            private void ScrollControl(object scrolldirection, object scrollamount)
            {
                System.ComponentModel.ISynchronizeInvoke me = this.slider;
                if (me.InvokeRequired)
                {
                    IAsyncResult handler = me.BeginInvoke(new ScrollBtnHandler(ScrollControl), new object[] { scrolldirection, scrollamount });
                    handler.AsyncWaitHandle.WaitOne(50);
                    return;
                }

                try
                {
                    int howfar = (int)scrollamount;
                    int direct = (int)scrolldirection;
                    if (direct > 0)
                    {
                        howfar = -howfar;
                    }
                    if (slider._scrolldirection == ScrollDirection.Vertical)
                        slider.Location = new Point(slider.Location.X, slider.Location.Y + howfar);
                    else
                        slider.Location = new Point(slider.Location.X + howfar, slider.Location.Y);
                    // Update repaints invalidated areas at once instead of waiting for the next
                    // paint message, so each slice is drawn.
                    slider.Update();
                }
                catch (Exception ex)
                {
                    LoggingHelper log = new LoggingHelper("SmoothScroller");
                    log.LogErr("Error in ScrollControl. " + ex.Message + ex.StackTrace);
                }
            }
            public delegate void CheckBuffersHandler(bool renderimages);
            /// <summary>
            /// Uses Invoke rather than BeginInvoke, so a worker waits until recentring, which moves
            /// every row, has finished before it moves the slider again.
            /// </summary>
            private void CheckSliderBuffer(bool renderimages)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new CheckBuffersHandler(CheckSliderBuffer), renderimages);
                    return;
                }

                this.slider.CheckBuffers(renderimages);
            }
            /// <summary>
            /// Reports _topmostrow, the settled row, not the target returned by GetTopRowNumber.
            /// </summary>
            private void HandleScrollEvent()
            {
                if (ScrollEvent != null)
                    ScrollEvent(_topmostrow);
            }
            private void HandleClickEvent(int row)
            {
                if (ClickEvent != null)
                    ClickEvent(row);
            }

            /// <summary>
            /// States of one render slot; a slot in ErrorState is not requested again until it is
            /// disposed back to InitState.
            /// </summary>
            private enum ImageRenderState
            {
                /// <summary>
                /// No image processing has been handled
                /// </summary>
                InitState = 0,
                /// <summary>
                /// A renderrequest has been made
                /// </summary>
                RenderinProgressState = 1,
                /// <summary>
                /// An image has been successfully made
                /// </summary>
                RenderedState = 2,
                /// <summary>
                /// An error has occured while trying to image a render
                /// </summary>
                ErrorState = -1
            }
            /// <summary>
            /// One cell of a row: a real control, a placeholder waiting for one, or a divider. It
            /// keeps its own location and size so a placeholder can be laid out and hit-tested
            /// without a control, and pushes the location onto the control whenever one is
            /// attached.
            /// </summary>
            private class SmoothScrollingObject
            {
                public enum ControlType
                {
                    /// <summary>
                    /// Divider line object; layout places it half a gap after its row, and
                    /// visibility, rendering and GetControlsInRow skip it.
                    /// </summary>
                    LineDivider = 0,
                    /// <summary>
                    /// Type is Control if it is a known, actively imaged control
                    /// </summary>
                    Control = 1,
                    /// <summary>
                    /// Type is PlaceHolder if it is an unknown non-imaged control
                    /// </summary>
                    PlaceHolder = 2,
                    /// <summary>
                    /// Type is Temporary if it is a known, actively imaged control, but one which we want to destroy/delete after it has been moved offscreen
                    /// </summary>
                    TemporaryControl = 3
                }
                private Control _control;
                private ScrollDirection _scrolldirection;
                private Point _location;
                private Size _size;
                public Control control
                {
                    // Attaching a control moves it to the stored location and takes its size;
                    // assigning null leaves the stored size unchanged.
                    set
                    {
                        _control = value;
                        if (_control != null)
                        {
                            _control.Location = _location;
                            this.Size = _control.Size;
                        }
                    }
                    get
                    {
                        return _control;
                    }
                }
                public ScrollDirection Scrolldirection
                {
                    set
                    {
                        _scrolldirection = value;
                    }
                    get
                    {
                        return _scrolldirection;
                    }
                }
                public Point Location
                {
                    // Moving the object moves its control too, which is how layout and recentring
                    // reposition real controls.
                    set
                    {
                        _location = value;
                        if (_control != null)
                            _control.Location = _location;
                    }
                    get
                    {
                        return _location;
                    }
                }
                public Size Size
                {
                    set
                    {
                        _size = value;
                    }
                    get
                    {
                        return _size;
                    }
                }
                /// <summary>
                /// Extent along the scroll axis, taken from the control or the sample control when
                /// the object is made.
                /// </summary>
                public int scrollingsize;
                public ControlType type = ControlType.Control;
                public IProvideScrollingControls Iprovidecontrols;
                /// <summary>
                /// Number the provider uses to identify this item; dividers keep -1.
                /// </summary>
                public int controlcookie = -1;
                /// <summary>
                /// Key of this object's render requests in the shared queue, -1 until assigned;
                /// divider objects keep -1 and CancelAllRenderRequests skips them.
                /// </summary>
                public long UniqueID = -1;
                public IProvideIRenderables Irenderimages;
                public RenderedImages renderedImages;
            }
            private class ImageandState
            {
                public ImageandState()
                {
                    state = ImageRenderState.InitState;
                    image = null;
                }
                public Image image;
                public ImageRenderState state;
            }
            /// <summary>
            /// Per-object render slots, one per render the provider reports. Init must run before
            /// any other member, since the list is null until then. A slot moves from Init to in
            /// progress to rendered or error; disposing it returns it to Init so it will be
            /// requested again.
            /// </summary>
            private class RenderedImages
            {
                private List<ImageandState> images;
                public bool visible;
                public void Init(int size)
                {
                    images = new List<ImageandState>();
                    for (int i = 0; i < size; i++)
                    {
                        images.Add(new ImageandState());
                    }

                }
                /// <summary>
                /// An index at or past the slot count is ignored; the index must not be negative.
                /// </summary>
                public void DisposeImage(int index)
                {
                    if ((images.Count > index) && images[index] != null)
                    {
                        if (images[index].image != null)
                        {
                            images[index].image.Dispose();
                            images[index].image = null;
                        }
                        images[index].state = ImageRenderState.InitState;
                    }
                }
                public void DisposeAllImages()
                {
                    for (int i = 0; i < images.Count; i++)
                        DisposeImage(i);
                }
                /// <summary>
                /// Takes ownership of img: the slot's previous image is disposed first, and this
                /// one is disposed later by DisposeImage.
                /// </summary>
                public void SaveImage(int index, Image img)
                {
                    if (images.Count > index)
                    {
                        DisposeImage(index);
                        images[index].image = img;
                        images[index].state = ImageRenderState.RenderedState;
                    }
                }
                /// <summary>
                /// Only slots still waiting for a result go back to Init; rendered or failed slots
                /// keep their state.
                /// </summary>
                public void ResetRenderinProgress(int index)
                {
                    if ((images.Count > index) && images[index] != null && images[index].state == ImageRenderState.RenderinProgressState)
                    {
                        images[index].state = ImageRenderState.InitState;

                    }
                }
                public void MarkRenderinProgress(int index)
                {
                    if ((images.Count > index) && images[index] != null)
                    {
                        images[index].state = ImageRenderState.RenderinProgressState;
                    }
                }
                public void MarkRenderError(int index)
                {
                    if ((images.Count > index) && images[index] != null)
                    {
                        images[index].state = ImageRenderState.ErrorState;
                    }
                }
                public int ImageCount()
                {
                    return images.Count;
                }
                /// <summary>
                /// Invisible objects never ask for renders; otherwise the lowest slot still in Init
                /// is next, so one object's renders are requested in slot order.
                /// </summary>
                public int GetNextNeededRenderIndex()
                {
                    int renderindex = -1;
                    if (!visible)
                        return renderindex;
                    for (int i = 0; i < images.Count; i++)
                    {
                        if (images[i] != null && images[i].state == ImageRenderState.InitState)
                        {
                            renderindex = i;
                            break;
                        }
                    }
                    return renderindex;
                }
            }
            /// <summary>
            /// Render request that remembers which object and slot it serves. Its key is the
            /// object's UniqueID as text, so deleting that key removes every pending request of the
            /// object at once.
            /// </summary>
            private class SmoothScrollerRenderRequest : RenderRequest
            {
                public SmoothScrollingObject smoothscrollingobject;
                public int rendernum;
                public SmoothScrollerRenderRequest(
                    SmoothScrollingObject obj,
                    int rendernumber,
                    IRenderable irenderable,
                    RenderRequest.RenderDoneHandler handler,
                    uint size)
                    : base(obj.UniqueID.ToString(), irenderable, handler, size, ImageSize.Thumbnail)
                {
                    smoothscrollingobject = obj;
                    rendernum = rendernumber;
                }
                /// <summary>
                /// True while the request still counts toward the slider's outstanding total; the
                /// first ImaRenderDone call clears it so the marshalled second call does not count
                /// it again.
                /// </summary>
                public bool decrementRequired;
            }
            /// <summary>
            /// Panel that holds and lays out every row, recentres itself, swaps placeholders for
            /// provider controls and drives image rendering.
            /// </summary>
            private class SlidableControl : BorderPanel, ITopLevelKioskWindow
            {
                public delegate void RenderDoneHandler(RenderRequest req, RenderDoneEventArgs renderInfo);

                /// <summary>
                /// -1 until the first ID is drawn, which seeds the counter from
                /// DateTime.Now.ToBinary(); later IDs count up from there.
                /// </summary>
                private static long _nextUniqueID = -1;

                private int _horizontalbuffer = 10;
                private int _verticalbuffer = 10;
                /// <summary>
                /// Sum of row extents plus gaps from the last full layout; NumofVisibleControls
                /// divides it by the row count to get an average row.
                /// </summary>
                private int _totalheightofallcontrols;
                public ScrollDirection _scrolldirection = ScrollDirection.Vertical;
                private BorderPanel _selector;
                private bool _showselection = false;
                private bool _allowdeselection = true;
                private int _selectedrow = -1;
                private List<List<SmoothScrollingObject>> _elements;
                /// <summary>
                /// Owning window, assigned by UsePsuedoRows; used to release control handlers and
                /// to fill placeholders through its AddControls.
                /// </summary>
                public SmoothScrollBox.SmoothScrollBoxWindow _parent;
                /// <summary>
                /// Requests added to the render queue and not yet reported done; RenderImage stops
                /// queueing at the provider's limit. Guarded by the lock below because completions
                /// arrive from the render side.
                /// </summary>
                private int _numOutstandingRenders;
                private Object _numOutstandingRendersLock = new Object();
                private LoggingHelper _log = new LoggingHelper("SmoothScrollBox.SlidableControl");
                

                /// <summary>
                /// The selector is a hidden highlight panel placed at the front of the z-order,
                /// with its clicks and mouse moves handled here. ResetControlList then creates the
                /// empty row list.
                /// </summary>
                public SlidableControl()
                {
                    this.OverlappedPeers = new Control[0];
                    this.DoubleBuffered = true;
                    this.SetStyle(
                        ControlStyles.UserPaint |
                        ControlStyles.SupportsTransparentBackColor |
                        ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.OptimizedDoubleBuffer,
                        true);

                    _selector = new BorderPanel();
                    _selector.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldCyan";
                    // imgRowHighlighter
                    _selector.Location = new System.Drawing.Point(5, 5);
                    _selector.Name = "imgRowHighlighter";
                    _selector.Size = new System.Drawing.Size(100, 20);
                    _selector.TabIndex = 411;
                    _selector.Visible = false;
                    _selector.Click += new EventHandler(this._selector_Click);
                    _selector.MouseMove += new MouseEventHandler(this._selector_MouseMove);
                    this.Controls.Add(_selector);
                    this.Controls.SetChildIndex(_selector, 0);

                    lock (_numOutstandingRendersLock)
                    {
                        _numOutstandingRenders = 0;
                    }
                    ResetControlList(true);
                }
                /// <summary>
                /// Disposes the background image and the selector along with the panel.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                    if (disposing)
                    {
                        if (this.BackgroundImage != null)
                        {
                            this.BackgroundImage.Dispose();
                            this.BackgroundImage = null;
                        }
                        if (_selector != null)
                        {
                            _selector.Dispose();
                            _selector = null;
                        }
                    }
                    base.Dispose(disposing);
                }
                /// <summary>
                /// Returns the panel to the origin, cancels renders and detaches every object's
                /// control: click handlers, transparency subscriptions, panel membership and stored
                /// images, disposing the control too when asked. A fresh empty list replaces the
                /// old one even if the loop fails part way.
                /// </summary>
                public void ResetControlList(bool dispose)
                {
                    this.Location = new Point(0, 0);
                    CancelAllRenderRequests();
                    try
                    {
                        if (_elements != null)
                        {
                            for (int i = 0; i < _elements.Count; i++)
                            {
                                for (int j = 0; j < _elements[i].Count; j++)
                                {
                                    Control con = _elements[i][j].control;
                                    if (_parent != null)
                                    {
                                        _parent.ReleaseControlConnections(con);
                                    }
                                    ITransparentControl3 tcon = con as ITransparentControl3;
                                    if (tcon != null)
                                    {
                                        if (_selector != null)
                                        {
                                            _selector.ImageChanged -= tcon.UnderlyingImageChangedHandler;
                                        }
                                        this.ImageChanged -= tcon.UnderlyingImageChangedHandler;
                                    }
                                    if (con != null)
                                    {
                                        this.Controls.Remove(con);
                                        if (_elements[i][j].renderedImages != null)
                                        {
                                            _elements[i][j].renderedImages.DisposeAllImages();
                                        }
                                        _elements[i][j].renderedImages = null;
                                        if (dispose)
                                        {
                                            con.Dispose();
                                            con = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Exception occurred while resetting the control list. {0}", e.ToString());
                    }
                    _elements = new List<List<SmoothScrollingObject>>();
                }
                /// <summary>
                /// Keeps the viewport in the panel's middle: when the panel's offset leaves the
                /// band from -1/5 to -3/5 of its own length, it slides back to -2/5. Example: a
                /// 1000 px panel at Y -150 is outside the band and slides by -250 to Y -400.
                /// </summary>
                public void CheckBuffers(bool renderimages)
                {
                    if (_elements == null || _elements.Count == 0)
                        return;
                    try
                    {

                        int currentlocation = 0;
                        int windowsize = 0;
                        if (_scrolldirection == ScrollDirection.Vertical)
                        {
                            currentlocation = this.Location.Y;
                            windowsize = this.Height;
                        }
                        else
                        {
                            currentlocation = this.Location.X;
                            windowsize = this.Width;
                        }
                        if (currentlocation > -windowsize / 5 || currentlocation < -windowsize * 3 / 5)
                        {
                            SlideBackground(-windowsize * 2 / 5 - currentlocation, renderimages);
                        }
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Error occurred while checking buffers. {0}", e.ToString());
                    }
                }
                /// <summary>
                /// Moves the panel by howfar and every row object by -howfar, so nothing moves on
                /// screen while the panel regains room on both sides. Pending renders are cancelled
                /// first because every object's visibility is rechecked here and rendering then
                /// restarts for what is in view.
                /// </summary>
                private void SlideBackground(int howfar, bool renderimages)
                {
                    CancelAllRenderRequests();
                    try
                    {
                        if (_scrolldirection == ScrollDirection.Vertical)
                            this.Location = new Point(this.Location.X, this.Location.Y + howfar);
                        else
                            this.Location = new Point(this.Location.X + howfar, this.Location.Y);
                        for (int i = 0; i < _elements.Count; i++)
                        {
                            for (int j = 0; j < _elements[i].Count; j++)
                            {
                                if (_scrolldirection == ScrollDirection.Vertical)
                                {
                                    _elements[i][j].Location = new Point(_elements[i][j].Location.X, _elements[i][j].Location.Y - howfar);
                                }
                                else
                                {
                                    _elements[i][j].Location = new Point(_elements[i][j].Location.X - howfar, _elements[i][j].Location.Y);
                                }
                                CheckVisibility(i, j, renderimages);
                            }
                        }
                        // With no selection, row 0 is selected first; the selector is then shifted
                        // like the rows.
                        if (SelectedRow == -1)
                            SelectedRow = 0;
                        if (_scrolldirection == ScrollDirection.Vertical)
                        {
                            _selector.Location = new Point(_selector.Location.X, _selector.Location.Y - howfar);
                        }
                        else
                        {
                            _selector.Location = new Point(_selector.Location.X - howfar, _selector.Location.Y);
                        }

                        if (renderimages)
                        {
                            SmoothScrollingObject objtorender = FindNextRender();
                            RenderImage(objtorender);
                        }
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Exception occurred while sliding the background. {0}", e.ToString());
                    }
                }
                /// <summary>
                /// Inserts a new row, or for placeholder replacement keeps the existing one, and
                /// makes the controls children of the panel. Inserting at row 0 puts the first
                /// object at the buffer corner, which RefreshControl uses as the anchor for the
                /// whole layout.
                /// </summary>
                public void AddControl(List<SmoothScrollingObject> elements, int row, bool placeholderreplacement)
                {
                    try
                    {
                        if (row == 0 && !placeholderreplacement)
                            elements[0].Location = new Point(_horizontalbuffer, _verticalbuffer);
                        if (!placeholderreplacement)
                            _elements.Insert(row, elements);
                        for (int i = 0; i < elements.Count; i++)
                        {
                            ITransparentControl3 tcon = elements[i].control as ITransparentControl3;
                            if (tcon != null)
                            {
                                // Transparent controls list the selector as overlapping and
                                // subscribe to the selector's and panel's image changes, so they
                                // are told when what lies behind them changes.
                                tcon.OverlappedPeers = new Control[] { _selector };
                                _selector.ImageChanged += tcon.UnderlyingImageChangedHandler;
                                this.ImageChanged += tcon.UnderlyingImageChangedHandler;
                            }
                            this.Controls.Add(elements[i].control);
                            if (elements[i].type != SmoothScrollingObject.ControlType.LineDivider)
                            {
                                // Each new control goes to the front, then CheckLineDividersOnTop
                                // brings every divider in front of them.
                                this.Controls.SetChildIndex(elements[i].control, 0);
                            }
                        }
                        CheckLineDividersOnTop();
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Exception occurred while adding a control. {0}", e.ToString());
                    }
                }
                /// <summary>
                /// Brings every divider of every row to the front; run after each AddControl
                /// because new controls are put in front of the dividers.
                /// </summary>
                private void CheckLineDividersOnTop()
                {
                    try
                    {
                        for (int i = 0; i < _elements.Count; i++)
                        {
                            for (int j = 0; j < _elements[i].Count; j++)
                            {
                                if (_elements[i][j].type == SmoothScrollingObject.ControlType.LineDivider)
                                {
                                    this.Controls.SetChildIndex(_elements[i][j].control, 0);
                                }
                            }
                        }
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Exception occurred while checking line dividers. {0}", e.ToString());
                    }
                }
                /// <summary>
                /// Out-of-range input or an absent list is ignored. The row's controls leave the
                /// panel and are disposed when asked, then the remaining rows are laid out again.
                /// </summary>
                public void RemoveRow(int rownum, bool dispose)
                {
                    if (rownum < 0 || _elements == null || rownum >= _elements.Count)
                        return;
                    List<SmoothScrollingObject> elements = _elements[rownum];
                    _elements.RemoveAt(rownum);
                    for (int i = 0; i < elements.Count; i++)
                    {
                        this.Controls.Remove(elements[i].control);
                        if (dispose && elements[i].control != null)
                        {
                            elements[i].control.Dispose();
                            elements[i].control = null;
                        }
                    }
                    RefreshControl();
                }
                /// <summary>
                /// Linear scan of all rows; -1 for null, an empty list or a control held in no row.
                /// </summary>
                public int FindControlRow(Control con)
                {
                    int row = -1;
                    if (con == null || _elements == null || _elements.Count == 0)
                        return row;

                    for (int i = 0; i < _elements.Count; i++)
                    {
                        for (int j = 0; j < _elements[i].Count; j++)
                        {
                            if (con == _elements[i][j].control)
                            {
                                row = i;
                                break;
                            }
                        }
                        if (row != -1)
                            break;
                    }
                    return row;
                }
                /// <summary>
                /// Returns null for any index outside the list instead of throwing.
                /// </summary>
                public SmoothScrollingObject GetControl(int row, int column)
                {
                    if (row < 0 || row >= _elements.Count || column < 0 || column >= _elements[row].Count || _elements[row][column] == null)
                        return null;
                    return _elements[row][column];
                }
                /// <summary>
                /// Inserts totalnumofpsuedorows rows of numcontrolsperrow placeholders sized like
                /// samplecontrol. Cookies start at 0 on each call and run across all new rows, so
                /// with 3 rows of 2 they are 0 to 5 and row 1 holds 2 and 3; these are the numbers
                /// later passed to the provider's GetControl.
                /// </summary>
                public void UsePsuedoRows(int location, int totalnumofpsuedorows, int numcontrolsperrow, Control samplecontrol, IProvideScrollingControls controlprovider, SmoothScrollBoxWindow window, IProvideIRenderables Irender)
                {
                    try
                    {
                        _parent = window;
                        bool dothisafterwards = false;
                        if (_elements.Count == 0)
                            dothisafterwards = true;
                        int globalcounter = 0;
                        for (int i = 0; i < totalnumofpsuedorows; i++)
                        {
                            List<SmoothScrollingObject> somecontrols = new List<SmoothScrollingObject>();
                            for (int j = 0; j < numcontrolsperrow; j++)
                            {
                                SmoothScrollingObject go = new SmoothScrollingObject();
                                go.Size = samplecontrol.Size;
                                go.type = SmoothScrollingObject.ControlType.PlaceHolder;
                                go.Iprovidecontrols = controlprovider;
                                go.controlcookie = globalcounter;
                                go.Irenderimages = Irender;
                                go.UniqueID = NextUniqueID;
                                globalcounter++;
                                if (_scrolldirection == ScrollDirection.Vertical)
                                    go.scrollingsize = samplecontrol.Height;
                                else
                                    go.scrollingsize = samplecontrol.Width;
                                somecontrols.Add(go);
                            }
                            _elements.Insert(location + i, somecontrols);
                        }
                        // An empty list had no anchor, so the first placeholder is put at the
                        // buffer corner before layout.
                        if (dothisafterwards)
                            _elements[0][0].Location = new Point(_horizontalbuffer, _verticalbuffer);
                        // Layout without visibility checks or rendering; the calling window runs
                        // the full pass afterwards.
                        RefreshControl(false);
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Exception occurred while adding psuedorows. {0}", e.ToString());
                    }
                }
                public static long UniqueIdentifierSeed
                {
                    get
                    {
                        DateTime d = DateTime.Now;
                        return d.ToBinary();
                    }
                }
                public static long NextUniqueID
                {
                    get
                    {
                        if (_nextUniqueID == -1)
                            _nextUniqueID = UniqueIdentifierSeed;
                        // Each call returns one more than the previous one.
                        _nextUniqueID++;
                        return _nextUniqueID;
                    }
                }
                /// <summary>
                /// Row count, not the last index; 0 before the list exists.
                /// </summary>
                public int HighestRow()
                {
                    if (_elements != null)
                        return _elements.Count;
                    return 0;
                }
                public int HighestColumn(int row)
                {
                    if (_elements != null && row >= 0 && row < _elements.Count)
                        return _elements[row].Count;
                    return 0;
                }
                /// <summary>
                /// Window length divided by the average row extent. Example: 20 rows totalling 2200
                /// px average 110, so a 500 px window shows 4. If the average rounds to 0 the
                /// division throws and is swallowed, and like any 0 result it becomes 1.
                /// </summary>
                public int NumofVisibleControls(int sizeofwindow)
                {
                    int visiblecontrols = 0;
                    if (0 < _totalheightofallcontrols && 0 < _elements.Count)
                    {
                        try
                        {
                            visiblecontrols = sizeofwindow / (_totalheightofallcontrols / _elements.Count);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (visiblecontrols == 0)
                        visiblecontrols = 1;
                    return visiblecontrols;
                }
                /// <summary>
                /// Walks up from the last row adding each row's largest scrollingsize plus the row
                /// gap until the next row would reach windowheight. Example: ten rows of 100 px, a
                /// 10 px gap and a 500 px window: rows 9 to 6 take 440, row 5 would make 550, so 6
                /// is returned. If every row fits the loop ends at -1 and 0 is returned.
                /// </summary>
                public int NumofVerticalScrollbarSteps(int windowheight)
                {
                    int gotoheight = 0;
                    int i = HighestRow() - 1;
                    for (; i >= 0; i--)
                    {
                        int maxheight = 0;

                        foreach (SmoothScrollingObject control in _elements[i])
                        {
                            if (control.scrollingsize > maxheight)
                                maxheight = control.scrollingsize;
                        }
                        maxheight += _verticalbuffer;
                        if ((gotoheight + maxheight) >= windowheight)
                        {
                            i++;
                            break;
                        }
                        else
                            gotoheight += maxheight;
                    }
                    return Math.Max(0, i);
                }
                public string SelectorImageKey
                {
                    get { return _selector.DatabaseKey; }
                    set { _selector.DatabaseKey = value; }
                }
                public bool ShowSelector
                {
                    get { return _showselection; }
                    // Showing the selector with nothing selected selects row 0, which also
                    // positions it.
                    set
                    {
                        _selector.Visible = value;
                        _showselection = value;
                        if (value && _selectedrow == -1)
                            SelectedRow = 0;
                    }
                }
                public bool AllowDeselection
                {
                    get { return _allowdeselection; }
                    set { _allowdeselection = value; }
                }
                /// <summary>
                /// Values outside the rows are ignored without error. The box is sized around the
                /// row's first object, reaching a quarter gap before it and a quarter gap after.
                /// Example: buffers of 10 and a row at Y 120 with scrollingsize 100 give a box at
                /// (2, 118) that is the panel width minus 5 wide and 105 high.
                /// </summary>
                public int SelectedRow
                {
                    get { return _selectedrow; }
                    set
                    {
                        try
                        {
                            if (value >= 0 && value < _elements.Count)
                            {
                                _selectedrow = value;
                                if (_showselection)
                                    _selector.Visible = true;
                                if (_scrolldirection == ScrollDirection.Vertical)
                                {
                                    _selector.Size = new Size(this.Width - _horizontalbuffer / 2, _elements[value][0].scrollingsize + _verticalbuffer / 2);
                                    _selector.Location = new Point(_horizontalbuffer / 4, _elements[value][0].Location.Y - _verticalbuffer / 4);
                                }
                                else
                                {
                                    _selector.Size = new Size(_elements[value][0].scrollingsize + _horizontalbuffer / 2, this.Height - _verticalbuffer / 2);
                                    _selector.Location = new Point(_elements[value][0].Location.X - _horizontalbuffer / 4, _verticalbuffer / 4);
                                }
                            }
                        }
                        catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                        {
                            _log.LogErr("Exception occurred while selecting a row. {0}", e.ToString());
                        }
                    }
                }
                /// <summary>
                /// Mouse moves over the selector are raised as moves on the panel itself, with
                /// coordinates shifted from selector space to panel space.
                /// </summary>
                private void _selector_MouseMove(object sender, MouseEventArgs e)
                {
                    MouseEventArgs newmousepos = new MouseEventArgs(e.Button, e.Clicks, _selector.Location.X + e.X, _selector.Location.Y + e.Y, e.Delta);
                    this.OnMouseMove(newmousepos);
                }
                /// <summary>
                /// Clicking the selector hides it when deselection is allowed; the selected row
                /// number is kept.
                /// </summary>
                private void _selector_Click(object sender, EventArgs e)
                {
                    if (_allowdeselection)
                        _selector.Visible = false;
                }
                /// <summary>
                /// Also moves the anchor object's X to the new value; in horizontal scrolling that
                /// X is where layout starts, so the rows return to their first position at the next
                /// layout. Errors are swallowed.
                /// </summary>
                public int HorizontalBuffer
                {
                    get { return _horizontalbuffer; }
                    set
                    {
                        _horizontalbuffer = value;
                        try
                        {
                            if (_elements != null && _elements.Count > 0 && _elements[0] != null && _elements[0][0] != null)
                                _elements[0][0].Location = new Point(value, _elements[0][0].Location.Y);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                /// <summary>
                /// Also moves the anchor object's Y to the new value; in vertical scrolling layout
                /// starts from that Y, so the rows return to their first position at the next
                /// layout.
                /// </summary>
                public int VerticalBuffer
                {
                    get { return _verticalbuffer; }
                    set
                    {
                        _verticalbuffer = value;
                        try
                        {
                            if (_elements != null && _elements.Count > 0 && _elements[0] != null && _elements[0][0] != null)
                                _elements[0][0].Location = new Point(_elements[0][0].Location.X, value);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                /// <summary>
                /// Full layout including visibility checks and rendering.
                /// </summary>
                public void RefreshControl()
                {
                    RefreshControl(true);
                }
                /// <summary>
                /// Lays every row out from the anchor, the first object's position along the scroll
                /// axis, so the current offset inside the panel is kept. Objects in a row sit side
                /// by side one gap apart; each row advances by its first object's size plus the row
                /// gap. Example: anchor Y 10, gaps of 10, rows 100 high with two 150 px controls:
                /// row 0 at (10,10) and (170,10), its divider at Y 115, row 1 at Y 120.
                /// </summary>
                public void RefreshControl(bool checkvisibility)
                {
                    if (_elements == null || _elements.Count == 0)
                        return;
                    try
                    {

                        _totalheightofallcontrols = 0;
                        int leftsofar = 0;
                        int topsofar = 0;
                        int bufferbetweenfields = 0;
                        int bufferbetweenrows = 0;
                        if (_scrolldirection == ScrollDirection.Vertical)
                        {
                            leftsofar = _horizontalbuffer;
                            topsofar = _elements[0][0].Location.Y;
                            bufferbetweenfields = _horizontalbuffer;
                            bufferbetweenrows = _verticalbuffer;
                        }
                        else
                        {
                            leftsofar = _verticalbuffer;
                            topsofar = _elements[0][0].Location.X;
                            bufferbetweenfields = _verticalbuffer;
                            bufferbetweenrows = _horizontalbuffer;
                        }
                        for (int i = 0; i < _elements.Count; i++)
                        {
                            for (int j = 0; j < _elements[i].Count; j++)
                            {
                                // Visibility is judged from the object's position before this pass
                                // moves it.
                                if (checkvisibility)
                                    CheckVisibility(i, j, true);
                                if (_elements[i][j].type != SmoothScrollingObject.ControlType.LineDivider)
                                {
                                    if (_scrolldirection == ScrollDirection.Vertical)
                                    {
                                        _elements[i][j].Location = new Point(leftsofar, topsofar);
                                        leftsofar = leftsofar + _elements[i][j].Size.Width + bufferbetweenfields;
                                    }
                                    else
                                    {
                                        _elements[i][j].Location = new Point(topsofar, leftsofar);
                                        leftsofar = leftsofar + _elements[i][j].Size.Height + bufferbetweenfields;
                                    }
                                }
                                else
                                {
                                    if (_scrolldirection == ScrollDirection.Vertical)
                                        _elements[i][j].Location = new Point(0, topsofar + _elements[i][0].scrollingsize + bufferbetweenrows / 2);
                                    else
                                        _elements[i][j].Location = new Point(topsofar + _elements[i][0].scrollingsize + bufferbetweenrows / 2, 0);
                                }
                            }
                            if (_scrolldirection == ScrollDirection.Vertical)
                            {
                                topsofar = topsofar + bufferbetweenrows + _elements[i][0].Size.Height;
                                leftsofar = _horizontalbuffer;
                                // The total adds scrollingsize plus the scroll-axis gap per row,
                                // matching the row advance when the first object's size equals its
                                // scrollingsize.
                                _totalheightofallcontrols += _elements[i][0].scrollingsize + _verticalbuffer;
                            }
                            else
                            {
                                topsofar = topsofar + bufferbetweenrows + _elements[i][0].Size.Width;
                                leftsofar = _verticalbuffer;
                                _totalheightofallcontrols += _elements[i][0].scrollingsize + _horizontalbuffer;
                            }


                        }
                        // Starts one render; each completion chains the next through
                        // FindNextRender.
                        if (checkvisibility)
                        {
                            RenderImage(FindNextRender());

                        }
                    }
                    catch (Exception e) // We should really be preventing exceptions from ever be thrown, but we can't quite guarantee it 
                    {
                        _log.LogErr("Exception occurring while refreshing the control. {0}", e.ToString());
                    }
                }
                /// <summary>
                /// Judges one object by its position in the panel, not the window. Outside 0..panel
                /// length, a temporary control turns back into a placeholder, its control is
                /// detached and returned to the provider, and its queued renders and stored images
                /// are dropped. Inside, a placeholder's row is filled from the provider through the
                /// owning window, and an object with render slots becomes visible when renderimages
                /// is set.
                /// </summary>
                private void CheckVisibility(int row, int column, bool renderimages)
                {
                    SmoothScrollingObject sc = _elements[row][column];
                    if (sc.type == SmoothScrollingObject.ControlType.LineDivider)
                        return;
                    if (_scrolldirection == ScrollDirection.Vertical)
                    {
                        if (sc.Location.Y < 0 || sc.Location.Y > this.Height)
                        {
                            if (sc.type == SmoothScrollingObject.ControlType.TemporaryControl)
                            {
                                sc.type = SmoothScrollingObject.ControlType.PlaceHolder;
                                if (sc.control != null)
                                {
                                    lock (sc.control)
                                    {
                                        if (this.Controls.Contains(sc.control))
                                        {
                                            this.Controls.Remove(sc.control);
                                            if (_parent != null)
                                            {
                                                _parent.ReleaseControlConnections(sc.control);
                                            }
                                        }
                                        ITransparentControl3 tcon = sc.control as ITransparentControl3;
                                        if (tcon != null)
                                        {
                                            if (_selector != null)
                                            {
                                                _selector.ImageChanged -= tcon.UnderlyingImageChangedHandler;
                                            }
                                            this.ImageChanged -= tcon.UnderlyingImageChangedHandler;
                                        }
                                        // The provider gets the control and its cookie back; the
                                        // object keeps the reference until the next fill replaces
                                        // it.
                                        sc.Iprovidecontrols.DoneWithControl(sc.control, sc.controlcookie);
                                    }
                                }
                            }
                            // Deleting by UniqueID drops every queued render of the object;
                            // DisposeAllImages returns its slots to Init so they are requested
                            // again once it is back in view.
                            if (GetRenderQueue() != null)
                                GetRenderQueue().Delete(sc.UniqueID.ToString());
                            if (sc.renderedImages != null)
                            {
                                sc.renderedImages.DisposeAllImages();
                                sc.renderedImages.visible = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                if (sc.type == SmoothScrollingObject.ControlType.PlaceHolder)
                                {
                                    ArrayList al = new ArrayList();
                                    // Gathers one control per column for the whole row, asking the
                                    // provider with each column's cookie.
                                    for (int i = 0; i < HighestColumn(row); i++)
                                    {
                                        if (sc.type == SmoothScrollingObject.ControlType.PlaceHolder)
                                        {
                                            SmoothScrollingObject thatsc = _elements[row][column + i];
                                            try
                                            {
                                                al.Add(thatsc.Iprovidecontrols.GetControl(thatsc.controlcookie));
                                            }
                                            catch (Exception) { } // This can happen if the provider doesn't have a control for us, we might be returned a null

                                        }
                                    }
                                    // Replacement goes through the window so the controls get the
                                    // same handlers and render slots as directly added ones.
                                    _parent.AddControls(al, row, true, sc.Irenderimages);
                                }
                            }
                            catch (Exception) { }//this will only happen if the window whenever we were are scrolling through is directly into the middle of the html rendering or just after it, OR we're using psuedoControls, so just ignore it
                            // Only visible objects are offered work by FindNextRender.
                            if (sc.Irenderimages != null && sc.renderedImages != null && renderimages)
                            {
                                sc.renderedImages.visible = true;
                            }
                        }
                    }
                    else
                    {
                        // Same handling as the vertical branch, using X and the panel width.
                        if (sc.Location.X < 0 || sc.Location.X > this.Width)
                        {
                            if (sc.type == SmoothScrollingObject.ControlType.TemporaryControl)
                            {
                                sc.type = SmoothScrollingObject.ControlType.PlaceHolder;
                                if (sc.control != null)
                                {
                                    lock (sc.control)
                                    {
                                        if (this.Controls.Contains(sc.control))
                                        {
                                            this.Controls.Remove(sc.control);
                                            if (_parent != null)
                                            {
                                                _parent.ReleaseControlConnections(sc.control);
                                            }
                                        }
                                        ITransparentControl3 tcon = sc.control as ITransparentControl3;
                                        if (tcon != null)
                                        {
                                            if (_selector != null)
                                            {
                                                _selector.ImageChanged -= tcon.UnderlyingImageChangedHandler;
                                            }
                                            this.ImageChanged -= tcon.UnderlyingImageChangedHandler;
                                        }
                                        sc.Iprovidecontrols.DoneWithControl(sc.control, sc.controlcookie);
                                    }
                                }
                            }
                            if (GetRenderQueue() != null)
                                GetRenderQueue().Delete(sc.UniqueID.ToString());
                            if (sc.renderedImages != null)
                            {
                                sc.renderedImages.DisposeAllImages();
                                sc.renderedImages.visible = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                if (sc.type == SmoothScrollingObject.ControlType.PlaceHolder)
                                {
                                    ArrayList al = new ArrayList();
                                    for (int i = 0; i < HighestColumn(row); i++)
                                    {
                                        if (sc.type == SmoothScrollingObject.ControlType.PlaceHolder)
                                        {
                                            SmoothScrollingObject thatsc = _elements[row][column + i];

                                            try
                                            {
                                                al.Add(thatsc.Iprovidecontrols.GetControl(thatsc.controlcookie));
                                            }
                                            catch (Exception) { } // This can happen if the provider doesn't have a control for us, we might be returned a null
                                        }
                                    }
                                    _parent.AddControls(al, row, true, sc.Irenderimages);
                                }
                            }
                            catch (Exception) { }//this will only happen if the window whenever we were are scrolling through is directly into the middle of the html rendering or just after it, so just ignore it
                            if (sc.Irenderimages != null && sc.renderedImages != null && renderimages)
                            {
                                sc.renderedImages.visible = true;
                            }
                        }
                    }
                }
                /// <summary>
                /// Requests the lowest slot of obj still in Init. A null object, or one with no
                /// slot still needed, does nothing; an object without render slots is passed on
                /// with slot 0.
                /// </summary>
                private void RenderImage(SmoothScrollingObject obj)
                {

                    int rendernum = 0; ;
                    if (obj == null)
                        return;
                    if (obj.renderedImages != null)
                        rendernum = obj.renderedImages.GetNextNeededRenderIndex();
                    if (rendernum == -1)
                        return;

                    RenderImage(obj, rendernum);
                }
                /// <summary>
                /// Queues one request unless the outstanding total has reached the limit: 5 by
                /// default, the provider's own value when it offers one, never below 2. The
                /// provider can also decline with no renders, a slot past its count, a null
                /// renderable (marked as an error, after which the next candidate is tried) or a
                /// zero size. While room remains, the next candidate is queued too, so one call can
                /// fill the queue.
                /// </summary>
                private void RenderImage(SmoothScrollingObject obj, int rendernum)
                {
                    if (obj.Irenderimages == null)
                        return;
                    try
                    {
                        int maxrenders = 5;
                        if (obj.Irenderimages is IProvideIRenderables4)
                        {
                            maxrenders = (obj.Irenderimages as IProvideIRenderables4).NumOutstandingRendersToQueue();
                        }
                        if (maxrenders < 2)
                        {
                            maxrenders = 2;
                        }
                        bool render = true;
                        // The whole decision runs under the lock; recursive calls from the same
                        // thread re-enter it, since C# locks are re-entrant for the thread that
                        // holds them.
                        lock (_numOutstandingRendersLock)
                        {
                            if (_numOutstandingRenders >= maxrenders)
                            {
                                render = false;
                            }

                            if (render)
                            {
                                bool skipordering = false;
                                if (obj.Irenderimages is IProvideIRenderables3)
                                {
                                    skipordering = (obj.Irenderimages as IProvideIRenderables3).RenderImagesByControl(obj.control, obj.controlcookie);
                                }
                                int numofrenders = obj.Irenderimages.NumberofRenders(obj.control, obj.controlcookie);

                                if (numofrenders == 0)
                                {
                                    render = false;
                                }
                                else if (numofrenders <= rendernum)
                                {
                                    render = false;
                                }
                            }
                            IRenderable irenderable = null;
                            if (render)
                            {
                                irenderable = obj.Irenderimages.ImageRenderable(obj.control, obj.controlcookie, rendernum);
                                if (irenderable == null)
                                {
                                    obj.renderedImages.MarkRenderError(rendernum);
                                    RenderImage(FindNextRender());
                                    render = false;
                                }
                            }
                            int maxdimensions = 0;
                            if (render)
                            {
                                maxdimensions = obj.Irenderimages.MaxDimension(obj.control, obj.controlcookie, rendernum);
                                if (maxdimensions == 0)
                                {
                                    render = false;
                                }
                            }
                            if (render)
                            {
                                ImageSize imgsize = ImageSize.ScreenRes;

                                if (obj.Irenderimages is IProvideIRenderables2)
                                {
                                    imgsize = (obj.Irenderimages as IProvideIRenderables2).ImageSize(obj.control, obj.controlcookie, rendernum);
                                }
                                // The slot number travels with the request so the result lands in
                                // the right slot; priority 10 and the provider's input size are
                                // set on it.
                                SmoothScrollerRenderRequest req = new SmoothScrollerRenderRequest(obj, rendernum, irenderable, new RenderRequest.RenderDoneHandler(ImaRenderDone), (uint)maxdimensions);
                                req.Priority = 10;
                                req.InputRes = imgsize;
                                _numOutstandingRenders++; 
                                req.decrementRequired = true;
                                obj.renderedImages.MarkRenderinProgress(rendernum);
                                GetRenderQueue().Add(req);

                                bool nextrender = false;
                                if (_numOutstandingRenders < maxrenders){
                                    nextrender = true;
                                }


                                if (nextrender){
                                   RenderImage(FindNextRender());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggingHelper log = new LoggingHelper("SmoothScroller");
                        log.LogErr("Error trying to make render request. " + ex.Message + ex.StackTrace);
                    }
                }
                /// <summary>
                /// All sliders share the render thread's queue, where requests are found by their
                /// text key.
                /// </summary>
                public static Velneto.RetailPlatform.Imaging.ImageObjects.Queue GetRenderQueue()
                {
                    return RenderThread.Queue;
                }
                /// <summary>
                /// Called when a request finishes, first from the render side. The outstanding
                /// count drops before marshalling so the slot frees at once, and decrementRequired
                /// keeps the re-posted call from lowering it again. On the UI thread the provider
                /// is told the result and the slot stores the image or the error. The finally block
                /// chains the next render in every case, including the early return below.
                /// </summary>
                private void ImaRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
                {
                    SmoothScrollerRenderRequest ireq = req as SmoothScrollerRenderRequest;
                    if (ireq.decrementRequired)
                    {
                        lock (_numOutstandingRendersLock)
                        {
                            _numOutstandingRenders--;
                            ireq.decrementRequired = false;
                        }
                    }
                    if (this.InvokeRequired)
                    {
                        BeginInvoke(new RenderDoneHandler(ImaRenderDone), req, renderInfo);
                        return;
                    }
                    try
                    {
                        Image tmpImage = renderInfo.RenderedImage;
                        int maxSize = 0;
                        if (tmpImage != null)
                        {
                            maxSize = tmpImage.Height;
                        }
                        // Slots are nulled when the list is reset, and the result is then not
                        // stored anywhere.
                        if (ireq.smoothscrollingobject.renderedImages == null)
                            return;
                        if (renderInfo.Status == RenderRequest.RenderState.RenderSuccessful)
                        {
                            ireq.smoothscrollingobject.Irenderimages.ImageReady(tmpImage, ireq.smoothscrollingobject.control, ireq.smoothscrollingobject.controlcookie, ireq.rendernum);
                            ireq.smoothscrollingobject.renderedImages.SaveImage(ireq.rendernum, tmpImage);
                        }
                        else
                        {
                            ireq.smoothscrollingobject.Irenderimages.ImageReady(null, ireq.smoothscrollingobject.control, ireq.smoothscrollingobject.controlcookie, ireq.rendernum);
                            ireq.smoothscrollingobject.renderedImages.MarkRenderError(ireq.rendernum);
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        LoggingHelper log = new LoggingHelper("SmoothScroller");
                        log.LogErr("Error trying to make pass on render. " + ex.Message + ex.StackTrace);
                    }
                    finally
                    {
                        RenderImage(FindNextRender());
                    }

                }
                /// <summary>
                /// Deletes every object's queued requests by key and returns in-progress slots to
                /// Init so they will be asked for again; the outstanding count is set to 0 in
                /// finally even if the loop fails.
                /// </summary>
                public void CancelAllRenderRequests()
                {
                    try
                    {
                        if (_elements == null)
                            return;
                        foreach (List<SmoothScrollingObject> ssolist in _elements)
                        {
                            foreach (SmoothScrollingObject sso in ssolist)
                            {
                                if (sso.UniqueID != -1 && GetRenderQueue() != null)
                                    GetRenderQueue().Delete(sso.UniqueID.ToString());
                                if (sso.renderedImages != null)
                                {
                                    for (int i = 0; i < sso.renderedImages.ImageCount(); i++)
                                        sso.renderedImages.ResetRenderinProgress(i);
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggingHelper log = new LoggingHelper("SmoothScroller");
                        log.LogErr("Error in CancelAllRenderRequests. " + ex.Message + ex.StackTrace);
                    }
                    finally
                    {
                        lock (_numOutstandingRendersLock)
                        {

                            _numOutstandingRenders = 0;
                        }
                    }
                }
                /// <summary>
                /// Drops all stored images, returning every slot to Init, and requests renders
                /// again object by object; invisible objects ask for nothing and the outstanding
                /// limit still applies.
                /// </summary>
                public void FlushAllRenders()
                {
                    try
                    {
                        CancelAllRenderRequests();
                        foreach (List<SmoothScrollingObject> ssolist in _elements)
                        {
                            foreach (SmoothScrollingObject sso in ssolist)
                            {
                                if (sso.Irenderimages != null && sso.renderedImages != null)
                                {
                                    sso.renderedImages.DisposeAllImages();
                                    RenderImage(sso);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggingHelper log = new LoggingHelper("SmoothScroller");
                        log.LogErr("Error in FlushAllRenders. " + ex.Message + ex.StackTrace);
                    }
                }
                /// <summary>
                /// Disposes one slot and requests it directly, outside FindNextRender's order; a
                /// bad index or an object without slots throws and is logged.
                /// </summary>
                public void FlushRender(int rownum, int controlnum, int rendernum)
                {
                    try
                    {
                        SmoothScrollingObject sso = _elements[rownum][controlnum];
                        if (sso.Irenderimages != null)
                        {
                            sso.renderedImages.DisposeImage(rendernum);
                            RenderImage(sso, rendernum);
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggingHelper log = new LoggingHelper("SmoothScroller");
                        log.LogErr("Error in FlushRender. " + ex.Message + ex.StackTrace);
                    }
                }
                /// <summary>
                /// Scans real and temporary controls in row order for the lowest slot still needed.
                /// A provider that asks to render by control wins at once; otherwise the lowest
                /// slot index wins, and slot 0 ends the scan. Example: if row 0 needs slot 2 and
                /// row 3 needs slot 0, row 3 is chosen, so first images of all visible objects come
                /// before later images of any.
                /// </summary>
                public SmoothScrollingObject FindNextRender()
                {
                    SmoothScrollingObject bestobj = null;
                    int currentrenderindex = int.MaxValue;
                    bool bestfit = false;
                    foreach (List<SmoothScrollingObject> ssolist in _elements)
                    {
                        foreach (SmoothScrollingObject sso in ssolist)
                        {
                            if (sso.renderedImages != null)
                            {
                                if (sso.type == SmoothScrollingObject.ControlType.Control || sso.type == SmoothScrollingObject.ControlType.TemporaryControl)
                                {
                                    int renderindex = sso.renderedImages.GetNextNeededRenderIndex();
                                    if (renderindex != -1)
                                    {
                                        bool skiporder = false;
                                        if (sso.Irenderimages is IProvideIRenderables3)
                                        {
                                            skiporder = (sso.Irenderimages as IProvideIRenderables3).RenderImagesByControl(sso.control, sso.controlcookie);
                                        }
                                        if (skiporder)
                                        {
                                            bestobj = sso;
                                            bestfit = true;
                                        }
                                        else if (renderindex < currentrenderindex)
                                        {
                                            bestobj = sso;
                                            currentrenderindex = renderindex;
                                            if (currentrenderindex == 0)
                                                bestfit = true;
                                        }
                                    }
                                }
                            }
                            if (bestfit)
                                break;
                        }
                        if (bestfit)
                            break;
                    }
                    return bestobj;
                }
                /// <summary>
                /// The base is not called, so LocationChanged is not raised for the many moves made
                /// while scrolling.
                /// </summary>
                protected override void OnLocationChanged(EventArgs e)
                {
                }
            }
        }
    }
}
