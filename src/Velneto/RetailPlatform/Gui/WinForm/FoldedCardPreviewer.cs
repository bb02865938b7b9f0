/*
 * A Windows Forms control that previews a folded card from four face images and animates between
 * its Front, Inside and Back views. Every frame is drawn into an off-screen canvas bitmap laid
 * over a captured background, and OnPaint only stretches that canvas onto the screen. A
 * RenderRequired flag decides when the canvas must be redrawn. Setting ViewState looks up a
 * step-by-step AnimationSequence in a portrait or landscape table, chosen from the front image's
 * shape, plays it synchronously, then updates CurrentViewState and raises CurrentViewStateChanged.
 * While please-wait mode is on, a timer redraws a rotating spinner instead, and any requested
 * transition waits until the mode is turned off.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

#endregion

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// Face indexes used throughout are 0 front, 1 inside left (top in landscape), 2 inside right
    /// (bottom in landscape) and 3 back. The control owns the images handed to SetPageImage and
    /// disposes them in Reset and Dispose, so callers must not dispose or reuse them afterwards.
    /// </summary>
    public class FoldedCardPreviewer : Control
    {
        /// <summary>
        /// Milliseconds each step of an AnimationSequence lasts when it is built with the
        /// parameterless constructor. A three-step sequence therefore runs 600 ms before
        /// AnimationDurationMultiplier is applied.
        /// </summary>
        private const int DefaultAnimationStepTimeSpan = 200;
        /// <summary>
        /// Peak shadow strength as a fraction of full opacity. DrawShadow and the folding methods
        /// turn it into an alpha of round(255 × 0.4) = 102 on ShadowColor.
        /// </summary>
        private const float EndShadowPercent = 0.4f;

        /// <summary>
        /// Face images keyed by face index. Missing keys are allowed: GetFaceImage returns null for
        /// them, and every draw method then skips that face.
        /// </summary>
        private readonly Dictionary<int, Image> _pages = new Dictionary<int, Image>();

        /// <summary>
        /// The view requested through ViewState. It can differ from _currentViewState while
        /// please-wait mode holds the transition back; ChangePleaseWaitMode compares the two when
        /// the mode turns off.
        /// </summary>
        private CardViewState _targetDisplayState = CardViewState.Front;
        /// <summary>
        /// The view actually shown. Apart from the constructor and Reset, which set it silently,
        /// only the CurrentViewState setter writes it, and that setter raises the change event.
        /// </summary>
        private CardViewState _currentViewState = CardViewState.Front;
        private bool _pleaseWaitModeOn;
        /// <summary>
        /// Created when please-wait mode turns on and set to null when it turns off, so it exists
        /// only while the mode is on.
        /// </summary>
        private Timer _pleaseWaitTimer;
        /// <summary>
        /// Base color for every shadow; each draw replaces its alpha through Color.FromArgb(alpha,
        /// ShadowColor).
        /// </summary>
        private Color ShadowColor = Color.Gray;

        /// <summary>
        /// Off-screen bitmap holding the last rendered frame. The Canvas getter builds it lazily,
        /// and a size or location change discards it so that the next paint rebuilds and rerenders
        /// it.
        /// </summary>
        private Image _canvas;
        /// <summary>
        /// Untouched copy of the captured background, kept beside the canvas so that each full
        /// render and each animation frame can start by painting it over the previous frame.
        /// </summary>
        private Image _background;
        /// <summary>
        /// Number of spinner ticks since please-wait mode last turned on; each tick turns the
        /// spinner by one segment angle.
        /// </summary>
        private int _pleaseStep;

        /// <summary>
        /// Page rectangles in control coordinates, all filled by CalculatePagePositions: the
        /// centered single page for Front and Back, the open card, its two halves (left/right in
        /// portrait, top/bottom in landscape), a 1-pixel line along the fold where folding faces
        /// collapse, and a 1-pixel vertical line through the single page's middle used for the
        /// turn-over effect.
        /// </summary>
        private RectangleF _singlePagePosition;
        private RectangleF _cardOpenPosition;
        private RectangleF _rightPosition;
        private RectangleF _leftPosition;
        private RectangleF _tipCenterPosition;
        private RectangleF _verticalCenterPosition;
        /// <summary>
        /// Scales the length of every transition: 0.5 halves the time computed from the sequence
        /// and 2 doubles it.
        /// </summary>
        private float _animationDurationMultiplier = 1f;

        /// <summary>
        /// The style flags make OnPaint responsible for the whole client area. The background is
        /// never erased (Opaque), painting happens only in WM_PAINT, and the control never takes
        /// focus.
        /// </summary>
        public FoldedCardPreviewer()
        {
            InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint, true);
            _targetDisplayState = CardViewState.Front;
            _currentViewState = CardViewState.Front;
        }

        /// <summary>
        /// Reads the shown view but writes the requested one. Outside please-wait mode the write
        /// plays the whole animation before returning, so a read afterwards returns the new view.
        /// In please-wait mode a read keeps returning the old view until the mode is switched off
        /// and the deferred transition has played.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Set this property to start a transition to a new view state (Front, Inside or Back).")]
        public CardViewState ViewState
        {
            get { return CurrentViewState; }
            set { TargetViewState = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Read-only: The current view state of the control (Front, Inside or Back).")]
        public CardViewState CurrentViewState
        {
            get { return _currentViewState; }
            // Raises CurrentViewStateChanged on every assignment, even when the value is
            // unchanged. Only AnimateTransition(seq) assigns it, once the last frame of an
            // animation has been shown.
            private set
            {
                _currentViewState = value;
                RaiseCurrentViewStateChanged();
            }
        }

        /// <summary>
        /// The setter goes through ChangePleaseWaitMode, so assigning the current value does
        /// nothing. Switching the mode off can play a pending transition before the setter returns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description(
            "Whether or not the control is in please wait mode. When on, an animated busy indicator is displayed.")]
        public bool PleaseWaitModeOn
        {
            get { return _pleaseWaitModeOn; }
            set { ChangePleaseWaitMode(value); }
        }

        /// <summary>
        /// Read only when please-wait mode turns on and the timer is created. A change made while
        /// the spinner runs takes effect the next time the mode is switched on.
        /// </summary>
        [DefaultValue(333)]
        [Description(
            "When in please wait mode, how often (in milliseconds) the indicator is updated.")]
        public int PleaseWaitTickInterval
        {
            get { return _pleaseWaitTickInterval; }
            set { _pleaseWaitTickInterval = value; }
        }

        private int _pleaseWaitTickInterval = 333;

        /// <summary>
        /// Whatever is set here, the color drawn is the one MediaSupport.Instance.GetColor returns
        /// when please-wait mode turns on; this value is passed to it as the second argument, and
        /// the field is overwritten with the result.
        /// </summary>
        [Description(
            "The please wait indicator is drawn using a color gradient starting with this color.")]
        [DefaultValue(typeof (Color), "Goldenrod")]
        public Color PleaseWaitColor1
        {
            get { return _pleaseWaitColor1; }
            set { _pleaseWaitColor1 = value; }
        }

        private Color _pleaseWaitColor1 = Color.Goldenrod;

        /// <summary>
        /// Like PleaseWaitColor1, this is overwritten by the MediaSupport lookup each time
        /// please-wait mode turns on. It colors the dots at the low end of the spinner's color
        /// ramp.
        /// </summary>
        [Description(
            "The please wait indicator is drawn using a color gradient ending with this color.")]
        [DefaultValue(typeof (Color), "Black")]
        public Color PleaseWaitColor2
        {
            get { return _pleaseWaitColor2; }
            set { _pleaseWaitColor2 = value; }
        }

        private Color _pleaseWaitColor2 = Color.Black;

        /// <summary>
        /// Outer diameter of the spinner in pixels. The top edge of each dot touches a circle of
        /// this diameter, and each dot is a seventh of it wide, about 14.3 px for 100.
        /// </summary>
        private float _pleaseWaitOverallDiameter = 100;

        /// <summary>
        /// Number of spinner dots. The segment angle is 360 divided by it, which gives 30° for 12.
        /// </summary>
        private int _pleaseWaitNumberOfSegments = 12;

        [DefaultValue(1f)]
        [Description(
            "The default transition animation duration is multiplied by this factor. Thus, this factor may be used to speed up (values < 1.0) or slow down (values > 1.0) the transition animations.")]
        public float AnimationDurationMultiplier
        {
            get { return _animationDurationMultiplier; }
            set { _animationDurationMultiplier = value; }
        }

        /// <summary>
        /// Replaces any entry for pageIndex and flags a full render, so positions are recomputed
        /// from face 0 on the next paint. Any index is accepted, but only 0 to 3 are ever drawn.
        /// Face 0 drives the layout: until it is set, CalculatePagePositions leaves every rectangle
        /// as it was.
        /// </summary>
        [Description(
            "Used to provide a card face image to the control. Indexes are 0=Front, 1=Inside Left/Top, 2=Inside Right/Bottom and 3=Back. These images will be disposed by the control when it is Disposed or when Reset() is called.")]
        public void SetPageImage(int pageIndex, Image img)
        {
            _pages[pageIndex] = img;
            RenderRequired = true;
            Invalidate();
        }

        /// <summary>
        /// The state fields are written directly, so no CurrentViewStateChanged event fires and no
        /// animation plays. They are reset before please-wait mode is switched off, so
        /// ChangePleaseWaitMode finds target and current equal and does not start a transition.
        /// </summary>
        [Description(
            "Used to reset the control to its starting state. All card face images are disposed, the view state is set to Front, please wait mode is turned off.")]
        public void Reset()
        {
            DisposeFaceImages();
            _targetDisplayState = CardViewState.Front;
            _currentViewState = CardViewState.Front;
            RenderRequired = true;
            PleaseWaitModeOn = false;
            Invalidate();
        }

        /// <summary>
        /// Raised with null event args after each assignment to CurrentViewState, which happens at
        /// the end of every played transition. Reset does not raise it.
        /// </summary>
        public event EventHandler CurrentViewStateChanged;

        private void RaiseCurrentViewStateChanged()
        {
            if (CurrentViewStateChanged != null) CurrentViewStateChanged(this, null);
        }

        /// <summary>
        /// Never calls base and never erases. Because ControlStyles.Opaque is set, the canvas copy
        /// must cover the whole client area, and DrawCanvasToGraphics does that by stretching it to
        /// Width × Height.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawCanvasToGraphics(e.Graphics);
        }

        /// <summary>
        /// Dropping both bitmaps makes Canvas capture a fresh background. RenderIfNecessary then
        /// sees a null canvas and rerenders, which also recomputes every page rectangle for the new
        /// dimensions.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            DisposeImage(ref _canvas);
            DisposeImage(ref _background);
            base.OnSizeChanged(e);
            Invalidate();
        }

        /// <summary>
        /// A move discards both bitmaps as well, so the next paint captures the background again
        /// and performs a full render.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            DisposeImage(ref _canvas);
            DisposeImage(ref _background);
        }

        /// <summary>
        /// Builds the canvas lazily. The background is fetched from GuiUtils.GetBackground and the
        /// canvas starts as a clone of it, so the two images have the same size. Both fields are
        /// set together here and cleared together elsewhere.
        /// </summary>
        private Image Canvas
        {
            get
            {
                if (_canvas == null)
                {
                    _background = GuiUtils.GetBackground(this, true);
                    _canvas = (Image) _background.Clone();
                }
                return _canvas;
            }
        }

        /// <summary>
        /// _canvas is tested directly, before the Canvas getter can create it, so a freshly
        /// discarded canvas always leads to a full render. The flag is cleared afterwards whether
        /// or not a render happened.
        /// </summary>
        private void RenderIfNecessary()
        {
            if ((_canvas == null) || RenderRequired) RenderIntoCanvas();
            RenderRequired = false;
        }

        /// <summary>
        /// Positions are computed first because every render method reads the rectangle fields.
        /// Rendering with stale rectangles after a resize would place the pages for the old size.
        /// </summary>
        private void RenderIntoCanvas()
        {
            CalculatePagePositions();
            RenderIntoImage(Canvas);
        }

        /// <summary>
        /// Draws one static frame: the spinner in please-wait mode, or else the background followed
        /// by the faces of the current view. The target view plays no part here; a pending
        /// transition is drawn only by RenderAnimationSequence.
        /// </summary>
        private void RenderIntoImage(Image destImage)
        {
            using (var g = Graphics.FromImage(destImage))
            {
                // The spinner is drawn over whatever the image already holds, without repainting
                // the background. Its dots land on the same positions every tick and are opaque,
                // so each tick paints over the previous tick's dots.
                if (_pleaseWaitModeOn)
                {
                    RenderPleaseWait(_pleaseStep, destImage.Size, g);
                }
                else
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    if (_background != null)
                        g.DrawImage(_background, new Point(0, 0));
                    else
                        g.FillRectangle(Brushes.Gray, new Rectangle(0, 0, Canvas.Width, Canvas.Height));
                    // CardViewState has three members, so the default branch is reached only by a
                    // value cast from an undefined number.
                    switch (CurrentViewState)
                    {
                        case CardViewState.Front:
                            RenderFront(g);
                            break;
                        case CardViewState.Inside:
                            RenderInside(g);
                            break;
                        case CardViewState.Back:
                            RenderBack(g);
                            break;
                        default:
                            throw new Exception("Unknown view state: " + CurrentViewState);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the spinner centered in size. One small circle above the center is built once,
        /// then filled repeatedly under a rotation about the center. The parameter _pleaseStep
        /// turns every dot by step × segment angle, which makes the color ramp appear to travel
        /// around the ring as the timer advances.
        /// </summary>
        private void RenderPleaseWait(int _pleaseStep, Size size, Graphics g)
        {
            float w = size.Width/2f;
            float h = size.Height/2f;
            var p = new PointF(w, h);
            // With the default 100 px diameter each dot is 100/7 ≈ 14.29 px wide. The ellipse is
            // centered horizontally, with its top on the ring's outer edge, directly above the
            // center.
            float segmentWidth = _pleaseWaitOverallDiameter/7;
            using (var segment = new GraphicsPath())
            {
                segment.AddEllipse(w - segmentWidth/2, h - _pleaseWaitOverallDiameter/2, segmentWidth, segmentWidth);
                // The current transform is saved because each dot replaces g.Transform outright
                // instead of combining with it. It is restored after the loop.
                var oldXForm = g.Transform;
                float angle = 360f/_pleaseWaitNumberOfSegments;
                // Runs once per segment. With 12 segments the angle is 30, and seg takes the
                // twelve values 30, 60, … 360, all exact in float.
                for (float seg = angle; seg <= 360;
                    seg += angle)
                {
                    using (var segXform = new Matrix())
                    {
                        // Example at step 2: seg = 30 gives (30 + 60) % 360 = 90°, and seg = 360
                        // gives 60°. Every rotation is a multiple of the segment angle, so the
                        // dots never land between the 12 positions.
                        float rotation = (seg + (_pleaseStep*angle))%360;
                        segXform.RotateAt(rotation, p);
                        g.Transform = segXform;
                        // A dot's color depends only on seg, not on the step. part runs from 1/12,
                        // close to PleaseWaitColor2, up to 1, which is exactly PleaseWaitColor1.
                        float part = seg/360;
                        Color c = Interpolate(_pleaseWaitColor2, _pleaseWaitColor1, part);
                        using (Brush b = new SolidBrush(c)) g.FillPath(b, segment);
                    }
                }
                g.Transform = oldXForm;
            }
        }

        /// <summary>
        /// Front and Back each show a single face (0 or 3), scaled into the centered single-page
        /// rectangle.
        /// </summary>
        private void RenderBack(Graphics g)
        {
            DrawFaceAtCenter(3, g);
        }

        private void RenderFront(Graphics g)
        {
            DrawFaceAtCenter(0, g);
        }

        /// <summary>
        /// The open card shows face 1 in the left half (top in landscape) and face 2 in the other
        /// half. A faint gradient strip is then drawn beside the fold, on top of both faces.
        /// </summary>
        private void RenderInside(Graphics g)
        {
            DrawFaceAtLeft(1, g);
            DrawFaceAtRight(2, g);
            DrawCardCenterFold(g);
        }

        /// <summary>
        /// Picks the table by IsPortrait as last set by CalculatePagePositions; before any render
        /// with a front image it is false, so the landscape table is used. Lookups go by current
        /// view, then by target view. Neither inner table has an entry for its own state, so a
        /// same-state lookup would throw KeyNotFoundException; both callers only come here when the
        /// two views differ.
        /// </summary>
        private void AnimateTransition()
        {
            Dictionary<CardViewState, AnimationSequence> previewStates;
            if (IsPortrait)
                previewStates = _sequencesPortrait[CurrentViewState];
            else
                previewStates = _sequencesLandscape[CurrentViewState];
            AnimationSequence seq = previewStates[TargetViewState];
            // CurrentViewState changes only inside the overload below, so a null sequence leaves
            // the view as it was. The flag and Invalidate make the next paint replace the last
            // animation frame with a static render of the new view.
            if (seq != null) AnimateTransition(seq);
            RenderRequired = true;
            Invalidate();
        }

        /// <summary>
        /// Shared by OnPaint and the animation loop. It renders only when needed, then scales the
        /// whole canvas onto the control's client rectangle.
        /// </summary>
        private void DrawCanvasToGraphics(Graphics g)
        {
            RenderIfNecessary();
            g.DrawImage(Canvas, new Rectangle(0, 0, Width, Height),
                new Rectangle(0, 0, Canvas.Width, Canvas.Height), GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Disposes the image and clears the caller's variable through ref. That null is what tells
        /// the Canvas getter and RenderIfNecessary that a rebuild is due. Any exception from
        /// Dispose is swallowed, and the variable is still set to null.
        /// </summary>
        private static void DisposeImage(ref Image img)
        {
            if (img == null) return;
            try
            {
                img.Dispose();
            }
// ReSharper disable EmptyGeneralCatchClause
            catch
// ReSharper restore EmptyGeneralCatchClause
            {
            }
            img = null;
        }

        /// <summary>
        /// Writing a different view starts the transition at once and blocks until it has played;
        /// in please-wait mode the value is only stored. Writing the view already shown only stores
        /// it.
        /// </summary>
        private CardViewState TargetViewState
        {
            get { return _targetDisplayState; }
            set
            {
                _targetDisplayState = value;
                if ((_targetDisplayState != CurrentViewState) && !_pleaseWaitModeOn) AnimateTransition();
            }
        }

        /// <summary>
        /// Plays one sequence synchronously on the calling thread. Each pass renders the frame for
        /// the elapsed fraction into the canvas, then copies the canvas straight to a Graphics from
        /// CreateGraphics without waiting for WM_PAINT. The loop ends on the first pass whose
        /// fraction reaches 1, so the last frame drawn is the 100% pose.
        /// </summary>
        private void AnimateTransition(AnimationSequence seq)
        {
            DateTime now = DateTime.Now;
            TimeSpan delta = seq.Duration;
            // Example: a five-step landscape sequence lasts 1000 ms, and a multiplier of 0.5 makes
            // it 500 ms. The cast truncates, so fractional milliseconds are dropped.
            int durationMs = (int) (delta.TotalMilliseconds*_animationDurationMultiplier);
            DateTime endTime = now.AddMilliseconds(durationMs);
            float percent = 0;
            using (Graphics commitG = CreateGraphics())
            using (Graphics g = Graphics.FromImage(Canvas))
            {
                while (percent < 1)
                {
                    // The fraction is elapsed wall-clock time divided by the total, so the number
                    // of frames depends on how fast each pass runs, not on a fixed frame rate.
                    percent = (float) (DateTime.Now - now).TotalMilliseconds/durationMs;
                    // Clamping makes the final frame the exact end pose and lets the loop
                    // condition end the loop.
                    if (percent > 1) percent = 1;
                    RenderAnimationSequence(seq, percent, g);
                    DrawCanvasToGraphics(commitG);
                }
            }
            // Assigning the target as the new view raises CurrentViewStateChanged, once the final
            // frame is already on screen.
            CurrentViewState = TargetViewState;
        }

        /// <summary>
        /// Maps an overall fraction of the sequence to one step and to a fraction within that step,
        /// with all steps given equal time. The background is painted first, then each primitive of
        /// that step in list order. Later primitives cover earlier ones, so a shadow is listed
        /// after the face it darkens and before any face that folds over it.
        /// </summary>
        private void RenderAnimationSequence(AnimationSequence seq, float percent, Graphics g)
        {
            int steps = seq.Count;
            float stepWidth = 1f/steps;
            // Example with 3 steps at percent 0.5: stepWidth is 1/3, currentStep = (int)1.5 = 1,
            // its start is 1/3, and the in-step fraction is (0.5 − 1/3)/(1/3) = 0.5. At percent 1
            // the index would be 3; the clamp below makes it 2, with an in-step fraction of 1.
            int currentStep = (int) (percent/stepWidth);
            // Try a little harder to avoid ending up with too high a step index at the end
            if (currentStep >= steps) currentStep = steps - 1;
            AnimationStep drawStep = seq[currentStep];
            // Get the starting percent for the step we're going to draw
            float drawStepStartPercent = currentStep*stepWidth;
            // Now calculate the percent within that step
            float drawStepPercent = (percent - drawStepStartPercent)/stepWidth;

            // Every frame starts from the clean background, so a face that shrinks or moves leaves
            // no trail from the previous frame.
            if (_background != null)
                g.DrawImage(_background, new Point(0, 0));
            else
                g.FillRectangle(Brushes.Gray, new Rectangle(0, 0, Canvas.Width, Canvas.Height));
            foreach (AnimationPrimitive prim in drawStep)
            {
                // The directions fall into four groups: fixed draws at a slot, moves that
                // interpolate a whole rectangle between two slots, tips that fold a face about the
                // fold line, and shadows. The Rotate pair squeezes a face into, or expands it out
                // of, the 1-pixel vertical line through the page's middle, which looks like the
                // card turning over.
                switch (prim.Direction)
                {
                    case AnimationDirection.DrawAtLeft:
                        DrawFaceAtLeft(prim.Face, g);
                        break;
                    case AnimationDirection.DrawAtRight:
                        DrawFaceAtRight(prim.Face, g);
                        break;
                    case AnimationDirection.DrawAtCenter:
                        DrawFaceAtCenter(prim.Face, g);
                        break;
                    case AnimationDirection.MoveToCenterFromRight:
                        DrawFaceAtPointAlongPath(prim.Face, _rightPosition, _singlePagePosition, drawStepPercent, g);
                        break;
                    case AnimationDirection.MoveToCenterFromLeft:
                        DrawFaceAtPointAlongPath(prim.Face, _leftPosition, _singlePagePosition, drawStepPercent, g);
                        break;
                    case AnimationDirection.MoveToRight:
                        DrawFaceAtPointAlongPath(prim.Face, _singlePagePosition, _rightPosition, drawStepPercent, g);
                        break;
                    case AnimationDirection.MoveToLeft:
                        DrawFaceAtPointAlongPath(prim.Face, _singlePagePosition, _leftPosition, drawStepPercent, g);
                        break;
                    case AnimationDirection.TipLeftFromCenter:
                        // Each tip direction is passed the half that the folding face occupies:
                        // the left half for TipLeftFromCenter and TipUpFromLeft, and the right
                        // half for the other two. The direction is passed on so that the fold code
                        // knows which edge moves and whether to run backwards.
                        DrawFaceDuringFoldingAnimation(prim.Face, _leftPosition, prim.Direction, drawStepPercent, g);
                        break;
                    case AnimationDirection.TipUpFromRight:
                        DrawFaceDuringFoldingAnimation(prim.Face, _rightPosition, prim.Direction, drawStepPercent, g);
                        break;
                    case AnimationDirection.TipRightFromCenter:
                        DrawFaceDuringFoldingAnimation(prim.Face, _rightPosition, prim.Direction, drawStepPercent, g);
                        break;
                    case AnimationDirection.TipUpFromLeft:
                        DrawFaceDuringFoldingAnimation(prim.Face, _leftPosition, prim.Direction, drawStepPercent, g);
                        break;
                    case AnimationDirection.DecreasingShadowLeft:
                        // Shadow primitives ignore Face. Their rectangle is a fixed half of the
                        // open card, and only the alpha changes, between 0 and EndShadowPercent.
                        DrawShadow(_leftPosition, _leftPosition, EndShadowPercent, 0, drawStepPercent, g);
                        break;
                    case AnimationDirection.DecreasingShadowRight:
                        DrawShadow(_rightPosition, _rightPosition, EndShadowPercent, 0, drawStepPercent, g);
                        break;
                    case AnimationDirection.IncreasingShadowLeft:
                        DrawShadow(_leftPosition, _leftPosition, 0, EndShadowPercent, drawStepPercent, g);
                        break;
                    case AnimationDirection.IncreasingShadowRight:
                        DrawShadow(_rightPosition, _rightPosition, 0, EndShadowPercent, drawStepPercent, g);
                        break;
                    case AnimationDirection.RotateToCenter:
                        DrawFaceAtPointAlongPath(prim.Face, _singlePagePosition, _verticalCenterPosition, drawStepPercent,
                            g);
                        break;
                    case AnimationDirection.RotateFromCenter:
                        DrawFaceAtPointAlongPath(prim.Face, _verticalCenterPosition, _singlePagePosition, drawStepPercent,
                            g);
                        break;
                    case AnimationDirection.ToCenterRotateShadow:
                        // The rotate shadows shrink or grow together with the rotating face,
                        // between the single page and the vertical middle line, darkening toward
                        // 40% or fading from it.
                        DrawShadow(_singlePagePosition, _verticalCenterPosition, 0, EndShadowPercent, drawStepPercent, g);
                        break;
                    case AnimationDirection.FromCenterRotateShadow:
                        DrawShadow(_verticalCenterPosition, _singlePagePosition, EndShadowPercent, 0, drawStepPercent, g);
                        break;
                    default:
                        throw new Exception("Unknown AnimationDirection: " + prim.Direction);
                }
            }
        }

        /// <summary>
        /// Interpolates opacity and rectangle with the same fraction. Example: start 0.4, end 0,
        /// percent 0.5 gives 0.2, so the alpha is round(51.0) = 51, rounded away from zero at
        /// midpoints.
        /// </summary>
        private void DrawShadow(RectangleF start, RectangleF end, float startShadow, float endShadow, float percent,
                                Graphics g)
        {
            float shadowPercent = Interpolate(startShadow, endShadow, percent);
            var factor = (int) Math.Round(255f*shadowPercent, MidpointRounding.AwayFromZero);
            var rect = new RectangleF
                           {
                               X = Interpolate(start.X, end.X, percent),
                               Y = Interpolate(start.Y, end.Y, percent),
                               Width = Interpolate(start.Width, end.Width, percent),
                               Height = Interpolate(start.Height, end.Height, percent)
                           };
            using (Brush b = new SolidBrush(Color.FromArgb(factor, ShadowColor))) g.FillRectangle(b, rect);
        }

        /// <summary>
        /// A missing index makes the dictionary indexer throw KeyNotFoundException, which is caught
        /// here, so the result is null. Callers treat null as "draw nothing".
        /// </summary>
        private Image GetFaceImage(int index)
        {
            Image img = null;
            try
            {
                img = _pages[index];
            }
// ReSharper disable EmptyGeneralCatchClause
            catch
// ReSharper restore EmptyGeneralCatchClause
            {
            }
            return img;
        }

        /// <summary>
        /// The fold geometry depends on orientation. In portrait the fold is the vertical line
        /// between the left and right halves; in landscape it is the horizontal line between the
        /// top and bottom halves.
        /// </summary>
        private void DrawFaceDuringFoldingAnimation(int face, RectangleF faceRect, AnimationDirection direction,
                                                    float percent, Graphics g)
        {
            if (IsPortrait)
                DrawFaceDuringFoldingAnimationPortrait(face, faceRect, direction, percent, g);
            else
                DrawFaceDuringFoldingAnimationLandscape(face, faceRect, direction, percent, g);
        }

        /// <summary>
        /// Folds a half of the open card about the vertical fold line. The face is drawn as a
        /// quadrilateral whose fold-side edge stays fixed while its outer edge slides toward
        /// _tipCenterPosition, so the width shrinks to zero. The Up directions collapse the face as
        /// percent rises; the FromCenter directions flip the fraction, so the face grows out of the
        /// fold instead.
        /// </summary>
        private void DrawFaceDuringFoldingAnimationPortrait(int face, RectangleF faceRect,
                                                            AnimationDirection direction,
                                                            float percent, Graphics g)
        {
            PointF tl, tr, bl;
            // Left half: the top-right corner stays on the fold and the left edge moves. Example
            // with left half (0,0,200,300) and the fold at x = 200: TipUpFromLeft at 0.5 puts tl
            // at (100,0), and TipLeftFromCenter at 0.25 is flipped to 0.75, which puts tl at
            // (150,0).
            if ((direction == AnimationDirection.TipLeftFromCenter) || (direction == AnimationDirection.TipUpFromLeft))
            {
                tr = new PointF(faceRect.Right, faceRect.Top);
                if (direction == AnimationDirection.TipLeftFromCenter) percent = 1 - percent;
                tl = new PointF(Interpolate(faceRect.X, _tipCenterPosition.X, percent),
                                      Interpolate(faceRect.Top, _tipCenterPosition.Top, percent));
                // The bottom-left corner follows tl straight down by the page height. The top edge
                // stays at the same y, so the face becomes a narrower rectangle rather than a
                // slanted one.
                bl = new PointF(tl.X, tl.Y + faceRect.Height);
            }
            else
            {
                // direction == AnimationDirection.TipRightFromCenter || direction == AnimationDirection.TipUpFromRight
                tl = new PointF(faceRect.Left, faceRect.Top);
                // Right half: the left edge stays on the fold and the top-right corner moves. With
                // right half (200,0,200,300), TipUpFromRight at 0.5 puts tr at (300,0); at 1, tr
                // reaches x = 200 and the face has zero width.
                bl = new PointF(faceRect.Left, faceRect.Bottom);
                if (direction == AnimationDirection.TipRightFromCenter) percent = 1 - percent;
                tr = new PointF(Interpolate(faceRect.Right, _tipCenterPosition.X, percent),
                                      Interpolate(faceRect.Top, _tipCenterPosition.Top, percent));
            }
            Image img = GetFaceImage(face);
            if (img != null)
            {
                var faceParallelogram = new[] {tl, tr, bl};
                // The three points are the upper-left, upper-right and lower-left corners of the
                // destination parallelogram expected by DrawImage. Drawing is skipped when the
                // face is less than a pixel wide.
                if (Math.Abs(tl.X - tr.X) >= 1) g.DrawImage(img, faceParallelogram);
                var br = new PointF(tr.X, tr.Y + faceRect.Height);
                // The shadow uses the possibly flipped fraction, so a collapsing face darkens
                // toward 40% and an unfolding face fades from 40% to none. It fills the face's own
                // outline, with br completing the quadrilateral, and it is filled even when the
                // image draw was skipped.
                float shadowPercent = Interpolate(0, EndShadowPercent, percent);
                var factor = (int) Math.Round(255f*shadowPercent, MidpointRounding.AwayFromZero);
                using (Brush b = new SolidBrush(Color.FromArgb(factor, ShadowColor)))
                using (var shadowPath = new GraphicsPath())
                {
                    shadowPath.AddLines(new[] {tl, tr, br, bl, tl});
                    g.FillPath(b, shadowPath);
                }
            }
        }

        /// <summary>
        /// The same fold about the horizontal line between the top half (passed as the left
        /// rectangle) and the bottom half (passed as the right one). The face keeps its width and
        /// its height shrinks toward the fold. In landscape, _tipCenterPosition.X equals the open
        /// card's X, so the interpolated X values stay put and only Y moves.
        /// </summary>
        private void DrawFaceDuringFoldingAnimationLandscape(int face, RectangleF faceRect,
                                                             AnimationDirection direction,
                                                             float percent, Graphics g)
        {
            PointF tl, tr, bl;
            // Top half: the bottom-left corner stays on the fold and the top edge moves. Example
            // with top half (0,0,400,150) and the fold at y = 150: TipUpFromLeft at 0.5 puts tl at
            // y = 75.
            if ((direction == AnimationDirection.TipLeftFromCenter) || (direction == AnimationDirection.TipUpFromLeft))
            {
                bl = new PointF(faceRect.Left, faceRect.Bottom);
                if (direction == AnimationDirection.TipLeftFromCenter) percent = 1 - percent;
                tl = new PointF(Interpolate(faceRect.X, _tipCenterPosition.X, percent),
                                      Interpolate(faceRect.Top, _tipCenterPosition.Top, percent));
                tr = new PointF(tl.X + faceRect.Width, tl.Y);
            }
            else
            {
                // direction == AnimationDirection.TipRightFromCenter || direction == AnimationDirection.TipUpFromRight
                tl = new PointF(faceRect.Left, faceRect.Top);
                // Bottom half: the top edge stays on the fold and the bottom-left corner moves up
                // from faceRect.Bottom toward the fold. With bottom half (0,150,400,150),
                // TipUpFromRight at 0.5 puts bl at y = 225.
                if (direction == AnimationDirection.TipRightFromCenter) percent = 1 - percent;
                bl = new PointF(Interpolate(faceRect.X, _tipCenterPosition.X, percent),
                                      Interpolate(faceRect.Bottom, _tipCenterPosition.Top, percent));
                tr = new PointF(tl.X + faceRect.Width, tl.Y);
            }
            Image img = GetFaceImage(face);
            if (img != null)
            {
                var faceParallelogram = new[] {tl, tr, bl};
                // Drawing is skipped when the face is less than a pixel tall. The shadow below is
                // still filled.
                if (Math.Abs(tl.Y - bl.Y) >= 1) g.DrawImage(img, faceParallelogram);
                var br = new PointF(bl.X + faceRect.Width, bl.Y);
                float shadowPercent = Interpolate(0, EndShadowPercent, percent);
                var factor = (int) Math.Round(255f*shadowPercent, MidpointRounding.AwayFromZero);
                using (Brush b = new SolidBrush(Color.FromArgb(factor, ShadowColor)))
                using (var shadowPath = new GraphicsPath())
                {
                    shadowPath.AddLines(new[] {tl, tr, br, bl, tl});
                    g.FillPath(b, shadowPath);
                }
            }
        }

        /// <summary>
        /// Interpolates all four rectangle values linearly, so the face both moves and resizes.
        /// Example for RotateToCenter with single page (100,0,200,300) and middle line
        /// (199.5,0,1,300): at 0.5 the face is drawn at X 149.75, 100.5 wide, at full height.
        /// </summary>
        private void DrawFaceAtPointAlongPath(int face, RectangleF start, RectangleF end, float percent, Graphics g)
        {
            var rect = new RectangleF
                           {
                               X = Interpolate(start.X, end.X, percent),
                               Y = Interpolate(start.Y, end.Y, percent),
                               Width = Interpolate(start.Width, end.Width, percent),
                               Height = Interpolate(start.Height, end.Height, percent)
                           };
            DrawFaceAtRect(face, rect, g);
        }

        /// <summary>
        /// Linear interpolation: 0 gives a and 1 gives b. A fraction outside 0 to 1 extrapolates,
        /// because nothing clamps it. Example: a = 400, b = 200 at 0.5 gives 300.
        /// </summary>
        private float Interpolate(float a, float b, float percent)
        {
            float range = b - a;
            float value = a + (range*percent);
            return value;
        }

        /// <summary>
        /// Interpolates red, green and blue separately and truncates each. Alpha is not carried
        /// over, so the result is opaque. Example: black to (200,100,0) at 0.5 gives (100,50,0).
        /// </summary>
        private Color Interpolate(Color fromColor, Color toColor, float percent)
        {
            var r = (int) Interpolate(fromColor.R, toColor.R, percent);
            var gr = (int) Interpolate(fromColor.G, toColor.G, percent);
            var bl = (int) Interpolate(fromColor.B, toColor.B, percent);
            return Color.FromArgb(r, gr, bl);
        }

        /// <summary>
        /// Scales the whole image into rect, whatever its own proportions. A missing face draws
        /// nothing.
        /// </summary>
        private void DrawFaceAtRect(int face, RectangleF rect, Graphics g)
        {
            Image img = GetFaceImage(face);
            if (img != null) g.DrawImage(img, rect, new RectangleF(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
        }

        private void DrawFaceAtCenter(int face, Graphics g)
        {
            DrawFaceAtRect(face, _singlePagePosition, g);
        }

        private void DrawFaceAtRight(int face, Graphics g)
        {
            DrawFaceAtRect(face, _rightPosition, g);
        }

        private void DrawFaceAtLeft(int face, Graphics g)
        {
            DrawFaceAtRect(face, _leftPosition, g);
        }

        /// <summary>
        /// Face 0 serves here only as a sign that the page rectangles have been laid out; its
        /// pixels are not drawn. The strip is a tenth of a half-page wide (tall in landscape) and
        /// ends at the fold. It fades from fully transparent gray to alpha 32 toward the fold.
        /// </summary>
        private void DrawCardCenterFold(Graphics g)
        {
            Image img = GetFaceImage(0);
            if (img == null) return;
            if (IsPortrait)
            {
                // Example with the open card at (0,0,400,300): the fold width is 20, so the strip
                // covers x 180 to 200 and ends on the fold at x = 200.
                float foldWidth = (_cardOpenPosition.Width/2)*0.1f;
                var foldRect = new RectangleF
                                   {
                                       Width = foldWidth,
                                       Y = _cardOpenPosition.Y,
                                       X = _cardOpenPosition.X + _cardOpenPosition.Width/2 - foldWidth,
                                       Height = _cardOpenPosition.Height
                                   };
                using (
                    Brush b = new LinearGradientBrush(foldRect, Color.FromArgb(0, Color.Gray), Color.FromArgb(32, Color.Gray),
                                                      LinearGradientMode.Horizontal))
                    g.FillRectangle(b, foldRect);
            }
            else
            {
                // Landscape counterpart: with an open card at (0,0,400,300) the strip is 15 tall
                // and covers y 135 to 150.
                float foldHeight = (_cardOpenPosition.Height/2)*0.1f;
                var foldRect = new RectangleF
                                   {
                                       Height = foldHeight,
                                       X = _cardOpenPosition.X,
                                       Y = _cardOpenPosition.Y + _cardOpenPosition.Height/2 - foldHeight,
                                       Width = _cardOpenPosition.Width
                                   };
                using (
                    Brush b = new LinearGradientBrush(foldRect, Color.FromArgb(0, Color.Gray), Color.FromArgb(32, Color.Gray),
                                                      LinearGradientMode.Vertical))
                    g.FillRectangle(b, foldRect);
            }
        }

        /// <summary>
        /// Set by anything that changes what a static render would show. RenderIfNecessary clears
        /// it once it has run on the next paint.
        /// </summary>
        private bool RenderRequired { get; set; }

        /// <summary>
        /// Set only by CalculatePagePositions, from face 0's shape. It selects both the animation
        /// table and the fold geometry.
        /// </summary>
        private bool IsPortrait { get; set; }

        private bool IsLandscape
        {
            get { return !IsPortrait; }
        }

        /// <summary>
        /// Lays out every page rectangle from face 0's pixel size and the control size. Without
        /// face 0 it returns early, leaving all rectangles and IsPortrait as they were. Example: a
        /// 400 × 300 control with a 200 × 300 front gives single page (100,0,200,300), open card
        /// (0,0,400,300), left (0,0,200,300), right (200,0,200,300), fold line (200,0,1,300) and
        /// middle line (199.5,0,1,300).
        /// </summary>
        private void CalculatePagePositions()
        {
            Image img = GetFaceImage(0);
            if (img == null) return;
            _singlePagePosition = CalculateRectanglePosition(img.Width, img.Height);
            // A square front counts as landscape.
            IsPortrait = (img.Width < img.Height);
            if (IsPortrait)
                _cardOpenPosition = CalculateRectanglePosition(img.Width*2, img.Height);
            else
                _cardOpenPosition = CalculateRectanglePosition(img.Width, img.Height*2);
            if (IsPortrait)
                _rightPosition = new RectangleF(_cardOpenPosition.X + _cardOpenPosition.Width/2, _cardOpenPosition.Y,
                                                _cardOpenPosition.Width/2, _cardOpenPosition.Height);
            else
                _rightPosition = new RectangleF(_cardOpenPosition.X, _cardOpenPosition.Y + _cardOpenPosition.Height/2,
                                                _cardOpenPosition.Width, _cardOpenPosition.Height/2);
            if (IsPortrait)
                _leftPosition = new RectangleF(_cardOpenPosition.X, _cardOpenPosition.Y, _cardOpenPosition.Width/2,
                                               _cardOpenPosition.Height);
            else
                _leftPosition = new RectangleF(_cardOpenPosition.X, _cardOpenPosition.Y, _cardOpenPosition.Width,
                                               _cardOpenPosition.Height/2);
            if (IsPortrait)
                _tipCenterPosition = new RectangleF(_cardOpenPosition.X + _cardOpenPosition.Width/2,
                                                    _cardOpenPosition.Y, 1, _cardOpenPosition.Height);
            else
                _tipCenterPosition = new RectangleF(_cardOpenPosition.X,
                                                    _cardOpenPosition.Y + _cardOpenPosition.Height/2,
                                                    _cardOpenPosition.Width, 1);
            // Placed half a pixel left of the middle so that the 1-pixel line is centered on the
            // page's midpoint. It is used in both orientations.
            _verticalCenterPosition = new RectangleF(_singlePagePosition.X + _singlePagePosition.Width/2 - .5f,
                                                     _singlePagePosition.Y, 1, _singlePagePosition.Height);
        }

        /// <summary>
        /// Fits a page of the given proportions into the control without distortion, then centers
        /// it. A page proportionally taller than the control fills the height; otherwise it fills
        /// the width.
        /// </summary>
        private RectangleF CalculateRectanglePosition(float pageWidth, float pageHeight)
        {
            // Calculate ratio of original image and control to figure out
            // if we can easily fill the control vertically.
            float imgRatio = pageHeight/pageWidth;
            float ctrlRatio = Height/(float) Width;
            float paintWidth;
            float paintHeight;
            // Example in a 400 × 300 control: a 200 × 300 page has ratio 1.5 > 0.75, so it is 300
            // tall and 200 wide and starts at x 100. A 600 × 300 page has ratio 0.5, so it is 400
            // wide and 200 tall and starts at y 50.
            if (imgRatio > ctrlRatio)
            {
                // Bias toward height
                paintHeight = Height;
                paintWidth = pageWidth*Height/pageHeight;
            }
            else
            {
                // Bias toward width
                paintWidth = Width;
                paintHeight = pageHeight*Width/pageWidth;
            }
            // Better safe than sorry - don't allow negative widths or heights
            if (paintWidth < 1) paintWidth = 1;
            if (paintHeight < 1) paintHeight = 1;

            // The offsets go negative only when the one-pixel clamp made the page larger than the
            // control.
            float startX = (Width - paintWidth)/2;
            float startY = (Height - paintHeight)/2;
            return new RectangleF(startX, startY, paintWidth, paintHeight);
        }

        /// <summary>
        /// Does nothing when the mode already has the requested value. Turning the mode on fetches
        /// the colors, restarts the spinner at step 0 and starts a Windows Forms timer, whose Tick
        /// runs on the UI thread. Turning it off unhooks and stops the timer and, if a view change
        /// was requested in the meantime, plays it. The field is updated only after the branch has
        /// run, and the control is then invalidated.
        /// </summary>
        private void ChangePleaseWaitMode(bool newValue)
        {
            if (_pleaseWaitModeOn != newValue)
            {
                if (newValue)
                {
                    _pleaseWaitColor1 = MediaSupport.Instance.GetColor(
                        "FoldedCardPreviewer.PleaseWaitColor1", _pleaseWaitColor1);
                    _pleaseWaitColor2 = MediaSupport.Instance.GetColor(
                        "FoldedCardPreviewer.PleaseWaitColor2", _pleaseWaitColor2);
                    _pleaseStep = 0;
                    _pleaseWaitTimer = new Timer();
                    _pleaseWaitTimer.Interval = _pleaseWaitTickInterval;
                    _pleaseWaitTimer.Tick += PleaseWaitTimer_Tick;
                    _pleaseWaitTimer.Start();
                    RenderRequired = true;
                }
                else
                {
                    _pleaseWaitTimer.Tick -= PleaseWaitTimer_Tick;
                    _pleaseWaitTimer.Stop();
                    _pleaseWaitTimer = null;
                    RenderRequired = true;
                    // A view change requested while please-wait mode was on plays here.
                    if (_targetDisplayState != CurrentViewState) AnimateTransition();
                }
                _pleaseWaitModeOn = newValue;
                Invalidate();
            }
        }

        /// <summary>
        /// Each tick advances the spinner one segment and requests a full render. The redraw
        /// happens at the next paint, not inside this handler.
        /// </summary>
        private void PleaseWaitTimer_Tick(object sender, EventArgs e)
        {
            _pleaseStep++;
            RenderRequired = true;
            Invalidate();
        }

        /// <summary>
        /// Releases both bitmaps and every face image, then switches please-wait mode off so that
        /// the timer is stopped and unhooked, before the base Control disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisposeImage(ref _canvas);
            DisposeImage(ref _background);
            DisposeFaceImages();
            PleaseWaitModeOn = false;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A foreach variable cannot be passed by ref, so each image goes through a local copy, and
        /// only that copy is nulled. The dictionary is cleared afterwards so that no disposed image
        /// stays reachable through _pages.
        /// </summary>
        private void DisposeFaceImages()
        {
            foreach (Image img in _pages.Values)
            {
                Image tmp = img;
                DisposeImage(ref tmp);
            }
            _pages.Clear();
        }

        /// <summary>
        /// One drawing instruction: which face (0 to 3) to draw and how. Shadow directions never
        /// read Face, so those primitives leave it at 0.
        /// </summary>
        private class AnimationPrimitive
        {
            public int Face { get; set; }
            public AnimationDirection Direction { get; set; }
        }

        /// <summary>
        /// The primitives drawn together in one frame, in list order from bottom to top.
        /// </summary>
        private class AnimationStep : List<AnimationPrimitive>
        {
        }

        /// <summary>
        /// Ordered steps that share the sequence's time equally. The length before the control's
        /// multiplier is StepDuration × step count.
        /// </summary>
        private class AnimationSequence : List<AnimationStep>
        {
            public AnimationSequence(int stepDuration)
            {
                StepDuration = stepDuration;
            }

            public AnimationSequence()
            {
                StepDuration = DefaultAnimationStepTimeSpan;
            }

            public int StepDuration { get; set; }

            public TimeSpan Duration
            {
                // Example: 5 steps × 200 ms = 1000 ms.
                get { return TimeSpan.FromMilliseconds(StepDuration*Count); }
            }
        }

        /// <summary>
        /// Opens the card in three steps (600 ms by default). The front slides from the centered
        /// position to the right half (the bottom half in landscape). With the inside right page
        /// showing under a fading shadow, the front then folds shut against the fold. Finally the
        /// inside left page unfolds outward from the fold.
        /// </summary>
        private static AnimationSequence FrontToInside = new AnimationSequence
                                                             {
                                                                 new AnimationStep
                                                                     {
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 0,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     MoveToRight
                                                                             }
                                                                     },
                                                                 new AnimationStep
                                                                     {
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 2,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     DrawAtRight
                                                                             },
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     DecreasingShadowRight
                                                                             },
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 0,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     TipUpFromRight
                                                                             }
                                                                     },
                                                                 new AnimationStep
                                                                     {
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 2,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     DrawAtRight
                                                                             },
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 1,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     TipLeftFromCenter
                                                                             }
                                                                     }
                                                             };

        /// <summary>
        /// Reverse of FrontToInside. The inside left page folds against the fold, then the front
        /// unfolds over the inside right page while a shadow grows on that page, and finally the
        /// front slides back to the center.
        /// </summary>
        private static AnimationSequence InsideToFront = new AnimationSequence
                                                             {
                                                                 new AnimationStep
                                                                     {
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 2,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     DrawAtRight
                                                                             },
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 1,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     TipUpFromLeft
                                                                             }
                                                                     },
                                                                 new AnimationStep
                                                                     {
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 2,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     DrawAtRight
                                                                             },
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     IncreasingShadowRight
                                                                             },
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 0,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     TipRightFromCenter
                                                                             }
                                                                     },
                                                                 new AnimationStep
                                                                     {
                                                                         new AnimationPrimitive
                                                                             {
                                                                                 Face = 0,
                                                                                 Direction =
                                                                                     AnimationDirection.
                                                                                     MoveToCenterFromRight
                                                                             }
                                                                     }
                                                             };

        /// <summary>
        /// Used for portrait fronts only. The inside right page folds against the fold over the
        /// fixed left page. The back then unfolds leftward while the left page darkens, and finally
        /// the back slides from the left half to the center.
        /// </summary>
        private static AnimationSequence InsideToBackPortrait = new AnimationSequence
                                                                    {
                                                                        new AnimationStep
                                                                            {
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 1,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            DrawAtLeft
                                                                                    },
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 2,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            TipUpFromRight
                                                                                    }
                                                                            },
                                                                        new AnimationStep
                                                                            {
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 1,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            DrawAtLeft
                                                                                    },
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            IncreasingShadowLeft
                                                                                    },
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 3,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            TipLeftFromCenter
                                                                                    }
                                                                            },
                                                                        new AnimationStep
                                                                            {
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 3,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            MoveToCenterFromLeft
                                                                                    }
                                                                            }
                                                                    };

        /// <summary>
        /// Used for landscape fronts only, five steps (1000 ms by default). The first three repeat
        /// InsideToFront, closing the card to its front at the center. The front then squeezes into
        /// the middle line under a growing shadow, and the back expands out of it as the shadow
        /// fades, as if the closed card were turned over.
        /// </summary>
        private static AnimationSequence InsideToBackLandscape = new AnimationSequence
                                                                     {
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 2,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             DrawAtRight
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 1,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             TipUpFromLeft
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 2,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             DrawAtRight
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             IncreasingShadowRight
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 0,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             TipRightFromCenter
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 0,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             MoveToCenterFromRight
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 0,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             RotateToCenter
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             ToCenterRotateShadow
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 3,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             RotateFromCenter
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             FromCenterRotateShadow
                                                                                     }
                                                                             }
                                                                     };

        /// <summary>
        /// Portrait reverse of InsideToBackPortrait. The back slides to the left half, then folds
        /// shut against the fold while the inside left page's shadow fades, and finally the inside
        /// right page unfolds.
        /// </summary>
        private static AnimationSequence BackToInsidePortrait = new AnimationSequence
                                                                    {
                                                                        new AnimationStep
                                                                            {
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 3,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            MoveToLeft
                                                                                    }
                                                                            },
                                                                        new AnimationStep
                                                                            {
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 1,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            DrawAtLeft
                                                                                    },
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            DecreasingShadowLeft
                                                                                    },
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 3,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            TipUpFromLeft
                                                                                    }
                                                                            },
                                                                        new AnimationStep
                                                                            {
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 1,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            DrawAtLeft
                                                                                    },
                                                                                new AnimationPrimitive
                                                                                    {
                                                                                        Face = 2,
                                                                                        Direction =
                                                                                            AnimationDirection.
                                                                                            TipRightFromCenter
                                                                                    }
                                                                            }
                                                                    };

        /// <summary>
        /// Landscape, five steps. The back turns over to show the front, without shadows, and then
        /// the three FrontToInside steps open the card.
        /// </summary>
        private static AnimationSequence BackToInsideLandscape = new AnimationSequence
                                                                     {
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 3,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             RotateToCenter
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 0,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             RotateFromCenter
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 0,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             MoveToRight
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 2,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             DrawAtRight
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             DecreasingShadowRight
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 0,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             TipUpFromRight
                                                                                     }
                                                                             },
                                                                         new AnimationStep
                                                                             {
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 2,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             DrawAtRight
                                                                                     },
                                                                                 new AnimationPrimitive
                                                                                     {
                                                                                         Face = 1,
                                                                                         Direction =
                                                                                             AnimationDirection.
                                                                                             TipLeftFromCenter
                                                                                     }
                                                                             }
                                                                     };

        /// <summary>
        /// Turns the closed card over. The front squeezes into the middle line while darkening,
        /// then the back expands out of it while the shadow fades. Both orientation tables use it.
        /// </summary>
        private static AnimationSequence FrontToBack = new AnimationSequence
                                                           {
                                                               new AnimationStep
                                                                   {
                                                                       new AnimationPrimitive
                                                                           {
                                                                               Face = 0,
                                                                               Direction = AnimationDirection.
                                                                                               RotateToCenter
                                                                           },
                                                                       new AnimationPrimitive
                                                                           {
                                                                               Direction =
                                                                                   AnimationDirection.
                                                                                   ToCenterRotateShadow
                                                                           }
                                                                   },
                                                               new AnimationStep
                                                                   {
                                                                       new AnimationPrimitive
                                                                           {
                                                                               Face = 3,
                                                                               Direction = AnimationDirection.
                                                                                               RotateFromCenter
                                                                           },
                                                                       new AnimationPrimitive
                                                                           {
                                                                               Direction =
                                                                                   AnimationDirection.
                                                                                   FromCenterRotateShadow
                                                                           }
                                                                   }
                                                           };

        /// <summary>
        /// The same turn in reverse, but with no shadow primitives, so it draws no darkening.
        /// </summary>
        private static AnimationSequence BackToFront = new AnimationSequence
                                                           {
                                                               new AnimationStep
                                                                   {
                                                                       new AnimationPrimitive
                                                                           {
                                                                               Face = 3,
                                                                               Direction = AnimationDirection.
                                                                                               RotateToCenter
                                                                           }
                                                                   },
                                                               new AnimationStep
                                                                   {
                                                                       new AnimationPrimitive
                                                                           {
                                                                               Face = 0,
                                                                               Direction = AnimationDirection.
                                                                                               RotateFromCenter
                                                                           }
                                                                   }
                                                           };

        /// <summary>
        /// Transition table for portrait fronts, keyed first by the current view and then by the
        /// target view; each state maps only to the other two. It refers to the static sequences,
        /// which are initialized before any instance exists.
        /// </summary>
        private readonly Dictionary<CardViewState, Dictionary<CardViewState, AnimationSequence>> _sequencesPortrait =
            new Dictionary<CardViewState, Dictionary<CardViewState, AnimationSequence>>
                {
                    {
                        CardViewState.Front,
                        new Dictionary<CardViewState, AnimationSequence>
                            {
                                {CardViewState.Back, FrontToBack},
                                {CardViewState.Inside, FrontToInside}
                            }
                        },
                    {
                        CardViewState.Inside,
                        new Dictionary<CardViewState, AnimationSequence>
                            {
                                {CardViewState.Back, InsideToBackPortrait},
                                {CardViewState.Front, InsideToFront}
                            }
                        },
                    {
                        CardViewState.Back,
                        new Dictionary<CardViewState, AnimationSequence>
                            {
                                {CardViewState.Inside, BackToInsidePortrait},
                                {CardViewState.Front, BackToFront}
                            }
                        }
                };

        /// <summary>
        /// Landscape table. It differs from the portrait one only for Inside to Back and Back to
        /// Inside, where the card is closed and turned over instead of being folded the other way.
        /// </summary>
        private readonly Dictionary<CardViewState, Dictionary<CardViewState, AnimationSequence>> _sequencesLandscape =
            new Dictionary<CardViewState, Dictionary<CardViewState, AnimationSequence>>
                {
                    {
                        CardViewState.Front,
                        new Dictionary<CardViewState, AnimationSequence>
                            {
                                {CardViewState.Back, FrontToBack},
                                {CardViewState.Inside, FrontToInside}
                            }
                        },
                    {
                        CardViewState.Inside,
                        new Dictionary<CardViewState, AnimationSequence>
                            {
                                {CardViewState.Back, InsideToBackLandscape},
                                {CardViewState.Front, InsideToFront}
                            }
                        },
                    {
                        CardViewState.Back,
                        new Dictionary<CardViewState, AnimationSequence>
                            {
                                {CardViewState.Inside, BackToInsideLandscape},
                                {CardViewState.Front, BackToFront}
                            }
                        }
                };

        /// <summary>
        /// Every member has a case in RenderAnimationSequence. A member added without a case there
        /// makes that method throw as soon as a sequence uses it.
        /// </summary>
        private enum AnimationDirection
        {
            MoveToRight,
            MoveToLeft,
            DrawAtRight,
            TipUpFromRight,
            TipUpFromLeft,
            DrawAtCenter,
            TipLeftFromCenter,
            TipRightFromCenter,
            DrawAtLeft,
            MoveToCenterFromRight,
            MoveToCenterFromLeft,
            IncreasingShadowRight,
            IncreasingShadowLeft,
            DecreasingShadowRight,
            DecreasingShadowLeft,
            RotateToCenter,
            RotateFromCenter,
            ToCenterRotateShadow,
            FromCenterRotateShadow
        }

        /// <summary>
        /// Numbered 0 to 2. These numbers are not face indexes: Back is 2, while the back face is
        /// index 3.
        /// </summary>
        public enum CardViewState
        {
            Front = 0,
            Inside = 1,
            Back = 2
        }

        private void InitializeComponent()
        {
        }
    }
}
