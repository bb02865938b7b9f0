/*
 * Runs a kiosk screen where the customer adds and edits text on a greeting-card page. The text is
 * shown in either a 480-pixel or an 885-pixel composition editor, and both editors feed the same
 * layer-change handler. Activation asks the controller to enter the form and begin editing, then
 * posts RenderPreview. When the controller's PagePreviewReady event fires,
 * SetupImaCompositionEditor rebuilds the active editor's layers from the controller's
 * LayeredComposite, and may append a new sample-text layer. Editor events write location, angle
 * and scale back into the layered objects and refresh enable flags, which the option panels read
 * through the overridden ITextEditPanel properties. The _largePreview flag picks the editor every
 * action targets, and navigating forward drops caption-less layers and commits the composite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Most ITextEditPanel members near the end forward straight to the controller. The option
	/// panels, which are built with this form as their owner, therefore read and write the
	/// controller's state through this object.
	/// </summary>
	public class FormEditAddTextMyGreetingsXL : FormEditAddTextWithPreviewXL, IKioskViewTransition, ITextEditPanel
	{

		/// <summary>
		/// Shared media support instance, used here only to look up localized strings by key.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// Created lazily by MyController, and only when there is no real controller and DebugMode
		/// is on.
		/// </summary>
		private FormEditAddTextWithPreviewXL.DummyController _dummy;
		/// <summary>
		/// The four move flags are refreshed by CanShiftSelectedLayer in RenderImage and
		/// UpdatePanelButtons. They are exposed read-only through the moveXEnabled properties,
		/// whose setters ignore the value.
		/// </summary>
		bool _moveDownEnabled = true;
		bool _moveUpEnabled = true;
		bool _moveLeftEnabled = true;
		bool _moveRightEnabled = true;

		/// <summary>
		/// Filled once in the constructor. Used as the caption of a newly added text layer when the
		/// controller has no default caption.
		/// </summary>
		private string defaultYourText = "";

		/// <summary>
		/// Page size in inches, defaulting to 6.5 by 4.5 until FindProductDimensions replaces it.
		/// It is passed to ConvertToTextSize as this.width and this.height, because
		/// SetupImaCompositionEditor has locals of the same names.
		/// </summary>
		double width = 6.5;
		double height = 4.5;
		/// <summary>
		/// Upper scale limit handed to SetLayerMaxScale. FindProductDimensions resets it to the
		/// page's long-to-short ratio, and a location-limit ROI overwrites it with the ROI width.
		/// </summary>
		double maxScale = 1.0;
		/// <summary>
		/// CanShrinkSelectedLayer reports false once the selected layer's scale is at or below this
		/// value.
		/// </summary>
		double minScale = 0.2;
		/// <summary>
		/// Returned through PanAmt, whose setter ignores assignments.
		/// </summary>
		float _panAmt= 0.01f;

		/// <summary>
		/// Both limits are handed to the controller on every activation. MaxLines is raised later
		/// when a suggested text has at least this many lines.
		/// </summary>
		private int _maxLines = 40;
		private int _maxCharacters = 100;

		private PositionDialogXL _positionPanel;
		private ColorSelectionPanel2XL _colorPanel;
		private FontSelectionPanel2XL _fontPanel;
		private AlignmentPanel2XL _alignmentPanel;
		private CustomColorSelectionPanel _customColorPanel;
		private TextOptionsPanelXL _textOptionsPanel;

		// the background under the layered composite
		public ILayeredBackground _background = null;

		// logger
		private LoggingHelper _logger = null;

		/// <summary>
		/// Set on activation and cleared just before navigating away. While it is false,
		/// RenderPreview and MyController_PagePreviewReady return at once, so a preview finishing
		/// after the form is left is dropped.
		/// </summary>
		private bool _formActive;
		/// <summary>
		/// True while _field holds the sample text fully selected. The next keystroke then either
		/// keeps it with the selection removed or clears it, depending on the key.
		/// </summary>
		private bool _isSampleText;
		/// <summary>
		/// Written only by ShowOtherControls and by activation. Every method that acts on "the"
		/// editor uses it to choose between imaCompositionEditorBig and imaCompositionEditor1.
		/// </summary>
		private bool _largePreview;
		/// <summary>
		/// Set when activation fails, so VerifyPrevious lets HandlePrevious go back without the
		/// base check. It is cleared again before activation finishes.
		/// </summary>
		private bool _forcePrevious;
		/// <summary>
		/// Cleared around SetLayerMaxScale in SetupImaCompositionEditor. While it is false, a
		/// Movement event does not mark a caption as moved. Its default is false until the first
		/// layer loop runs.
		/// </summary>
		private bool textMovedByMouse;

		/// <summary>
		/// Ref targets for GetLayerInfo in RotateText. Only angle is read back afterwards.
		/// </summary>
		private object editorTag;
		private double x;
		private double y;
		private double scale;
		private double angle;

		/// <summary>
		/// Static, so one lock serializes editor setup across every instance of this form.
		/// </summary>
		private static object _renderLock = new object();

		#region constructor and cleanup code

		/// <summary>
		/// InitializeComponent must run first because it creates both editors that the following
		/// lines configure. Both editors get the same scaling, hit-test and ROI defaults, so
		/// switching between them keeps layer behaviour alike.
		/// </summary>
		public FormEditAddTextMyGreetingsXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			MessageTextKey = "FormEditAddTextMyGreetings.Message";

			_logger = new LoggingHelper("FormEditAddTextMyGreetingsXL");

			/// Set Compostion editor to default to edge to edge 
			imaCompositionEditor1.DefaultScaleApplicationMode = ScaleApplicationMode.EdgeToEdge;
			imaCompositionEditor1.LayerHitTestMode = ImaCompositionEditor.HitTestMode.OnLayerContent;
			imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.Ignore;

			/// Set Big Compostion editor to default to edge to edge 
			imaCompositionEditorBig.DefaultScaleApplicationMode = ScaleApplicationMode.EdgeToEdge;
			imaCompositionEditorBig.LayerHitTestMode = ImaCompositionEditor.HitTestMode.OnLayerContent;
			imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.Ignore;

			// The big editor starts hidden. SetLargePreviewMode is what shows it.
			imaCompositionEditorBig.Visible = false;

			defaultYourText = _mm.GetTextString("MyGreetings.YourTextHere");
		}

		/// <summary>
		/// Returns the controller cast to the MyGreetings interface. In DebugMode with no
		/// controller, it returns a dummy that is built once and reused. Both branches use an as
		/// cast, so an object that does not implement the interface yields null.
		/// </summary>
		private FormEditAddTextMyGreetings.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new FormEditAddTextWithPreviewXL.DummyController(null);
					}
					return _dummy as FormEditAddTextMyGreetings.IController;
				}
				return Controller as FormEditAddTextMyGreetings.IController;
			}
		}

		/// <summary>
		/// Both editors are unhooked from the shared layer-change handler, which the designer code
		/// attached. Each editor is hidden, emptied with RemoveAllLayers(true), disposed and
		/// nulled. This happens before the preview subscription is removed and the base class
		/// disposes the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (imaCompositionEditor1 != null)
				{
					imaCompositionEditor1.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(imaCompositionEditor1_layerchanged);
					imaCompositionEditor1.Visible = false;
					imaCompositionEditor1.RemoveAllLayers(true);
					imaCompositionEditor1.Dispose();
					imaCompositionEditor1 = null;
				}
				if (imaCompositionEditorBig != null)
				{
					imaCompositionEditorBig.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(imaCompositionEditor1_layerchanged);
					imaCompositionEditorBig.Visible = false;
					imaCompositionEditorBig.RemoveAllLayers(true);
					imaCompositionEditorBig.Dispose();
					imaCompositionEditorBig = null;
				}

				// Removing the handler here stops later controller previews from reaching a form
				// whose editors are already null.
				MyController.PagePreviewReady -= new FormEditAddTextMyGreetings.PagePreviewReadyHandler(MyController_PagePreviewReady);

				if (components != null)
				{
					components.Dispose();
				}

			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disposes and nulls the text-options, color, alignment, font and position panels. It
		/// leaves _customColorPanel as it is. anybuttonclicked calls it before opening most panels,
		/// so only one of these panels is live at a time.
		/// </summary>
		void DisposeEditPanels()
		{
			if (_textOptionsPanel != null)
			{
				_textOptionsPanel.Dispose();
				_textOptionsPanel = null;
			}
			if (_colorPanel != null)
			{
				_colorPanel.Dispose();
				_colorPanel = null;
			}
			if (_alignmentPanel != null)
			{
				_alignmentPanel.Dispose();
				_alignmentPanel = null;
			}
			if (_fontPanel != null)
			{
				_fontPanel.Dispose();
				_fontPanel = null;
			}
			if (_positionPanel != null)
			{
				_positionPanel.Dispose();
				_positionPanel = null;
			}

		}
		#endregion

		#region Form Activation and Deactivation
		/// <summary>
		/// This method is called when the KioskFormBase becomes the active form 
		/// </summary>
		public override void KioskViewActivated()
		{
			// Marks the form active before the controller calls below, so a preview raised during
			// them is not ignored.
			_formActive = true;
			HookUpEventHandlers();

			// Both editors are hidden and small mode is assumed. SetupImaCompositionEditor shows
			// imaCompositionEditor1 again when the first preview arrives.
			imaCompositionEditor1.Visible = false;
			imaCompositionEditorBig.Visible = false;
			_largePreview = false;

			// If EnteringForm throws, the error is logged, a modal alert is shown and the form
			// goes back. Execution still continues with the steps below once HandlePrevious
			// returns.
			try
			{
				MyController.EnteringForm();
			}
			catch (Exception ex)
			{
				// Unable to display this image 
				_logger.LogErr("Exception occurred in FormEditAddTextMyGreetings.EnteringForm() : {0}.", ex.ToString());
				KioskMessageBoxXL f = new KioskMessageBoxXL();
				f.TextColor = Color.White;
				f.LabelDatabaseKeys = "Common.OK";
				f.ButtonDatabaseKeys = "Dialog.Button.OK";
				f.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				f.BackgroundDatabaseKey = "Dialog.Background.Alert";
				f.ShowDialog();
				f.Dispose();
				f = null;
				_forcePrevious = true;
				HandlePrevious();
			}

			// The line and character limits are passed to the controller before BeginEditing runs.
			MyController.MaxLines = _maxLines;
			MyController.MaxCharacters = _maxCharacters;

			// Failure handling is the same as for EnteringForm: log, alert, then force a return
			// through HandlePrevious.
			try
			{
				MyController.BeginEditing();
			}
			catch (Exception ex)
			{
			// Unable to display this image 
			_logger.LogErr("Exception occurred in FormEditAddTextMyGreetings.BeginEditing() : {0}.", ex.ToString());
			KioskMessageBoxXL f = new KioskMessageBoxXL();
			f.TextColor = Color.White;
			f.LabelDatabaseKeys = "Common.OK";
			f.ButtonDatabaseKeys = "Dialog.Button.OK";
			f.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
			f.BackgroundDatabaseKey = "Dialog.Background.Alert";
			f.ShowDialog();
			f.Dispose();
			f = null;
			_forcePrevious = true;
			HandlePrevious();
			}
			
			// Cleared after both attempts, so later Previous presses go through
			// base.VerifyPrevious again.
			_forcePrevious = false;

			// The preview is sized for the 480 by 480 small editor, because activation always
			// starts in small mode.
			MyController.PreviewSize = imaCompositionEditor1.Size;

			// Runs the keyboard load handler directly, then hides the base preview controls and
			// sets up the IME keys.
			KeyboardDialog_Load(this, null);
			ConfigurePreview();
			ConfigureIMEControls();

			// BeginInvoke queues RenderPreview on the message loop, so it runs after activation
			// returns. Its GetPreview call later leads to PagePreviewReady, which builds the
			// editor layers.
			this.BeginInvoke(new MethodInvoker(RenderPreview));
		}

		/// <summary>
		/// Removing before adding keeps exactly one subscription, however many times the form is
		/// activated.
		/// </summary>
		private void HookUpEventHandlers()
		{
			MyController.PagePreviewReady -= new FormEditAddTextMyGreetings.PagePreviewReadyHandler(MyController_PagePreviewReady);
			MyController.PagePreviewReady += new FormEditAddTextMyGreetings.PagePreviewReadyHandler(MyController_PagePreviewReady);
		}

		#endregion

		#region Large Preview

		/// <summary>
		/// ShowOtherControls sets _largePreview first, so the rest of the form sees the new mode at
		/// once. Both editors are hidden and suspended, PreviewSize is set to the target editor,
		/// and the target is rebuilt from the current product and shown. The card background image
		/// is visible only behind the big editor.
		/// </summary>
		protected virtual void SetLargePreviewMode(bool largePreview)
		{
			ShowOtherControls(!largePreview);
			if (largePreview)
			{
				imaCompositionEditorBig.SuspendVisualSynchronization();
				imaCompositionEditorBig.Visible = false;
				imaCompositionEditor1.SuspendVisualSynchronization();
				imaCompositionEditor1.Visible = false;
				MyController.PreviewSize = imaCompositionEditorBig.Size;
				SetupImaCompositionEditor(imaCompositionEditorBig, MyController.CurrentProduct);
				imaCompositionEditorBig.ResumeVisualSynchronization();
				imaCompositionEditorBig.Visible = true;
				imageBoxCardBackground.Visible = true;
			}
			else
			{
				imaCompositionEditorBig.SuspendVisualSynchronization();
				imaCompositionEditorBig.Visible = false;
				imaCompositionEditor1.SuspendVisualSynchronization();
				imaCompositionEditor1.Visible = false;
				MyController.PreviewSize = imaCompositionEditor1.Size;
				SetupImaCompositionEditor(imaCompositionEditor1, MyController.CurrentProduct);
				imaCompositionEditor1.ResumeVisualSynchronization();
				imaCompositionEditor1.Visible = true;
                imageBoxCardBackground.Visible = false;

			}
		}

		#endregion

		/// <summary>
		/// Plays the screen audio and requests a new page preview. The result arrives
		/// asynchronously through MyController_PagePreviewReady.
		/// </summary>
		protected virtual void RenderPreview()
		{
			// Render the image if this form is active 
			if (_formActive)
			{
				PlayAudio();
				MyController.GetPreview();
			}
		}

        /// <summary>
        /// Sets width, height and maxScale from the current product. Portrait keeps the page sizes
        /// as they are, and maxScale is the height-to-width ratio, never below 1.0. Example: a
        /// portrait page 4.5 wide and 6.5 high gives maxScale 6.5/4.5 ≈ 1.44, width 4.5 and height
        /// 6.5. A landscape product swaps the page width and height into width and height. Any
        /// error is only logged, and the fields keep their previous values.
        /// </summary>
        void FindProductDimensions()
        {
            try
            {
                if (MyController.CurrentProduct._orientation == MGCHelper.Orientation.Portrait)
                {
                    maxScale = Math.Max(1.0, MyController.CurrentProduct._pageHeightInInches / MyController.CurrentProduct._pageWidthInInches);
                    width = MyController.CurrentProduct._pageWidthInInches;
                    height = MyController.CurrentProduct._pageHeightInInches;
                }
                else
                {
                    maxScale = Math.Max(1.0, MyController.CurrentProduct._pageWidthInInches / MyController.CurrentProduct._pageHeightInInches);
                    width = MyController.CurrentProduct._pageHeightInInches;
                    height = MyController.CurrentProduct._pageWidthInInches;
                }

            }
            catch (Exception ex)
            {
                _logger.LogErr("Error setting max scale of imaCompositionEditor {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Sets up the Image Composition Editor with the composition information from the controller
        /// </summary>
        /// <param name="editor">ICE to add the composition information to </param>
        /// <param name="pageInfo">The page whose composition is added to the ICE</param>
        private void SetupImaCompositionEditor(ImaCompositionEditor editor, CreativePageInfo pageInfo)
        {
            // lock for render or setup, but do not poll for tag lock on user interaction (i.e. 'editor Queues Events')
            lock (_renderLock)
            {
                // Resets maxScale for this product before the per-layer limits below. With a
                // location-limit ROI, maxScale is then overwritten by the ROI width and carries
                // over to every later layer.
                FindProductDimensions();

                // The page info is kept on the editor's Tag.
                editor.Tag = pageInfo;
                editor.SuspendVisualSynchronization();
                // The editor is emptied before each rebuild, so repeated previews do not stack
                // layers. The background always becomes layer 0, so every text layer's editor
                // index is its composite index plus one. This offset is why ActiveTextLayer is
                // always CurrentLayer - 1.
                editor.RemoveAllLayers(false);
                editor.AddLayer(MyController.LayeredComposite.Background.GetImageForEditor(editor.LongSideSize), MyController.LayeredComposite.Background);
                editor.ResumeVisualSynchronization();


				// set up text blocks for editing
				
				editor.SuspendVisualSynchronization();
                // Each composite object gets an editor layer, in composite order, with an image
                // sized to the editor's long side. Each object's ClientObj is cast directly to
                // NodeInfo, so every object is expected to carry one.
                for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
				{
					ILayeredObject lo = MyController.LayeredComposite.GetLayeredObject(i);
					int index = editor.AddLayer(lo.GetImageForEditor(editor.LongSideSize), lo);
					MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;

					// With a location-limit ROI, the layer is confined to the ROI as a whole,
					// scaled edge to edge, and capped at the ROI width. Example: an ROI 0.8 wide
					// caps scale at 0.8. Without an ROI, the layer keeps its native size and the
					// page-ratio cap.
					if (MyController.LocationLimitModeRoi != null)
					{
						RectangleF rect = (RectangleF)MyController.LocationLimitModeRoi;
						editor.SetLayerContainRoi(index, rect);
						editor.SetLayerLocationLimitMode(index, ImaCompositionEditor.LocationLimitMode.TotalLayer);
						editor.SetLayerScaleApplicationMode(index, ScaleApplicationMode.EdgeToEdge);
						maxScale = rect.Width;
					}
					else
					{
						editor.SetLayerScaleApplicationMode(index, ScaleApplicationMode.NativeSize);
					}

					// Movement events raised while the cap is applied do not mark a caption as
					// moved, because textMovedByMouse is false here.
					textMovedByMouse = false;
					editor.SetLayerMaxScale(index, maxScale);
					textMovedByMouse = true;

                    // Editable text gets a dotted outline: opaque grey with half-transparent
                    // white, in 2-on-2 dashes. Read-only suggested text has no outline.
                    if (!ni.textAttributes.SuggestedTextReadonly)
                    {
                        Color grey = Color.Gray;
                        Color white = Color.White;
                        editor.EnableLayerBoundsHighlight(index, Color.FromArgb(255, grey), Color.FromArgb(128, white), DashStyle.Dot, new float[] { ((float)2.0), ((float)2.0) });
                    }
					
					// Selectability tells the cases apart. Read-only suggested text can never be
					// selected, while position-read-only text and fully editable text are selected
					// by hits inside the layer. Movability and rotatability are passed exactly as
					// written in each branch.
					if (ni.textAttributes.SuggestedTextReadonly)
					{
						editor.SetLayerProperties(index, Movability.PadRelative, Sizeability.FixedAspect, Rotatability.ByDegree, Selectability.Unselectable);
					}
					else if (ni.textAttributes.PositionReadonly)
					{
                        editor.SetLayerProperties(index, Movability.PadRelative, Sizeability.FixedAspect, Rotatability.ByDegree, Selectability.InteriorOnly);
					}
					else
					{
                        editor.SetLayerProperties(index, Movability.None, Sizeability.FixedAspect, Rotatability.NothingLocked, Selectability.InteriorOnly);
					}
				}
                
				// When the controller asks for a new text area, a sample-text node is built,
				// appended to the page and the composite, and given its own selected editor layer.
				// addingText is then cleared so the next rebuild does not add it again.
				if (MyController.addingText)
				{
					// These locals shadow the width and height fields, and the values are
					// normalized page coordinates. Without an ROI, the new box sits at (0.25,
					// 0.75) with size 0.5 by 0.15.
					string text = "";
					string font = "Arial";
					float width = 0.5f;
					float height = 0.15f;
					float xValue = 0.25f;
					float yValue = 0.75f; // center the first text field horizontally

					// With an ROI, only the top edge moves, to the ROI's vertical midpoint.
					// Example: an ROI at Y 0.2 with height 0.6 gives yValue 0.5.
					if (MyController.LocationLimitModeRoi != null)
					{
						RectangleF containRect = (RectangleF)MyController.LocationLimitModeRoi;
						width = ((float)0.5);
						height = ((float)0.15);
						xValue = 0.25f;
						yValue = containRect.Y + containRect.Height / 2;

					}
					RectangleF loca = new RectangleF(xValue, yValue, width, height);
					MGCHelper.NodeInfo ni = new MGCHelper.NodeInfo();
					MGCHelper.TextAttributes ta = new MGCHelper.TextAttributes();
					// The controller's default caption wins. Otherwise the localized placeholder
					// read in the constructor is used.
					if (MyController.HasDefaultCaption())
						text = MyController.GetDefaultCaption();
					else
						text = defaultYourText;
					// Color stays black unless the controller suggests one. Suggested components
					// in the range 0 to 1 are scaled to 0–255 by truncation, so 0.5 becomes 127.
					int r = 0, g = 0, b = 0;
					font = "Comic Sans MS";
					if (MyController.SuggestedTextFont != null)
						font = MyController.SuggestedTextFont;
					if (MyController.SuggestedTextColor != (double[])null &&
						MyController.SuggestedTextColor != null)
					{
						double[] temp = MyController.SuggestedTextColor;
						r = (int)(temp[0] * 255);
						g = (int)(temp[1] * 255);
						b = (int)(temp[2] * 255);
					}

					// The new node is text-only, not user-filled, fully editable, centered, 36
					// points, and marked as sample text that is not appendable.
					ni.imageAttributes = null;
					ni.nodeType = MGCHelper.NodeType.Text;
					ni.userFilled = false;
					ta.Location = loca;
					ta.Font = font;
					ta.FontColor = new double[] { r, g, b };
                    ta.FontColorReadonly = false;
					ta.FontReadonly = false;
					ta.FontSize = 36;
                    ta.FontSizeReadonly = false;
					ta.Justification = new Velneto.RetailPlatform.Imaging.Common.TextJustification(Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Center);
                    ta.JustificationReadonly = false;
					ta.PositionReadonly = false;
					ta.SuggestedText = text;
					ta.SuggestedTextIsAppendable = false;
					ta.SuggestedTextIsSampleTextOnly = true;
					ta.SuggestedTextReadonly = false;
					ni.textAttributes = ta;
					// Appending to pageInfo._nodes makes the page itself carry the new text node.
					pageInfo._nodes.Add(ni);

					// The Roi uses the local box size, and ConvertToTextSize uses the page-inch
					// fields set by FindProductDimensions.
					Roi loc = new Roi(ta.Location.X, ta.Location.Y, width, height);
					LayeredText mylt = new LayeredText(text, Color.FromArgb(r, g, b), font, ta.Justification, false, false, false);
					mylt.TextSize = mylt.ConvertToTextSize((int)ta.FontSize, this.width, this.height);
					mylt.ClientObj = ni;
					
					// Because the node is sample-only, the real caption stays null while the
					// suggested caption is enabled on the layer.
					if (ni.textAttributes.SuggestedTextIsSampleTextOnly)
					{
						mylt.TextCaption = null;
						mylt.SuggestedTextCaption = ni.textAttributes.SuggestedText;
						mylt.EnableSuggestedText = true;  
					}
					// The object is added to the composite before its editor layer, so its
					// composite index equals the new layer index minus one.
					MyController.LayeredComposite.AddLayeredObject(mylt);
					mylt.SetTextAlignmentToJustification(loc);

					// The new layer gets the same outline and properties as an editable text layer
					// loaded above.
					int index = editor.AddLayer(mylt.GetImageForEditor(editor.LongSideSize), mylt);
					Color grey = Color.Gray;
					Color white = Color.White;
					editor.EnableLayerBoundsHighlight(index, Color.FromArgb(255, grey), Color.FromArgb(128, white), DashStyle.Dot, new float[] { ((float)2.0), ((float)2.0) });
					editor.SetLayerProperties(index, Movability.None, Sizeability.FixedAspect, Rotatability.NothingLocked, Selectability.InteriorOnly);

					if (MyController.LocationLimitModeRoi != null)
					{
						RectangleF rect = (RectangleF)MyController.LocationLimitModeRoi;
						editor.SetLayerContainRoi(index, rect);
						editor.SetLayerLocationLimitMode(index, ImaCompositionEditor.LocationLimitMode.TotalLayer);
						editor.SetLayerScaleApplicationMode(index, ScaleApplicationMode.EdgeToEdge);
						maxScale = rect.Width;
					}
					else
					{
						editor.SetLayerScaleApplicationMode(index, ScaleApplicationMode.NativeSize);
					}

					editor.SetLayerMaxScale(index, maxScale);

					// Example: with two existing text objects in layers 1 and 2, the new layer is
					// index 3, so CurrentLayer becomes 3 and ActiveTextLayer becomes 2.
					MyController.CurrentLayer = index;
					MyController.ActiveTextLayer = index - 1;
					MyController.addingText = false;
					MyController.Caption = text;
				}

				// Set selected layer and set to next layer if needed.
                editor.SelectedLayerIndex = MyController.CurrentLayer;
                // When the selected index exists in this editor, ActiveTextLayer is derived again
                // from it with the background offset.
                if (editor.LayerCount > MyController.CurrentLayer)
                {
                    MyController.ActiveTextLayer = MyController.CurrentLayer - 1;
                }
                editor.ResumeVisualSynchronization();
                // This is what makes the editor visible again after activation or a mode switch
                // hid it.
                if (!editor.Visible)
                {
                    editor.Show();
                }
            }

			// Counted outside the lock. The next-area button is enabled only when the composite
			// holds at least two text objects.
			int numLayeredTexts = 0;
			for (int j = 0; j < MyController.LayeredComposite.LayeredObjectCount; j++)
			{
				if (MyController.LayeredComposite.GetLayeredObject(j) is LayeredText)
					numLayeredTexts++;
			}

			if (numLayeredTexts > 1)
			{
                nextTextAreaBtn.Enabled = true;
			}
			else
			{
                nextTextAreaBtn.Enabled = false;
			}

        }

        /// <summary>
        /// Larger and Smaller are disabled when there are no objects, the selection is not text, or
        /// the hole's font size is read-only. Otherwise the editor decides Larger, and
        /// CanShrinkSelectedLayer decides Smaller. An editor with no layers leaves both buttons as
        /// they were. Focus then returns to _field so keyboard input continues.
        /// </summary>
        private void UpdateButtons()
        {
            // Small Preview
            ImaCompositionEditor editor = null;
            if (_largePreview)
                editor = imaCompositionEditorBig;
            else
                editor = imaCompositionEditor1;

            if (MyController.LayeredComposite.LayeredObjectCount == 0 ||
                !(SelectedLayer(editor) is ILayeredText) ||
                MyController.CurrentTextHoleAttrs.FontSizeReadonly)
            {
                mBtnLarger.Enabled = false;
                mBtnSmaller.Enabled = false;
            }
            else
            {
				if (editor.LayerCount > 0)
				{
					mBtnLarger.Enabled = editor.CanEnlargeSelectedLayer();
					mBtnSmaller.Enabled = CanShrinkSelectedLayer();
				}
			}

			_field.Focus();
        }

		/// <summary>
		/// Update the buttons on the panel
		/// </summary>
		private void UpdatePanelButtons()
		{
            // Small Preview
            ImaCompositionEditor editor = null;
            if (_largePreview)
                editor = imaCompositionEditorBig;
            else
                editor = imaCompositionEditor1;

			try
			{
				if (MyController.LayeredComposite.LayeredObjectCount == 0 ||
					!(SelectedLayer(editor) is ILayeredText))
				{
					// The form is repainted before the flags are cleared.
					Invalidate();
					Update();

					MyController.FontEnabled = false;
					MyController.ColorEnabled = false;
					MyController.SizeUpEnabled = false;
					MyController.SizeDownEnabled = false;
					MyController.AlignmentEnabled = false;
					MyController.PositionEnabled = false;
					MyController.AddTextEnabled = true;
					MyController.EditTextEnabled = false;
					MyController.DeleteTextEnabled = false;
				}
				else
				{
					MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)SelectedLayer(editor).ClientObj;

					if (ni.textAttributes.FontReadonly)
					{
						MyController.FontEnabled = false;
					}
					else
					{
						MyController.FontEnabled = true;
					}
					if (ni.textAttributes.FontColorReadonly)
					{
						MyController.ColorEnabled = false;
					}
					else
					{
						MyController.ColorEnabled = true;
					}

					if (ni.textAttributes.FontSizeReadonly)
					{
						MyController.SizeUpEnabled = false;
						MyController.SizeDownEnabled = false;
					}
					else
					{
						// The true values are replaced at once by the editor's actual enlarge and
						// shrink checks.
						MyController.SizeUpEnabled = true;
						MyController.SizeDownEnabled = true;
						MyController.SizeUpEnabled = editor.CanEnlargeSelectedLayer();
						MyController.SizeDownEnabled = CanShrinkSelectedLayer();
					}


					if (ni.textAttributes.JustificationReadonly)
					{
						MyController.AlignmentEnabled = false;
					}
					else
					{
						MyController.AlignmentEnabled = true;
					}

					if (ni.textAttributes.PositionReadonly)
					{
						MyController.PositionEnabled = false;
					}
					else
					{
						MyController.PositionEnabled = true;
					}
					// While a text layer is selected, Add, Edit and Delete are always off.
					MyController.AddTextEnabled = false;
					MyController.EditTextEnabled = false;
					MyController.DeleteTextEnabled = false;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error setting the state for the edit panels {0}", ex.ToString());
			}
			if (_colorPanel != null)
			{
				_colorPanel.UpdateButtons();
			}
			if (_alignmentPanel != null)
			{
				_alignmentPanel.UpdateButtons();
			}
			if (_fontPanel != null)
			{
				_fontPanel.UpdateButtons();
			}
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.UpdateButtons();
            }
			if (_positionPanel != null)
			{
				// The position panel's arrows depend on the move flags, so they are refreshed
				// before its UpdateButtons call.
				editor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled,
													out _moveLeftEnabled, out _moveRightEnabled);
				_positionPanel.UpdateButtons();
			}
		}

        /// <summary>
        /// Ignored when the form is inactive. Otherwise it re-posts itself to the UI thread when
        /// raised from another thread, stores the page and rebuilds the active editor. If the
        /// current caption is still the sample text (sample-only and not appendable), _field is
        /// filled and the text fully selected, so the first key replaces it. Failures are only
        /// warnings, since a render may finish as the form closes.
        /// </summary>
        void MyController_PagePreviewReady(int page , CreativePageInfo pageInfo)
        {
            try
            {
                if (!_formActive)
                    return;

                if (InvokeRequired)
                {
                    FormEditAddTextMyGreetings.PagePreviewReadyHandler handler = new FormEditAddTextMyGreetings.PagePreviewReadyHandler(MyController_PagePreviewReady);
                    this.BeginInvoke(handler, page, pageInfo);
                    return;
                }

                MyController.CurrentProduct = pageInfo;

				if (_largePreview)
				{
					SetupImaCompositionEditor(imaCompositionEditorBig, pageInfo);
				}
				else
				{
					SetupImaCompositionEditor(imaCompositionEditor1, pageInfo);
				}

				// The read-only suggested-text box follows the alignment of the input field.
				suggestedTextField.TextAlign = _field.TextAlign;

				if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) &&
					MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly &&
					!MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
				{
					_isSampleText = true;
					try
					{
						string text;
						string[] lines;
						int selectionLength;

						MyController.ParseTextLines(out text, out lines, out selectionLength);

						_field.Text = text;
						_field.Lines = lines;
						_field.SelectionStart = 0;
						_field.SelectionLength = selectionLength;
						// The controller's caret position matches the end of the selection, not
						// its start at 0.
						MyController.textBoxSelectionStart = selectionLength;
						_field.Focus();
					}
					catch (Exception ex)
					{
						_logger.LogErr("Error trying to select all the text {0}", ex.ToString());
					}
				}
                hidePleaseWait();
                _field.Focus();
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + ex.ToString());
            }

        }
        /// <summary>
        /// Maps the controller justification's name to the field's alignment. A name other than
        /// Center, Right or Left leaves the alignment unchanged. Any non-null justification marks
        /// the form as changed.
        /// </summary>
        protected override void UpdateAlignment()
        {
            try
            {
                if (MyController.Justification2 != null)
                {
                    switch (MyController.Justification2.ToString())
                    {
                        case "Center":
                            _field.TextAlign = HorizontalAlignment.Center;
                            break;
                        case "Right":
                            _field.TextAlign = HorizontalAlignment.Right;
                            break;
                        case "Left":
                            _field.TextAlign = HorizontalAlignment.Left;
                            break;
                    }
                    _changesMade = true;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Error Updating Alignment" + ex + ex.StackTrace);
            }

        }	
        /// <summary>
        /// The base preview viewer and the next-color, next-font, position and alignment buttons
        /// are hidden, because editing happens in the composition editors.
        /// </summary>
        protected override void ConfigurePreview() 
        {
            previewViewer.Visible = false;
            mBtnNextColor.Visible = false;
            mBtnNextFont.Visible = false;
            mBtnPosition.Visible = false;
            mBtnAlignment.Visible = false;
        }

        /// <summary>
        /// A failed activation sets _forcePrevious, which skips the base check.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (_forcePrevious)
                return true;
            return base.VerifyPrevious();
        }

		/// <summary>
		/// Uses the Navigator to move forward on the stack to the next formation
		/// </summary>
		protected override void NavigateOne()
		{
			// remove NullLayeredObjects 
			for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
			{
				// Removes every object whose caption is empty or null. i is decremented after each
				// removal so the object that moves into slot i is checked too. Example: with three
				// objects where object 1 is empty, it is removed, i returns to 0 and then checks
				// the former object 2. Each object is cast with as to ILayeredText before
				// TextCaption is read.
				if (String.IsNullOrEmpty((MyController.LayeredComposite.GetLayeredObject(i) as ILayeredText).TextCaption))
				{
                    MyController.LayeredComposite.RemoveLayeredObject(i);
                    i--;
                }
            }
            // The cleaned composite is stored through the layered-composite edit and committed
            // with EndEdit(true).
            LayeredCompositeHelper helper = MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
			helper.LayeredComposite = MyController.LayeredComposite;
			MyController.Editor.EndEdit(true);
            // Both editors are emptied and the form marked inactive before Navigate, so a preview
            // finishing late is ignored.
            imaCompositionEditor1.RemoveAllLayers(false);
            imaCompositionEditorBig.RemoveAllLayers(false);
			_formActive = false;
			Navigator.Navigate("continue");
		}

		/// <summary>
		/// Uses the Navigator to move forward on the stack to the next formation
		/// </summary>
		protected override void NavigateTwo()
		{
			// remove NullLayeredObjects 
			for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
			{
				// Same cleanup, commit and navigation as NavigateOne, including the "continue"
				// target.
				if (String.IsNullOrEmpty((MyController.LayeredComposite.GetLayeredObject(i) as ILayeredText).TextCaption))
				{
					MyController.LayeredComposite.RemoveLayeredObject(i);
					i--;
				}
			}
			LayeredCompositeHelper helper = MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
			helper.LayeredComposite = MyController.LayeredComposite;
			MyController.Editor.EndEdit(true);
			imaCompositionEditor1.RemoveAllLayers(false);
			imaCompositionEditorBig.RemoveAllLayers(false);
			_formActive = false;
			Navigator.Navigate("continue");
		}

		public override void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			// While the sample text is selected, Backspace, Left, Right and Delete keep the
			// caption, drop the selection and put the caret at the end of the parsed text. Any
			// other key first clears the caption, so the typed character replaces the sample. The
			// field is rebuilt before base.KeyboardKeystroke applies the key.
			if (_isSampleText)
			{
				switch (eventType)
				{
					case KeyboardControlEventType.BACK_SPACE:
					case KeyboardControlEventType.LEFT:
					case KeyboardControlEventType.RIGHT:
					case KeyboardControlEventType.DELETE:
						_isSampleText = false;
						_field.SelectionLength = 0;
						string text;
						string[] lines;
						int selectionLength;

						MyController.ParseTextLines(out text, out lines, out selectionLength);

						_field.Text = text;
						_field.Lines = lines;
						_field.SelectionStart = selectionLength;
						MyController.textBoxSelectionStart = selectionLength;

						break;

					default:
						_isSampleText = false;
						MyController.Caption = "";

						string text1;
						string[] lines1;
						int selectionLength1;

						MyController.ParseTextLines(out text1, out lines1, out selectionLength1);

						_field.Text = text1;
						_field.Lines = lines1;
						_field.SelectionStart = selectionLength1;
						MyController.textBoxSelectionStart = selectionLength1;
						break;
				}

			}

			base.KeyboardKeystroke(sender, eventType, data);
		}

		/// <summary>
		/// Setup the preview gridview image
		/// </summary>
		/// <param name="img">Preview grid image</param>
		public override void SetRenderedImageInViewer(Image img)
		{

		}

		/// <summary>
		/// Enlarges about the center. The editor's Scaling event then stores the new scale factor
		/// and re-renders the text image.
		/// </summary>
		private void TextLarger()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
				editor = imaCompositionEditorBig;
			else
				editor = imaCompositionEditor1;
			editor.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
		}

		private void TextSmaller()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
				editor = imaCompositionEditorBig;
			else
				editor = imaCompositionEditor1;
			editor.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
		}

		/// <summary>
		/// Reads the selected layer's scale from the editor and allows shrinking only above
		/// minScale. Example: 0.25 gives true, and 0.2 gives false. The locals shadow the scale and
		/// angle fields.
		/// </summary>
		private bool CanShrinkSelectedLayer()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
				editor = imaCompositionEditorBig;
			else
				editor = imaCompositionEditor1;

			int layerIndex = editor.SelectedLayerIndex;
			object tag = null;
			double xLoc = 0.0;
			double yLoc = 0.0;
			double scale = 0.0;
			double angle = 0.0;

			editor.GetLayerInfo(layerIndex, ref tag, ref xLoc, ref yLoc, ref scale, ref angle);

			if (scale <= minScale)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Shows or hides the text-entry controls for small or large mode. Next-color and next-font
		/// stay hidden in both modes. The IME keys appear only if the keyboard also wants them.
		/// _largePreview is set last, to the opposite of showThem.
		/// </summary>
		private void ShowOtherControls(bool showThem)
		{
			mBtnNextColor.Visible = false;
			mBtnNextFont.Visible = false;
			suggestedTextLbl.Visible = showThem;
			suggestedTextFieldBkrd.Visible = showThem;
			suggestedTextField.Visible = showThem;
			yourTextLabel.Visible = showThem;
			textField.Visible = showThem;
			_field.Visible = showThem;
			borderPanel1.Visible = showThem;
			keyMoreChoices.Visible = showThem && _keyboard.IMEMoreChoicesVisible;
			keyEnterAccept.Visible = showThem && _keyboard.IMEAcceptVisible;
			largePreviewButton.Visible = showThem;
			mBtnLarger.Visible = showThem;
			mBtnSmaller.Visible = showThem;
			arrowLabel.Visible = showThem;
            textOptionsBtn.Visible = showThem;
            nextTextAreaBtn.Visible = showThem;
            _keyboard.Visible = showThem;
			mBtnUp.Visible = showThem;
			mBtnDown.Visible = showThem;
			mBtnLeft.Visible = showThem;
			mBtnRight.Visible = showThem;
			if (showThem)
			{
				BringForwardCursorButtons();
			}

			_largePreview = !showThem;
		}


		/// <summary>
		/// Creates the options panel when it is missing, at a fixed screen spot. A panel that
		/// DisposeEditPanels destroyed is recreated on the next call. Opening it also switches to
		/// large mode if needed and changes the message key.
		/// </summary>
		private void ShowTextOptionsPanel()
		{
			if (_textOptionsPanel == null)
			{
				_textOptionsPanel = new TextOptionsPanelXL(this);
				_textOptionsPanel.Owner = this;
                _textOptionsPanel.Location = new Point(1480, 89);
            }
			UpdatePanelButtons();
			if (!_largePreview)
			{
				SetLargePreviewMode(true);
			}
			MessageTextKey = "FormEditAddTextMyGreetings.MessagePanelUp";
			_textOptionsPanel.Show();
		}

		/// <summary>
		/// A negative selected index means no selection and returns null. Otherwise the layer's tag
		/// is returned as ILayeredObject, or null for another type.
		/// </summary>
		private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
		{
			int index = editor.SelectedLayerIndex;
			if (index < 0)
				return null;
			return editor.GetLayerTag(index) as ILayeredObject;
		}

		private ILayeredObject SelectedLayer(ImaCompositionEditor editor, int selectedLayerIndex)
		{
			if (selectedLayerIndex < 0)
				return null;
			return editor.GetLayerTag(selectedLayerIndex) as ILayeredObject;
		}

		public override void mBtnSmaller_Click(Object sender, EventArgs e)
		{
			TextSmaller();
		}

		public override void mBtnLarger_Click(Object sender, EventArgs e)
		{
			TextLarger();
		}

		public override void largePreviewButton_Click(Object sender, EventArgs e)
		{
            ShowTextOptionsPanel();
		}

        private void textOptionsBtn_Click(Object sender, EventArgs e)
        {
            ShowTextOptionsPanel();
        }



        /// <summary>
        /// Moves the selection to the next layer forward. The resulting Selection event updates the
        /// controller and the buttons.
        /// </summary>
        private void nextTextAreaBtn_Click(object sender, EventArgs e)
        {
            ImaCompositionEditor editor = null;
            if (_largePreview)
                editor = imaCompositionEditorBig;
            else
                editor = imaCompositionEditor1;
            editor.SuspendVisualSynchronization();
            editor.SelectNextLayerForward(true);
            editor.ResumeVisualSynchronization();
        }

		/// <summary>
		/// Handles events from both editors, but picks the editor by _largePreview, not by which
		/// one raised the event. Only text layers are handled, so changes to the background layer
		/// are ignored.
		/// </summary>
		private void imaCompositionEditor1_layerchanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{
            ImaCompositionEditor editor = null;
            if (_largePreview)
                editor = imaCompositionEditorBig;
            else
                editor = imaCompositionEditor1;

			ILayeredObject layeredObject = (ILayeredObject)tag;
			if (layeredObject is ILayeredText)
			{
				switch (whatChanged)
				{
					case ImaCompositionEditor.LayerChangeMode.Selection:
						// The background offset applies again: editor layer n is composite object
						// n - 1.
						MyController.ActiveTextLayer = layerIndex-1;
						MyController.CurrentLayer = layerIndex;
						if (SelectedLayer(editor) as ILayeredText != null)
						{

							// The caption shown for editing comes from the layer. A layer whose
							// caption is literally "Caption" uses that text. A layer whose caption
							// was never set uses its suggested caption, and any other layer uses
							// its own caption.
							if ((SelectedLayer(editor) as ILayeredText).TextCaption.ToString().Equals("Caption"))
							{
								MyController.Caption = (SelectedLayer(editor) as ILayeredText).TextCaption.ToString();
							}
							else if (!(SelectedLayer(editor) as ILayeredText).TextCaptionSet)
							{
								MyController.Caption = (SelectedLayer(editor) as ILayeredText).SuggestedTextCaption.ToString();
							}
							else
							{
								MyController.Caption = (SelectedLayer(editor) as ILayeredText).TextCaption.ToString();
							}

							// The suggested text is split on newlines for display. Example: with
							// _maxLines 40, a suggestion of 45 lines raises MaxLines to 45. A node
							// without suggested text shows a single space.
							if ((layeredObject.ClientObj as MGCHelper.NodeInfo).textAttributes.SuggestedText != null)
							{
								var suggestedLines = Regex.Split((layeredObject.ClientObj as MGCHelper.NodeInfo).textAttributes.SuggestedText.ToString(), "\n");
								if (suggestedLines.Length >= _maxLines)
								{
									MyController.MaxLines = suggestedLines.Length;
								}
								suggestedTextField.Lines = suggestedLines;
							}
							else
							{
								suggestedTextField.Text = " ";
							}



							// Small mode only refreshes the layer image. Large mode also refreshes
							// _field, either as selected sample text or through ParseTextLines.
							if (!_largePreview)
							{
								editor.SuspendVisualSynchronization();
								editor.SetLayerImage(editor.SelectedLayerIndex, SelectedLayer(editor).GetImageForEditor(editor.LongSideSize));
								editor.ResumeVisualSynchronization();
							}
							else
							{
								editor.SuspendVisualSynchronization();

								editor.SetLayerImage(editor.SelectedLayerIndex, SelectedLayer(editor).GetImageForEditor(editor.LongSideSize));
								if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) &&
									MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly &&
									!MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
								{
									_isSampleText = true;
									try
									{
										string text;
										string[] lines;
										int selectionLength;

										MyController.ParseTextLines(out text, out lines, out selectionLength);

										_field.Text = text;
										_field.Lines = lines;
										_field.SelectionStart = 0;
										_field.SelectionLength = selectionLength;
										MyController.textBoxSelectionStart = selectionLength;
										_field.Focus();
									}
									catch (Exception ex)
									{
										_logger.LogErr("Error trying to select all the text {0}", ex.ToString());
									}
								}
								else
								{
									this.ParseTextLines();
								}

								editor.ResumeVisualSynchronization();
							}


							// The selected layer's color, font and justification are copied to the
							// controller, so the panels start from the selection.
							if (layeredObject is ILayeredText)
							{
								MyController.CurrentColor = (layeredObject as ILayeredText).TextColor;
								MyController.CurrentFont = (layeredObject as ILayeredText).TextFontName;
								MyController.Justification2 = (layeredObject as ILayeredText).TextJustification;

                                if (MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly &&
                                   !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
                                {
                                    _isSampleText = false; 
                                }
							}

							// The sample-text check runs again after the flag was reset above, so
							// _field ends in the state that matches the selected layer.
							if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) &&
								MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly &&
								!MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
							{
								_isSampleText = true;
								try
								{
									string text;
									string[] lines;
									int selectionLength;

									MyController.ParseTextLines(out text, out lines, out selectionLength);

									_field.Text = text;
									_field.Lines = lines;
									_field.SelectionStart = 0;
									_field.SelectionLength = selectionLength;
									MyController.textBoxSelectionStart = selectionLength;
									_field.Focus();
								}
								catch (Exception ex)
								{
									_logger.LogErr("Error trying to select all the text {0}", ex.ToString());
								}
							}
							else
							{
								this.ParseTextLines();
							}

						}
						break;
					// Only moves made while textMovedByMouse is true mark a caption as moved. The
					// new position is always stored on the object.
					case ImaCompositionEditor.LayerChangeMode.Movement:
						if (textMovedByMouse)
						{
							SetMovedToTrue(editor);
						}
						layeredObject.XLocation = val1;
						layeredObject.YLocation = val2;
						break;
					case ImaCompositionEditor.LayerChangeMode.Angle:
						layeredObject.RotationAngle = val1;
						break;
					// After storing the scale, the text image is re-rendered. Left and right
					// justified text is anchored at that side, so it grows away from its aligned
					// edge, and centered text keeps its center.
					case ImaCompositionEditor.LayerChangeMode.Scaling:
						layeredObject.ScaleFactor = val1;
						if (layeredObject is ILayeredText)
						{
							System.Drawing.Image img = layeredObject.GetImageForEditor(editor.LongSideSize);
							ILayeredText lt = (ILayeredText)layeredObject;
							if (lt.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Center)
							{
								editor.SetLayerImage(layerIndex, img, true);
							}
							else if (lt.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Left)
							{
								editor.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Left);
							}
							else if (lt.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Right)
							{
								editor.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Right);
							}
						}
						break;
					case ImaCompositionEditor.LayerChangeMode.ContentRoiHorizontal:
					case ImaCompositionEditor.LayerChangeMode.ContentRoiVertical:
						// When the controller's editor is a ProductInfo, the content ROI and its
						// index come back from the editor. The ROI is written to the image
						// supplier at that index.
						if (MyController.Editor is ProductInfo)
						{
							int roiIndex = 0;
							Roi region = new Roi(editor.GetLayerContentRoi(layerIndex, ref roiIndex));
							(((MyController.Editor as ProductInfo))[roiIndex] as IImageDataSupplier).RegionOfInterest = region;
						}
						break;
				}

				// update the buttons
				UpdatePanelButtons();
				// After any handled change, the size buttons, panel flags and field alignment are
				// brought in line with the selection.
				UpdateButtons();
				UpdateAlignment();
			}
		}

		/// <summary>
		/// Renders the composition editor sent to it and sets its image equal to the rendered imaged
		/// </summary>
		/// <param name="editor">The ICE to be rendered</param>
		public void RenderCompositionEditor(ImaCompositionEditor editor)
		{
			// SetNewCaption returns a caption to apply, or null. When a caption is returned, it is
			// stored as CaptionSoFar and on the selected layer, and the layer image is then
			// rebuilt with the anchor matching its justification. Any error, including a selection
			// that is not text, is logged, and visual sync is still resumed.
			if (editor == null)
				return;

			editor.SuspendVisualSynchronization();
			try
			{
				string previousCaption = SetNewCaption();
				ILayeredText layeredText = (ILayeredText)SelectedLayer(editor);
				if (previousCaption != null)
				{
					MyController.CaptionSoFar = previousCaption;
					layeredText.TextCaption = MyController.CaptionSoFar;
				}

				
					if (SelectedLayer(editor) as ILayeredText != null)
					{
						MyController.Caption = (SelectedLayer(editor) as ILayeredText).TextCaption.ToString();
						System.Drawing.Image img = SelectedLayer(editor).GetImageForEditor(editor.LongSideSize);
						if (layeredText.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Center)
						{
							editor.SetLayerImage(editor.SelectedLayerIndex, img, true);
						}
						else if (layeredText.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Left)
						{
							editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Left);
						}
						else if (layeredText.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Right)
						{
							editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Right);
						}

					}

			}
			catch (Exception ex)
			{
				_logger.LogErr("Error in RenderCompositionEditor FEATMyGreetings: {0}", ex.ToString());
			}

			editor.ResumeVisualSynchronization();
		}
		/// <summary>
		///  Renders the large preview editor, applying the current color, font and justification to the selected text layer
		/// </summary>
		public void RenderCompositionEditorLargePreview(ImaCompositionEditor editor)
		{
			// First applies the controller's color, font and justification to the selected text.
			// Then it applies the caption and rebuilds the image, as RenderCompositionEditor does,
			// and copies the editor's scale back onto the layer. Each of the two stages logs its
			// own errors.
			if (editor == null)
				return;

			bool changePosition = false; //this will be added because of the buggy editor
			//it will recall render and change the position of the caption 
			//without this boolean if the render was called 
			//the caption would not be rendered in the correct spot
			editor.SuspendVisualSynchronization();

			try
			{
				ILayeredObject temp = SelectedLayer(editor);
				LayeredText tempText = temp as LayeredText;

				// An unmoved caption is aligned against its original location and maximum composed
				// size. Any other text uses its current location and composed size.
				Roi mediaRoi = null;
				if (UseOriginalLocation(editor))
				{
					mediaRoi = new Roi(OriginalXLocation(editor), OriginalYLocation(editor), tempText.MaxComposedWidth, tempText.MaxComposedHeight);
				}
				else
				{
					mediaRoi = new Roi(tempText.XLocation, tempText.YLocation, tempText.ComposedWidth, tempText.ComposedHeight);
				}

				if (temp is ILayeredText)
				{
					// The justification's name is parsed case-insensitively into a horizontal
					// alignment, with top vertical alignment. changePosition then queues one more
					// RenderPreview at the end.
					if (UseOriginalLocation(editor))
					{
						(temp as ILayeredText).TextColor = MyController.CurrentColor;
						(temp as ILayeredText).TextFontName = MyController.CurrentFont;
						(temp as ILayeredTextHelper).SetTextAlignment(mediaRoi, (LayeredTextHorizontalAlignment)Enum.Parse(typeof(LayeredTextHorizontalAlignment), (MyController.Justification2.ToString()), true), LayeredTextVerticalAlignment.Top);
						(temp as ILayeredText).TextJustification = MyController.Justification2;
						changePosition = true;
					}
					else
					{
						(temp as ILayeredText).TextColor = MyController.CurrentColor;
						(temp as ILayeredText).TextFontName = MyController.CurrentFont;
						(temp as LayeredText).TextJustification = MyController.Justification2;
						
						(temp as LayeredText).SetTextAlignmentToJustification(mediaRoi);
					}
				}

			}
			catch (Exception ex)
			{
				_logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", ex.ToString());
			}
			try
			{
				string previousCaption = SetNewCaption();
				if (previousCaption != null)
				{
					MyController.CaptionSoFar = previousCaption;
					(SelectedLayer(editor) as ILayeredText).TextCaption = MyController.CaptionSoFar;
				}

				ILayeredText layeredText = (ILayeredText)SelectedLayer(editor);
				if (SelectedLayer(editor) as ILayeredText != null)
				{
					MyController.Caption = (SelectedLayer(editor) as ILayeredText).TextCaption.ToString();
					System.Drawing.Image img = SelectedLayer(editor).GetImageForEditor(editor.LongSideSize);
					if (layeredText.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Center)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true);
					}
					else if (layeredText.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Left)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Left);
					}
					else if (layeredText.TextJustification.Value == Velneto.RetailPlatform.Imaging.Common.TextJustification.JustificationType.Right)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Right);
					}
					//need this here because otherwise the height and the width, though internally correct 
					//show up to be the original height and the width (0.5 , and 0.15) while the size in which
					//images shows up as is is just (0.1, and 0.03)

					double ogXLocation = 0.0;
					double ogYLocation = 0.0;
					double scale = 0.0;
					double rotation = 0.0;
					object tag = null;

					// Only the scale from GetLayerInfo is used.
					editor.GetLayerInfo(editor.SelectedLayerIndex, ref tag, ref ogXLocation, ref ogYLocation, ref scale, ref rotation);
					(SelectedLayer(editor) as IEditableLayer).ScaleFactor = scale;

				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", ex.ToString());
			}

			editor.ResumeVisualSynchronization();
			// RenderPreview is queued only after visual sync has resumed.
			if (changePosition)
			{
				this.BeginInvoke(new MethodInvoker(RenderPreview));
			}

		}

		/// <summary>
		/// Lengthens the short side to max(width, height) - 1. Example: a 480 by 480 editor gives
		/// 479 by 480 for portrait products and 480 by 479 otherwise.
		/// </summary>
		private Size GetEditorSize(ImaCompositionEditor editor)
		{
			int dimension = Math.Max(editor.Width, editor.Height) - 1;
			int x = editor.Width;
			int y = editor.Height;
			if (MyController.CurrentProduct._orientation == MGCHelper.Orientation.Portrait)
				x = dimension;
			else
				y = dimension;
			return new Size(x, y);
		}

		/// <summary>
		/// checks if the layered text should use the original location(not using the original because it was moved)
		/// </summary>
		/// <param name="editor">the image composition editor with the selected layer</param>
		/// <returns>if the selected caption has not been moved and should use its original location</returns>
		private bool UseOriginalLocation(ImaCompositionEditor editor)
		{
			// True only for a node whose attribute name contains "Caption" (case-sensitive) and
			// that has not been marked moved. Any exception gives false with a warning.
			bool returnVal = false;
			ILayeredObject lo = this.SelectedLayer(editor);
			try
			{
				if (lo != null && lo.ClientObj != null)
				{
					MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;
					if (ni != null && ni.textAttributes != null && ni.textAttributes.Name != null && ni.textAttributes.Name.Contains("Caption") && !ni.textAttributes.Moved)
					{
						returnVal = true;
					}
				}
			}
			catch (Exception)
			{
				_logger.LogWarn("Just in case I missed a null");
			}
			return returnVal;
		}

		/// <summary>
		/// Gets the original X location
		/// </summary>
		/// <param name="editor">the image composition editor with the selected layer</param>
		/// <returns>If the selected layer needs an original location the x coordinate of the location</returns>
		private float OriginalXLocation(ImaCompositionEditor editor)
		{
			// No null checks here. Its only caller reaches it after UseOriginalLocation returned
			// true, which guarantees the node and its attributes exist.
			ILayeredObject lo = this.SelectedLayer(editor);
			float xLocation;
			MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;
			xLocation = ni.textAttributes.OriginalLocation.X;
			return xLocation;
		}

		/// <summary>
		/// Gets the original Y location
		/// </summary>
		/// <param name="editor">the image composition editor with the selected layer</param>
		/// <returns>If the selected layer needs an original location the Y coordinate of the location</returns>
		private float OriginalYLocation(ImaCompositionEditor editor)
		{
			ILayeredObject lo = this.SelectedLayer(editor);
			float yLocation;
			MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;
			yLocation = ni.textAttributes.OriginalLocation.Y;
			return yLocation;
		}

		public override void RenderImage()
		{
            
				// Renders whichever editor matches the mode and then refreshes the move flags from
				// it.
				if (_largePreview && imaCompositionEditorBig != null)
				{
					this.RenderCompositionEditorLargePreview(imaCompositionEditorBig);
					imaCompositionEditorBig.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
				}
				else if (!_largePreview && imaCompositionEditor1 != null)
				{
					this.RenderCompositionEditor(imaCompositionEditor1);
					imaCompositionEditor1.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
				}
				// The justification goes to the composite object at ActiveTextLayer, a composite
				// index with no background offset. Failures are only logged.
				try
				{
					(MyController.LayeredComposite.GetLayeredObject(MyController.ActiveTextLayer) as ILayeredText).TextJustification = MyController.Justification2;
				}
				catch (Exception ex)
				{
					_logger.LogErr("Error in Render Image setting justification on layered composite {0}", ex.ToString());
				}
				UpdateButtons();
                UpdatePanelButtons();
		}

		/// <summary>
		/// Marks the selected caption layer as moved
		/// </summary>
		/// <param name="editor">the image composition editor with the selected layer</param>
		public void SetMovedToTrue(ImaCompositionEditor editor)
		{
			// Marks only caption nodes. From then on, UseOriginalLocation is false, so
			// large-preview alignment uses the current location.
			try
			{
				ILayeredObject curr = this.SelectedLayer(editor);
				if (curr != null)
				{
					MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)curr.ClientObj;
					if (ni != null && ni.textAttributes != null && ni.textAttributes.Name != null && ni.textAttributes.Name.Contains("Caption"))
					{
						ni.textAttributes.Moved = true;
					}
				}
			}
			catch (Exception)
			{
				_logger.LogWarn("cannot set to true since not a caption");
			}
		}

		public override void MoveDown()
		{
			// Each move marks the caption moved before shifting, so the original location is never
			// reapplied to text the user has placed.
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
			}
		}

		public override void MoveUp()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
			}
		}


		public override void MoveRight()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
			}
		}

		public override void MoveLeft()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
			}
		}

		public override void RotateText()
		{
			// The angle rises by 90 and wraps at 360, so 270 becomes 0. Errors are logged. The big
			// editor is rendered afterwards whichever mode is active.
			try
			{
				ImaCompositionEditor editor = null;
				if (_largePreview)
					editor = imaCompositionEditorBig;
				else
					editor = imaCompositionEditor1;

				SetMovedToTrue(editor);
				editor.GetLayerInfo(editor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
				angle = ((angle + 90) % 360);
				editor.SetLayerAngle(editor.SelectedLayerIndex, angle);
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error Rotating text {0}", ex.ToString());
			}

			this.RenderCompositionEditorLargePreview(imaCompositionEditorBig);
		}

        // ************************** Required by ITextEditPanel *****************************

        public override bool sizeUpEnabled
        {
            // The size flags are stored on the controller, so UpdatePanelButtons and the panels
            // share one value.
            get { return MyController.SizeUpEnabled; }
            set { MyController.SizeUpEnabled = value; }
        }

        public override bool sizeDownEnabled
        {
            get { return MyController.SizeDownEnabled; }
            set { MyController.SizeDownEnabled = value; }
        }

        public override bool moveDownEnabled
        {
            // Move flags come from the editor's CanShiftSelectedLayer, and the panels cannot set
            // them.
            get { return _moveDownEnabled; }
            set {}
        }

        public override bool moveLeftEnabled
        {
            get { return _moveLeftEnabled; }
            set {}
        }

        public override bool moveRightEnabled
        {
            get { return _moveRightEnabled; }
            set {}
        }

        public override bool moveUpEnabled
        {
            get { return _moveUpEnabled; }
            set { }
        }

		public override bool zoomInEnabled
		{
			get 
			{ 
				ImaCompositionEditor editor = null;
				if (_largePreview)
					editor = imaCompositionEditorBig;
				else
					editor = imaCompositionEditor1;

				// Asks the active editor about layer ActiveTextLayer.
				return editor.CanZoomLayerIn(MyController.ActiveTextLayer);
			}
			set { }
		}

        public override bool zoomOutEnabled
        {

			get
			{ 
				ImaCompositionEditor editor = null;
				if (_largePreview)
					editor = imaCompositionEditorBig;
				else
					editor = imaCompositionEditor1;


				return editor.CanZoomLayerOut(MyController.ActiveTextLayer);
			}
			set { }
        }
  
        public override bool colorEnabled { get { return MyController.ColorEnabled; } set { MyController.ColorEnabled = value; } }

        public override bool fontEnabled { get { return MyController.FontEnabled; } set { MyController.FontEnabled = value; } }

        public override bool alignmentEnabled { get { return MyController.AlignmentEnabled; } set { MyController.AlignmentEnabled = value; } }

        public override bool positionEnabled { get { return MyController.PositionEnabled; } set { MyController.PositionEnabled = value; } }

        public override bool addTextEnabled { get { return MyController.AddTextEnabled; } set { MyController.AddTextEnabled = value; } }

        public override bool editTextEnabled { get { return MyController.EditTextEnabled; } set { MyController.EditTextEnabled = value; } }

        public override bool deleteTextEnabled { get { return MyController.DeleteTextEnabled; } set { MyController.DeleteTextEnabled = value; } }

		public override Color CurrentColor { get { return MyController.CurrentColor; } set { MyController.CurrentColor = value; } }

		public override TextJustification Justification2 { get { return MyController.Justification2; } set { MyController.Justification2 = value; } }

		public override string CurrentFont { get { return MyController.CurrentFont; } set { MyController.CurrentFont = value; } }

		public override int MinColorNum { get { return MyController.MinColorNum; } }

		public override int MaxColorNum { get { return MyController.MaxColorNum; } }

		public override int CurrentColorNum { get { return MyController.CurrentColorNum; } set { MyController.CurrentColorNum = value; } }

		public override int CurrentFontNum { get { return MyController.CurrentFontNum; } set { MyController.CurrentFontNum = value; } }

		public override double XLoc { get { return MyController.XLoc; } set { ; } }

		public override double YLoc { get { return MyController.YLoc; } set { ; } }

		public override double MaxX { get { return MyController.MaxX; } set { ; } }

		public override double MinX { get { return MyController.MinX; } set { ; } }

		public override double MaxY { get { return MyController.MaxY; } set { ; } }

		public override double MinY { get { return MyController.MinY; } set { ; } }

		public override double PanAmt { get { return _panAmt; } set { ; } }

        /// <summary>
        /// Reads as false. Setting it to any value reopens the text-options panel.
        /// </summary>
        public override bool editPanelClosed { get { return false; } set { ShowTextOptionsPanel(); } }

        public override void editPanelClosedNamed(string name)
        {
            // Closing the options panel returns to small mode and the normal message. Closing any
            // of the named sub-panels reopens the options panel. Other names are ignored.
            switch (name)
            {
                case "TextOptionsPanelXL":
                    SetLargePreviewMode(false);
                    MessageTextKey = "FormEditAddTextMyGreetings.Message";
                    break;
                case "ColorSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                case "PositionDialogXL":
                    ShowTextOptionsPanel();
                    break;
                case "AlignmentPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                case "ColorSelectionDialog2XL":
                    ShowTextOptionsPanel();
                    break;
                case "FontSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;
            }
        }

		public override void anybuttonclicked(string tag)
		{
			// Panel preview text defaults to the localized placeholder, and the current caption
			// replaces it when one exists.
			string text = _mm.GetTextString("MyGreetings.YourText");
			switch (tag)
			{
				case "textColor":
					{
						if (MyController.Caption != null)
							text = MyController.Caption;
						DisposeEditPanels();
						// The colors of all text objects are gathered in composite order. The
						// current color is taken from the selected layer before the panel opens.
						List<Color> originalColors = new List<Color>();
                        for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
						{
							if (MyController.LayeredComposite.GetLayeredObject(i) is ILayeredText)
								originalColors.Add((MyController.LayeredComposite.GetLayeredObject(i) as ILayeredText).TextColor);
						}
						ImaCompositionEditor editor = null;
						if (_largePreview)
							editor = imaCompositionEditorBig;
						else
							editor = imaCompositionEditor1;
                        MyController.CurrentColor = (SelectedLayer(editor) as ILayeredText).TextColor;
						_colorPanel = new ColorSelectionPanel2XL(this, originalColors, text, false, false);
						_colorPanel.Owner = this;
						_colorPanel.Location = new Point(1480, 89);
						UpdatePanelButtons();
						_colorPanel.Show();
						break;
					}
				case "textFont":
					{
						if (MyController.Caption != null)
							text = MyController.Caption;
						DisposeEditPanels();
						// The fonts of all text objects are gathered in composite order for the
						// font panel.
						List<String> originalFonts = new List<String>();
                        for (int j = 0; j < MyController.LayeredComposite.LayeredObjectCount; j++)
						{
							if (MyController.LayeredComposite.GetLayeredObject(j) is ILayeredText)
								originalFonts.Add((MyController.LayeredComposite.GetLayeredObject(j) as ILayeredText).TextFontName);
						}
						_fontPanel = new FontSelectionPanel2XL(this, originalFonts, text, false);
						_fontPanel.Owner = this;
						_fontPanel.Location = new Point(1480, 89);
						UpdatePanelButtons();
						_fontPanel.Show();
						break;
					}
				case "textAlignment":
					{
						DisposeEditPanels();
						TextJustification currentJustification = MyController.Justification2;
						_alignmentPanel = new AlignmentPanel2XL(this, currentJustification, false);
						_alignmentPanel.Owner = this;
						_alignmentPanel.Location = new Point(1480, 89);
						UpdatePanelButtons();
						_alignmentPanel.Show();
						break;
					}
				case "textPosition":
					{
						DisposeEditPanels();
						_positionPanel = new PositionDialogXL(this,false);
						_positionPanel.Owner = this;
						_positionPanel.Location = new Point(1480, 89);
						UpdatePanelButtons();
						_positionPanel.Show();
						break;
					}
				// The custom color panel is opened without disposing the others, and its preview
				// text is CaptionSoFar.
				case "customColor":
					{
						if (MyController.CaptionSoFar != null)
							text = MyController.CaptionSoFar;
						_customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, text);
						_customColorPanel.Location = new Point(1480, 89);
						_customColorPanel.Owner = this;
						UpdatePanelButtons();
						_customColorPanel.Show();
						break;
					}
				case "textLarger": 
					{
						TextLarger();
						break;
					}
				case "textSmaller":	
					{
						TextSmaller();
						break;
					}
				case "moveLeft":	
					{
						MoveLeft();
						break;
					}
				case "moveRight":	
					{
						MoveRight();
						break;
					}
				case "moveUp":	
					{
						MoveUp();
						break;
					}
				case "moveDown":	
					{
						MoveDown();
						break;
					}
			}
		}

        #region Windows Forms Designer generated code

		/// <summary>
		/// Designer-created controls. Dispose nulls both editors after detaching their events.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor imaCompositionEditor1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel suggestedTextLbl;
		private System.Windows.Forms.TextBox suggestedTextField;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel nextTextAreaBtn;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel textOptionsBtn;
		protected Velneto.RetailPlatform.Gui.WinForm.BorderPanel suggestedTextFieldBkrd;
		private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor imaCompositionEditorBig;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxCardBackground;

		/// <summary>
		/// Both editors' LayerChanged events go to the same handler. The small editor sits at (539,
		/// 111), and the big one at (299, 135) over a 950-pixel card background. Each
		/// SetChildIndex(…, 0) brings a control to the front, so the last call leaves
		/// imaCompositionEditorBig frontmost with imageBoxCardBackground just behind it.
		/// </summary>
		void InitializeComponent()
		{
            this.imaCompositionEditor1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.suggestedTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.suggestedTextField = new System.Windows.Forms.TextBox();
            this.nextTextAreaBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.textOptionsBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.suggestedTextFieldBkrd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.imaCompositionEditorBig = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.imageBoxCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // imaCompositionEditor1
            // 
            this.imaCompositionEditor1.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.LowerRight | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.LowerLeft)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.UpperLeft)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.UpperRight)));
            this.imaCompositionEditor1.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditor1.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditor1.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditor1.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditor1.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditor1.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditor1.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.TotalColor;
            this.imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.Ignore;
            this.imaCompositionEditor1.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.EdgeToEdge;
            this.imaCompositionEditor1.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.Zoom100;
            this.imaCompositionEditor1.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditor1.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditor1.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditor1.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.imaCompositionEditor1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.imaCompositionEditor1.HighlightWidth = 1F;
            this.imaCompositionEditor1.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditor1.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.OnLayerContent;
            this.imaCompositionEditor1.Location = new System.Drawing.Point(539, 111);
            this.imaCompositionEditor1.MinimumContentRoiWH = 0F;
            this.imaCompositionEditor1.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditor1.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Zoom;
            this.imaCompositionEditor1.MouseWheelRotateSnaps = false;
            this.imaCompositionEditor1.Name = "imaCompositionEditor1";
            this.imaCompositionEditor1.RoiPanFactor = 0.1F;
            this.imaCompositionEditor1.RotateSnapDegrees = 0F;
            this.imaCompositionEditor1.Selectable = false;
            this.imaCompositionEditor1.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Always;
            this.imaCompositionEditor1.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.imaCompositionEditor1.ShiftFactor = 0.01F;
            this.imaCompositionEditor1.Size = new System.Drawing.Size(480, 480);
            this.imaCompositionEditor1.SizeHandleDimension = 150;
            this.imaCompositionEditor1.TabIndex = 10;
            this.imaCompositionEditor1.Text = "imaCompositionEditor1";
            this.imaCompositionEditor1.ZoomFactor = 1.05F;
            this.imaCompositionEditor1.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor1_layerchanged);
            // 
            // suggestedTextLbl
            // 
            this.suggestedTextLbl.DatabaseKey = "FormEditAddTextMyGreetings.SuggestedText";
            this.suggestedTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.suggestedTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogButholeTitles;
            this.suggestedTextLbl.ForeColor = System.Drawing.Color.White;
            this.suggestedTextLbl.IdentifierForControl = null;
            this.suggestedTextLbl.Location = new System.Drawing.Point(33, 108);
            this.suggestedTextLbl.Name = "suggestedTextLbl";
            this.suggestedTextLbl.Size = new System.Drawing.Size(469, 24);
            this.suggestedTextLbl.StaticContentControl = true;
            this.suggestedTextLbl.TabIndex = 11;
            this.suggestedTextLbl.Text = "label";
            this.suggestedTextLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.suggestedTextLbl.TextAlignLocked = false;
            this.suggestedTextLbl.TextColorKey = "Form.SmallButtonLabel";
            this.suggestedTextLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.SuggestedText";
            this.suggestedTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogButholeTitles;
            this.suggestedTextLbl.TextMargin = 0;
            this.suggestedTextLbl.TextOpacity = 255;
            this.suggestedTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.suggestedTextLbl.TextUseParentText = true;
            this.suggestedTextLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // suggestedTextField
            // 
            this.suggestedTextField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(137)))), ((int)(((byte)(137)))));
            this.suggestedTextField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.suggestedTextField.Cursor = System.Windows.Forms.Cursors.Default;
            this.suggestedTextField.Font = new System.Drawing.Font("Arial Unicode MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.suggestedTextField.ForeColor = System.Drawing.Color.Black;
            this.suggestedTextField.HideSelection = false;
            this.suggestedTextField.Location = new System.Drawing.Point(32, 147);
            this.suggestedTextField.Multiline = true;
            this.suggestedTextField.Name = "suggestedTextField";
            this.suggestedTextField.ReadOnly = true;
            this.suggestedTextField.Size = new System.Drawing.Size(471, 183);
            this.suggestedTextField.TabIndex = 12;
            this.suggestedTextField.Text = "Happy Birthday";
            this.suggestedTextField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.suggestedTextField.WordWrap = false;
            // 
            // nextTextAreaBtn
            // 
            this.nextTextAreaBtn.ButtonSize = new System.Drawing.Size( 111, 91 );
            this.nextTextAreaBtn.Checked = false;
            this.nextTextAreaBtn.DatabaseKey = "FormEditAddTextMyGreetings.NextTextNode";
            this.nextTextAreaBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogSmallBodyText;
            this.nextTextAreaBtn.Hilighted = false;
            this.nextTextAreaBtn.IdentifierForControl = null;
            this.nextTextAreaBtn.Location = new System.Drawing.Point( 1260, 283 );
            this.nextTextAreaBtn.Name = "nextTextAreaBtn";
            this.nextTextAreaBtn.SecureLogging = false;
            this.nextTextAreaBtn.Size = new System.Drawing.Size( 191, 153 );
            this.nextTextAreaBtn.StaticContentControl = true;
            this.nextTextAreaBtn.TabIndex = 86;
            this.nextTextAreaBtn.Text = "nextTextAreaBtn";
            this.nextTextAreaBtn.TextAlignLocked = false;
            this.nextTextAreaBtn.TextColorKey = "Form.SmallButtonLabel";
            this.nextTextAreaBtn.TextDatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
            this.nextTextAreaBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogSmallBodyText;
            this.nextTextAreaBtn.TextImageRelation = TextImageRelation.ImageAboveText;
            this.nextTextAreaBtn.TextMargin = 0;
            this.nextTextAreaBtn.TextOpacity = 255;
            this.nextTextAreaBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaBtn.TextUseParentText = false;
            this.nextTextAreaBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaBtn.UseVisualStyleBackColor = true;
            this.nextTextAreaBtn.Click += new System.EventHandler(this.nextTextAreaBtn_Click);
            // 
            // textOptionsBtn
            // 
            this.textOptionsBtn.ButtonSize = new System.Drawing.Size( 111, 91 );
            this.textOptionsBtn.Checked = false;
            this.textOptionsBtn.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogSmallBodyText;
            this.textOptionsBtn.Hilighted = false;
            this.textOptionsBtn.IdentifierForControl = null;
            this.textOptionsBtn.Location = new System.Drawing.Point( 1053, 283 );
            this.textOptionsBtn.Name = "textOptionsBtn";
            this.textOptionsBtn.SecureLogging = false;
            this.textOptionsBtn.Size = new System.Drawing.Size( 191, 153 );
            this.textOptionsBtn.StaticContentControl = true;
            this.textOptionsBtn.TabIndex = 85;
            this.textOptionsBtn.Text = "textOptionsBtn";
            this.textOptionsBtn.TextAlignLocked = false;
            this.textOptionsBtn.TextColorKey = "Form.SmallButtonLabel";
            this.textOptionsBtn.TextDatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogSmallBodyText;
            this.textOptionsBtn.TextImageRelation = TextImageRelation.ImageAboveText;
            this.textOptionsBtn.TextMargin = 0;
            this.textOptionsBtn.TextOpacity = 255;
            this.textOptionsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOptionsBtn.TextUseParentText = false;
            this.textOptionsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.textOptionsBtn.UseVisualStyleBackColor = true;
            this.textOptionsBtn.Click += new System.EventHandler(this.textOptionsBtn_Click);
            // 
            // suggestedTextFieldBkrd
            // 
            this.suggestedTextFieldBkrd.DatabaseKey = "FormEditAddTextMyGreetingsXL.EnterText";
            this.suggestedTextFieldBkrd.Enabled = false;
            this.suggestedTextFieldBkrd.Location = new System.Drawing.Point(28, 142);
            this.suggestedTextFieldBkrd.Name = "suggestedTextFieldBkrd";
            this.suggestedTextFieldBkrd.Size = new System.Drawing.Size(479, 194);
            this.suggestedTextFieldBkrd.TabIndex = 87;
            this.suggestedTextFieldBkrd.TabStop = false;
            // 
            // imaCompositionEditorBig
            // 
            this.imaCompositionEditorBig.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.LowerRight | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.LowerLeft)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.UpperLeft)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.UpperRight)));
            this.imaCompositionEditorBig.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditorBig.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditorBig.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditorBig.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditorBig.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditorBig.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditorBig.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.TotalColor;
            this.imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.Ignore;
            this.imaCompositionEditorBig.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.EdgeToEdge;
            this.imaCompositionEditorBig.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.Zoom100;
            this.imaCompositionEditorBig.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditorBig.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditorBig.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditorBig.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.imaCompositionEditorBig.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.imaCompositionEditorBig.HighlightWidth = 1F;
            this.imaCompositionEditorBig.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditorBig.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.OnLayerContent;
            this.imaCompositionEditorBig.Location = new System.Drawing.Point(299, 135);
            this.imaCompositionEditorBig.MinimumContentRoiWH = 0F;
            this.imaCompositionEditorBig.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditorBig.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Zoom;
            this.imaCompositionEditorBig.MouseWheelRotateSnaps = false;
            this.imaCompositionEditorBig.Name = "imaCompositionEditorBig";
            this.imaCompositionEditorBig.RoiPanFactor = 0.1F;
            this.imaCompositionEditorBig.RotateSnapDegrees = 0F;
            this.imaCompositionEditorBig.Selectable = false;
            this.imaCompositionEditorBig.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Always;
            this.imaCompositionEditorBig.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.imaCompositionEditorBig.ShiftFactor = 0.01F;
            this.imaCompositionEditorBig.Size = new System.Drawing.Size(885, 885);
            this.imaCompositionEditorBig.SizeHandleDimension = 150;
            this.imaCompositionEditorBig.TabIndex = 88;
            this.imaCompositionEditorBig.Text = "imaCompositionEditorBig";
            this.imaCompositionEditorBig.ZoomFactor = 1.05F;
            this.imaCompositionEditorBig.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor1_layerchanged);
            // 
            // imageBoxCardBackground
            // 
            this.imageBoxCardBackground.DatabaseKey = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxCardBackground.IdentifierForControl = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxCardBackground.Location = new System.Drawing.Point(266, 101);
            this.imageBoxCardBackground.Name = "imageBoxCardBackground";
            this.imageBoxCardBackground.Size = new System.Drawing.Size(950, 950);
            this.imageBoxCardBackground.StaticContentControl = false;
            this.imageBoxCardBackground.TabIndex = 89;
            this.imageBoxCardBackground.Visible = false;
            // 
            // FormEditAddTextMyGreetingsXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1920, 1080 );
            this.Controls.Add( this.imaCompositionEditorBig );
            this.Controls.Add( this.imageBoxCardBackground );
            this.Controls.Add(this.suggestedTextField);
            this.Controls.Add(this.suggestedTextFieldBkrd);
            this.Controls.Add(this.nextTextAreaBtn);
            this.Controls.Add(this.textOptionsBtn);
            this.Controls.Add(this.imaCompositionEditor1);
            this.Controls.Add(this.suggestedTextLbl);
            this.Name = "FormEditAddTextMyGreetingsXL";
            this.Text = "FormEditAddTextMyGreetingsXL";

            this.Controls.SetChildIndex( this.suggestedTextLbl, 0 );
            this.Controls.SetChildIndex(this.imaCompositionEditor1, 0);
            this.Controls.SetChildIndex(this.textOptionsBtn, 0);
            this.Controls.SetChildIndex(this.nextTextAreaBtn, 0);
            this.Controls.SetChildIndex(this.suggestedTextFieldBkrd, 0);
            this.Controls.SetChildIndex(this.suggestedTextField, 0);
            this.Controls.SetChildIndex( this.imageBoxCardBackground, 0 );
            this.Controls.SetChildIndex( this.imaCompositionEditorBig, 0 );
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion
    }
}
