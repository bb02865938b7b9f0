/*
 * Lets the user type and style text on the text layers of a layered composite, shown in one of two
 * composition editors: a small one beside the keyboard, or a large one used while the option
 * panels are open. On activation the form has the controller enter and begin editing, then asks it
 * for a preview. The PagePreviewReady handler rebuilds the visible editor with the background as
 * layer 0 and one layer per layered object after it. Editor LayerChanged events write selection,
 * location, rotation and scale back into the layered objects and controller, and keystrokes, size
 * buttons and option panels change controller state that RenderImage pushes into the selected
 * layer. _largePreview picks the editor every method works on, and leaving the form writes the
 * composite back through the controller's edit helper.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Keyboards;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Preview;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views;
using System.Diagnostics;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormEditAddTextCollageBannerXL.
	/// </summary>
	public class FormEditAddTextCollageBannerXL : FormEditAddTextWithPreviewXL, IKioskViewTransition, ITextEditPanel, IProvideFontNameList
	{
		#region private members
		private IMediaSupport _mm = MediaSupport.Instance;
		private DummyController _dummy = null;
		private PositionDialogXL _positionPanel = null;
		private ColorSelectionPanel2XL _colorPanel = null;
		private FontSelectionPanel2XL _fontPanel = null;
		private AlignmentPanel2XL _alignmentPanel = null;
		private CustomColorSelectionPanel _customColorPanel = null;
		private TextOptionsPanelXL _textOptionsPanel = null;
		public ILayeredBackground _background = null;
		private LoggingHelper _logger = null;
		/// <summary>
		/// Static, so one lock serialises editor rebuilds in SetupImaCompositionEditor across every
		/// instance of this form, not just this one.
		/// </summary>
		private static object _renderLock = new object();
		/// <summary>
		/// Cached answers from CanShiftSelectedLayer, refreshed in RenderImage and
		/// UpdatePanelButtons; the moveXEnabled properties return these values and ignore their
		/// setters.
		/// </summary>
		private bool _moveDownEnabled = true;
		private bool _moveUpEnabled = true;
		private bool _moveLeftEnabled = true;
		private bool _moveRightEnabled = true;
		/// <summary>
		/// Set on activation and cleared just before navigating away; RenderPreview and the
		/// preview-ready handler return early while it is false.
		/// </summary>
		private bool _formActive = false;
		/// <summary>
		/// True while the whole sample caption is selected in _field, so KeyboardKeystroke can
		/// treat the first key specially; every branch there clears it again.
		/// </summary>
		private bool _isSampleText = false;
		private string defaultYourText = "";
		private bool _largePreview = false;
		/// <summary>
		/// Page size in inches and the scale bounds, overwritten by FindProductDimensions and by
		/// the per-layer limits in SetupImaCompositionEditor.
		/// </summary>
		private double width = 6.5;
		private double height = 4.5;
		private double maxScale = 1.0;
		private double minScale = 0.2;
		/// <summary>
		/// Output slots for GetLayerInfo in RotateText; only angle feeds back into the editor.
		/// </summary>
		private object editorTag = null;
		private double x;
		private double y;
		private double scale;
		private double angle;
		/// <summary>
		/// When set, VerifyPrevious skips the base check so a failed activation can leave the form
		/// at once.
		/// </summary>
		private bool _forcePrevious = false;
		/// <summary>
		/// Returned by PanAmt as the pan step handed to the panels.
		/// </summary>
		private float _panAmt = .01f;
		/// <summary>
		/// Cleared while SetupImaCompositionEditor applies scale limits and set again afterwards;
		/// the Location case of the layer-changed handler checks it.
		/// </summary>
		private bool textMovedByMouse = false;
		/// <summary>
		/// Pushed into the controller on every activation; the layer-changed handler raises the
		/// controller's MaxLines when a suggested text has at least this many lines.
		/// </summary>
		private int _maxLines = 40;
		private int _maxCharacters = 100;
		private float? descentAdjustment = 0;
		#endregion

		#region designer stuff
		private ImaCompositionEditor imaCompositionEditor1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel suggestedTextLbl;
		private System.Windows.Forms.TextBox suggestedTextField;
		protected ImageButtonWithLabel nextTextAreaBtn;
		protected ImageButtonWithLabel textOptionsBtn;
		protected BorderPanel suggestedTextFieldBkrd;
		private ImaCompositionEditor imaCompositionEditorBig;
		private ImageBox imageBoxCardBackground;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region properties
		/// <summary>
		/// Returns the controller cast to the collage banner interface; in debug mode with no
		/// controller attached it returns a DummyController built on first use and reused
		/// afterwards.
		/// </summary>
		private FormEditAddTextCollageBanner.IController MyController
		{
			get
			{
				if (this.Controller == null && true == DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy as FormEditAddTextCollageBanner.IController;
				}
				else
				{
					return this.Controller as FormEditAddTextCollageBanner.IController;
				}
			}
		}
		#endregion

		#region construction
		/// <summary>
		/// Both editors get the same scale, hit-test and primary-layer settings, so a layer behaves
		/// alike whichever editor shows it; the big one stays hidden until large-preview mode.
		/// </summary>
		public FormEditAddTextCollageBannerXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Default instruction text; ShowTextOptionsPanel replaces it and editPanelClosedNamed
			// puts it back when the options panel closes.
			this.MessageTextKey = "FormEditAddTextMyGreetings.Message";
			_logger = new LoggingHelper("FormEditAddTextCollageBannerXL");
			imaCompositionEditor1.DefaultScaleApplicationMode = ScaleApplicationMode.ApparentTargetPixels;
			imaCompositionEditor1.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerContent;
			imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.SimpleRoiPanZoom;
			
			imaCompositionEditorBig.DefaultScaleApplicationMode = ScaleApplicationMode.ApparentTargetPixels;
			imaCompositionEditorBig.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerContent;
			imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.SimpleRoiPanZoom;

			imaCompositionEditorBig.Visible = false;

			defaultYourText = _mm.GetTextString("MyGreetings.YourTextHere");
		}
		#endregion

		#region override methods
		/// <summary>
		/// Each editor's LayerChanged handler is removed before its layers are cleared and it is
		/// disposed, so clearing cannot call back into a form that is being torn down.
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
				// Also drops the controller subscription made in HookUpEventHandlers so a late
				// preview cannot reach this disposed form.
				MyController.PagePreviewReady -= new Velneto.PM.Views.ImageEdit.FormEditAddTextCollageBanner.PagePreviewReadyHandler(MyController_PagePreviewReady);
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Disposes and forgets every panel that sits at the shared panel location, so the next
		/// request builds a new one; anybuttonclicked calls this before opening a new panel.
		/// </summary>
		private void DisposeEditPanels()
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

		/// <summary>
		/// Called when a kioskview is displayed. Let the controller know that
		/// this view is entering.
		/// </summary>
		public override void KioskViewActivated()
		{
			// Marked active before anything else so the preview callbacks this method triggers are
			// not ignored.
			_formActive = true;
			HookUpEventHandlers();
			// Both editors start hidden; the preview-ready handler rebuilds and shows the small
			// one, which matches _largePreview being reset to false here.
			imaCompositionEditor1.Visible = false;
			imaCompositionEditorBig.Visible = false;
			_largePreview = false;
			try
			{
				// On failure the user sees an alert and _forcePrevious lets HandlePrevious leave
				// without the base confirmation; BeginEditing below gets the same treatment.
				MyController.EnteringForm();
			}
			catch (Exception ex)
			{
				_logger.LogErr("Exception occurred in FormEditAddTextCollageBanner.EnteringForm() : {0}.", ex.ToString());
				KioskMessageBoxXL msgbox1 = new KioskMessageBoxXL();
				msgbox1.TextColor = Color.White;
				msgbox1.LabelDatabaseKeys = "Common.OK";
				msgbox1.ButtonDatabaseKeys = "Dialog.Button.OK";
				msgbox1.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				msgbox1.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msgbox1.ShowDialog();
				msgbox1.Dispose();
				msgbox1 = null;
				_forcePrevious = true;
				this.HandlePrevious();
			}
			// The form's line and character limits are handed to the controller before editing
			// begins.
			MyController.MaxLines = _maxLines;
			MyController.MaxCharacters = _maxCharacters;
			try
			{
				MyController.BeginEditing();
			}
			catch (Exception ex)
			{
				_logger.LogErr("Exception occurred in FormEditAddTextCollageBanner.BeginEditing() : {0}.", ex.ToString());
				KioskMessageBoxXL msgbox1 = new KioskMessageBoxXL();
				msgbox1.TextColor = Color.White;
				msgbox1.LabelDatabaseKeys = "Common.OK";
				msgbox1.ButtonDatabaseKeys = "Dialog.Button.OK";
				msgbox1.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				msgbox1.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msgbox1.ShowDialog();
				msgbox1.Dispose();
				msgbox1 = null;
				_forcePrevious = true;
				this.HandlePrevious();
			}
			// Reset so later back navigation goes through the normal VerifyPrevious check again.
			_forcePrevious = false;
			// Preview renders are sized for the small editor, since activation always starts in
			// small mode.
			MyController.PreviewSize = imaCompositionEditor1.Size;
			this.KeyboardDialog_Load(this, null);

			ConfigurePreview();
			ConfigureIMEControls();

			// Queued with BeginInvoke so the preview request runs on the UI thread after
			// activation has returned and the form has laid out.
			this.BeginInvoke((MethodInvoker)RenderPreview);
		}

		/// <summary>
		/// Removes and re-adds the same handler so repeated activations keep a single subscription
		/// and each preview is handled once.
		/// </summary>
		private void HookUpEventHandlers()
		{
			MyController.PagePreviewReady -= new FormEditAddTextCollageBanner.PagePreviewReadyHandler(MyController_PagePreviewReady);
			MyController.PagePreviewReady += new FormEditAddTextCollageBanner.PagePreviewReadyHandler(MyController_PagePreviewReady);
		}

		/// <summary>
		/// ShowOtherControls runs first because it sets _largePreview, which later code uses to
		/// pick the editor. Both editors are hidden and suspended, the controller's preview size is
		/// set to the target editor, and that editor alone is rebuilt and shown; the card
		/// background image appears only behind the large editor.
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

		/// <summary>
		/// Does nothing once the form has gone inactive; otherwise plays the form's audio and asks
		/// the controller for a preview, which this form handles in MyController_PagePreviewReady.
		/// </summary>
		protected virtual void RenderPreview()
		{
			if (!_formActive)
			{
				return;
			}

			// Play the audio if any
			this.PlayAudio();
			MyController.GetPreview();
		}

		//obviously code duplication, but I need a different hooked-up method for preview render
		private void FindProductDimensions()
		{
			try
			{
				if (MyController.CurrentProduct._orientation == MGCHelper.Orientation.Portrait)
				{
					maxScale = Math.Max(1.0, MyController.CurrentProduct._pageHeightInInches /
						MyController.CurrentProduct._pageWidthInInches);
					width = MyController.CurrentProduct._pageWidthInInches;
					height = MyController.CurrentProduct._pageHeightInInches;
				}
				else
				{
					maxScale = Math.Max(1.0, MyController.CurrentProduct._pageWidthInInches /
						MyController.CurrentProduct._pageHeightInInches);
					width = MyController.CurrentProduct._pageHeightInInches;
					height = MyController.CurrentProduct._pageWidthInInches;
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error setting max scale of imaCompositionEditor {0}", e.ToString());
			}
		}

		/// <summary>
		/// Rebuilds an editor from the controller's layered composite under _renderLock: the
		/// background becomes layer 0 and layered object n becomes editor layer n + 1. That offset
		/// is why ActiveTextLayer is always CurrentLayer - 1 here and in the layer-changed handler.
		/// </summary>
		private void SetupImaCompositionEditor(ImaCompositionEditor editor, CreativePageInfo pageInfo)
		{
			lock(_renderLock)
			{
				FindProductDimensions();
				editor.Tag = pageInfo;
				editor.SuspendVisualSynchronization();
				// Suspend and resume around each batch of layer changes so the editor redraws once
				// per batch instead of once per layer.
				editor.RemoveAllLayers(false);
				editor.AddLayer(MyController.LayeredComposite.Background.GetImageForEditor(editor.LongSideSize), MyController.LayeredComposite.Background);
				editor.ResumeVisualSynchronization();

				editor.SuspendVisualSynchronization();
				for (int n = 0; n < MyController.LayeredComposite.LayeredObjectCount; n++)
				{
					ILayeredObject lo = MyController.LayeredComposite.GetLayeredObject(n);
					// Every layered object is cast to LayeredTextBox, so the composite is expected
					// to hold only text boxes.
					TextBoxRP tbx = (TextBoxRP)((LayeredTextBox)lo).TextBoxRP;

					int layerIndex = editor.AddLayer(lo.GetImageForEditor(editor.LongSideSize), lo);
					// Each text layer may be placed anywhere in the full page but, with hard
					// edges, cannot leave it.
					editor.SetLayerContainRoi(layerIndex, new RectangleF(0, 0, 1.0f, 1.0f));
					editor.SetLayerLocationLimitMode(layerIndex, ImaCompositionEditor.LocationLimitMode.HardEdges);
					// Every text layer gets the same 0.01 to 1.0 scale range, replacing whatever
					// FindProductDimensions computed for maxScale.
					maxScale = 1.0F;
					minScale = 0.01;
					textMovedByMouse = false;
					editor.SetLayerMaxScale(layerIndex, maxScale);
					editor.SetLayerMinScale(layerIndex, minScale);
					textMovedByMouse = true;

					// Only editable text boxes get the dotted grey outline with a half-transparent
					// white fill, which marks where the user can type.
					if (!tbx.SuggestedTextReadOnly)
					{
						Color borderColor = Color.Gray;
						Color alphaColor = Color.White;
						editor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(255, borderColor), Color.FromArgb(128, alphaColor), System.Drawing.Drawing2D.DashStyle.Dot, new float[] { 2, 2 });
					}
				}
				// Restores the controller's remembered selection; ActiveTextLayer is synced only
				// when that editor index exists.
				editor.SelectedLayerIndex = MyController.CurrentLayer;
				if (editor.LayerCount > MyController.CurrentLayer)
				{
					MyController.ActiveTextLayer = MyController.CurrentLayer - 1;
				}
				editor.ResumeVisualSynchronization();
				if (!editor.Visible)
				{
					editor.Show();
				}
			}

			// The next-text-area button is enabled only when there are at least two text boxes to
			// cycle through.
			int count = 0;
			for (int n = 0; n < MyController.LayeredComposite.LayeredObjectCount; n++)
			{
				if (MyController.LayeredComposite.GetLayeredObject(n) is LayeredTextBox)
				{
					count++;
				}
			}
			if (count > 1)
			{
				nextTextAreaBtn.Enabled = true;
			}
			else
			{
				nextTextAreaBtn.Enabled = false;
			}
		}
		/// <summary>
		/// Update UI state of the panel buttons.
		/// </summary>
		private void UpdateButtons()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			if (MyController.LayeredComposite.LayeredObjectCount == 0 ||
				SelectedLayer(editor) as LayeredTextBox == null || MyController.CurrentTextHoleAttrs.FontSizeReadonly)
			{
				mBtnLarger.Enabled = false;
				mBtnSmaller.Enabled = false;
			}
			else
			{
				if (editor.LayerCount > 0)
				{
					mBtnLarger.Enabled = CanEnlargeSelectedLayer();
					mBtnSmaller.Enabled = CanShrinkSelectedLayer();
				}
			}
			_field.Focus();
		}

		/// <summary>
		/// Update UI state of the panel buttons.
		/// </summary>
		private void UpdatePanelButtons()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			try
			{
				if (MyController.LayeredComposite.LayeredObjectCount == 0 ||
					SelectedLayer(editor) as LayeredTextBox == null)
				{
					//clear out all the edit panel buttons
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
					//set edit panel buttons
					ILayeredObject lo = SelectedLayer(editor);
					TextBoxRP tbx = (TextBoxRP)((LayeredTextBox)lo).TextBoxRP;
					if (tbx.FontNameReadOnly)
					{
						MyController.FontEnabled = false;
					}
					else
					{
						MyController.FontEnabled = true;
					}
					if (tbx.TextColorReadOnly)
					{
						MyController.ColorEnabled = false;
					}
					else
					{
						MyController.ColorEnabled = true;
					}
					if (tbx.FontSizeReadOnly)
					{
						MyController.SizeUpEnabled = false;
						MyController.SizeDownEnabled = false;
					}
					else
					{
						// Size buttons are first enabled and then narrowed by the same limit
						// checks UpdateButtons uses.
						MyController.SizeUpEnabled = true;
						MyController.SizeDownEnabled = true;
						MyController.SizeUpEnabled = this.CanEnlargeSelectedLayer();
						MyController.SizeDownEnabled = this.CanShrinkSelectedLayer();
					}
					if (tbx.JustificationReadOnly)
					{
						MyController.AlignmentEnabled = false;
					}
					else
					{
						MyController.AlignmentEnabled = true;
					}
					if (tbx.PositionReadOnly)
					{
						MyController.PositionEnabled = false;
					}
					else
					{
						MyController.PositionEnabled = true;
					}
					MyController.AddTextEnabled = false;
					MyController.EditTextEnabled = false;
					MyController.DeleteTextEnabled = false;
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error setting the state for the edit panels {0}", e.ToString());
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
				// The move flags are recomputed just before the position panel reads them through
				// the moveXEnabled properties.
				editor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
				_positionPanel.UpdateButtons();
			}
		}

		/// <summary>
		/// Runs once the controller has a page preview ready. Calls from another thread are
		/// re-posted to the UI thread with the same arguments and the first call returns, so editor
		/// work always happens on the UI thread. The page info becomes CurrentProduct and the
		/// editor that is showing is rebuilt from it.
		/// </summary>
		private void MyController_PagePreviewReady(int page, CreativePageInfo pageInfo)
		{
			try
			{
				if (!_formActive)
				{
					return;
				}

				if (this.InvokeRequired)
				{
					this.BeginInvoke(new FormEditAddTextCollageBanner.PagePreviewReadyHandler(MyController_PagePreviewReady), new object[] { page, pageInfo });
					return;
				}

				MyController.CurrentProduct = pageInfo;
				if (this._largePreview == true)
				{
					SetupImaCompositionEditor(imaCompositionEditorBig, pageInfo);
				}
				else
				{
					SetupImaCompositionEditor(imaCompositionEditor1, pageInfo);
				}
				suggestedTextField.TextAlign = _field.TextAlign;
				//Sometimes parts of the property bag don't initialize properly.  Thus using caption instead of currentTextHolesAttrs
				if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) && MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly 
				    && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
				{
					_isSampleText = true;
					try {
						string justifiedSampleText;
						string[] lines;
						int sampleTextLength;
						this.MyController.ParseTextLines(out justifiedSampleText,out lines,out sampleTextLength);
						_field.Text = justifiedSampleText;
						_field.Lines = lines;
						_field.SelectionStart = 0;
						_field.SelectionLength = sampleTextLength;
						// The controller's caret position is placed at the end of the sample text
						// while _field shows it selected from 0.
						MyController.textBoxSelectionStart = sampleTextLength;
						_field.Focus();
					}
					catch(Exception e){
						this._logger.LogErr("Error trying to select all the text {0}", e.ToString());
					}
				}
				// Exceptions here are logged only as warnings, since a preview can arrive while
				// the form is being left.
				hidePleaseWait();
				_field.Focus();
			}
			catch(Exception exc){
				this._logger.LogWarn("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + exc.ToString());
			}
		}

		/// <summary>
		/// Maps the controller's justification name onto _field alignment; names other than Center,
		/// Right or Left leave the alignment as it was but still mark the text as changed.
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
		/// Hides the base form's preview viewer and its color, font, position and alignment
		/// buttons, since this form previews through its composition editors and option panels
		/// instead.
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
		/// A forced back navigation after an activation error skips the base check entirely.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			if (_forcePrevious)
			{
				return true;
			}
			else
			{
				return base.VerifyPrevious();
			}
		}

		/// <summary>
		/// Drops text boxes whose caption is null or empty, writes the composite back through the
		/// controller's edit helper, clears both editors and navigates with "continue".
		/// </summary>
		protected override void NavigateOne()
		{
			// Remove empty LayeredTextBoxes before Editing
			for (int i = 0; i < this.MyController.LayeredComposite.LayeredObjectCount; i++)
			{
				if (string.IsNullOrEmpty(((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(i)).TextCaption))
				{
					MyController.LayeredComposite.RemoveLayeredObject(i);
					i--;
				}
			}

			// Update values for next form
			LayeredCompositeHelper lch = this.MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
			lch.LayeredComposite = MyController.LayeredComposite;
			MyController.Editor.EndEdit(true);
			imaCompositionEditor1.RemoveAllLayers(false);
			imaCompositionEditorBig.RemoveAllLayers(false);

			// Cleared before navigating so late preview callbacks are ignored.
			_formActive = false;
			base.Navigator.Navigate("continue");
		}

		/// <summary>
		/// Same cleanup, write-back and "continue" navigation as NavigateOne.
		/// </summary>
		protected override void NavigateTwo()
		{
			// Remove empty LayeredTextBoxes before Editing
			for (int i = 0; i < this.MyController.LayeredComposite.LayeredObjectCount; i++)
			{
				if (string.IsNullOrEmpty(((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(i)).TextCaption))
				{
					MyController.LayeredComposite.RemoveLayeredObject(i);
					i--;
				}
			}

			// Update values for next form
			LayeredCompositeHelper lch = this.MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
			lch.LayeredComposite = MyController.LayeredComposite;
			MyController.Editor.EndEdit(true);
			imaCompositionEditor1.RemoveAllLayers(false);
			imaCompositionEditorBig.RemoveAllLayers(false);

			_formActive = false;
			base.Navigator.Navigate("continue");
		}

		/// <summary>
		/// While the sample text is selected, the first key decides its fate before the base class
		/// handles the key. Enter, Backspace, Decelerator and Complete keep the sample text but
		/// drop the selection and put the caret at its end; any other key first empties the caption
		/// so the typed character starts a new one.
		/// </summary>
		public override void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			if (_isSampleText)
			{
				switch (eventType)
				{
					case KeyboardControlEventType.Enter:
					case KeyboardControlEventType.Backspace:
					case KeyboardControlEventType.Decelerator:
					case KeyboardControlEventType.Complete:

						_isSampleText = false;
						_field.SelectionLength = 0;
						string justifiedSampleText;
						string[] lines;
						int sampleTextLength;
					 	this.MyController.ParseTextLines(out justifiedSampleText, out lines, out sampleTextLength);
						_field.Text = justifiedSampleText;
						_field.Lines = lines;
						_field.SelectionStart = sampleTextLength;
						MyController.textBoxSelectionStart = sampleTextLength;
						break;

					default:
						_isSampleText = false;
						MyController.Caption = "";
						string newJustifiedSampleText;
						string[] newLines;
						int newSampleTextLength;
						this.MyController.ParseTextLines(out newJustifiedSampleText, out newLines, out newSampleTextLength);
						_field.Text = newJustifiedSampleText;
						_field.Lines = newLines;
						_field.SelectionStart = newSampleTextLength;
						MyController.textBoxSelectionStart = newSampleTextLength;
						break;
				}
			}

			base.KeyboardKeystroke(sender, eventType, data);
		}

		/// <summary>
		/// Does nothing: this form shows its images in the composition editors, and
		/// ConfigurePreview hides the base viewer.
		/// </summary>
		public override void SetRenderedImageInViewer(Image img)
		{
		}

		#endregion
		/// <summary>
		/// Increase text size.
		/// </summary>
		private void TextLarger()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			IEditableLayer lo =
				(IEditableLayer)editor.GetLayerTag(editor.SelectedLayerIndex);
			if (lo is LayeredTextBox)
			{
				TextBoxRP tbx = (TextBoxRP)((LayeredTextBox)lo).TextBoxRP;
				float? max = (float)(tbx.MaxFontSizeForHeight < (float)((LayeredTextBox)lo).FontPointSizeMax ? tbx.MaxFontSizeForHeight : ((LayeredTextBox)lo).FontPointSizeMax); //keep increment within the width of the banner
				max = (float)Math.Floor((double)max);
				float? curr = (((LayeredTextBox)lo).UseFixedTextSize?((LayeredTextBox)lo).FontPointSize:((LayeredTextBox)lo).FontPointSizeBestFit);//keep the increment consistent
				float? incrementedSize = curr + 20;
				if (incrementedSize > max && max != null)
				{
					incrementedSize = max;
				}
				((LayeredTextBox)lo).FontPointSize = incrementedSize;
				// Switching to fixed sizing keeps the new point size instead of letting best fit
				// replace it on the next render.
				if (!((LayeredTextBox)lo).UseFixedTextSize)
					((LayeredTextBox)lo).UseFixedTextSize = true;
				RenderImage();
			}
		}

		/// <summary>
		/// Decrease text size.
		/// </summary>
		private void TextSmaller()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			IEditableLayer lo =
				(IEditableLayer)editor.GetLayerTag(editor.SelectedLayerIndex);
			if (lo is LayeredTextBox)
			{
				TextBoxRP tbx = (TextBoxRP)((LayeredTextBox)lo).TextBoxRP;
				float? min = ((LayeredTextBox)lo).FontPointSizeMin;
				//default to prespecified size
				float? curr = (tbx.FontPointSizeAsSet != null?((LayeredTextBox)lo).FontPointSize: ((LayeredTextBox)lo).FontPointSizeBestFit);//keep the increment consistent
				float? decrementedSize = curr - 20;//incremental decrease in font size
				if (decrementedSize < min)
				{
					decrementedSize = min;
				}
				((LayeredTextBox)lo).FontPointSize = decrementedSize;
				if (!((LayeredTextBox)lo).UseFixedTextSize)
					((LayeredTextBox)lo).UseFixedTextSize = true;
				RenderImage();
			}
		}

		/// <summary>
		/// Called if the text can be made smaller.
		/// </summary>
		private bool CanShrinkSelectedLayer()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			IEditableLayer lo =
				(IEditableLayer)editor.GetLayerTag(editor.SelectedLayerIndex);
			if (lo is LayeredTextBox)
			{
				TextBoxRP tbx = (TextBoxRP)((LayeredTextBox)lo).TextBoxRP;
				if (tbx.FontSizeReadOnly)
				{
					return false;
				}
				else
				{
					float? fontPointSizeMin = ((LayeredTextBox)lo).FontPointSizeMin;
					if (fontPointSizeMin == null)
					{
						_logger.LogErr("CanShrinkSelectedLayer encountered null FontPointSizeMin, using FontPointSize: {0} . ", ((LayeredTextBox)lo).FontPointSize.ToString());
						return false;
					}

					float? fontPointSizeMin1 = ((LayeredTextBox)lo).FontPointSizeMin;

					if (((LayeredTextBox)lo).FontPointSizeBestFit != null)
					{
						if (((LayeredTextBox)lo).FontPointSizeBestFit > fontPointSizeMin1) {
							return true;
						}
						return false;
					}
					else
					{
						if (((LayeredTextBox)lo).UseFixedTextSize)
						{
							if (((LayeredTextBox)lo).FontPointSize > fontPointSizeMin1)
							{
								return true;
							}
							return false;
						}
						else
						{
							// if we get to this condition the point size is undefined,
							// don't allow further shrinking
							return false;
						}
					}
				}

			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Called if the text can be made larger.
		/// </summary>
		private bool CanEnlargeSelectedLayer()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			IEditableLayer lo =
				(IEditableLayer)editor.GetLayerTag(editor.SelectedLayerIndex);
			if (lo is LayeredTextBox)
			{
				TextBoxRP tbx = (TextBoxRP)((LayeredTextBox)lo).TextBoxRP;
				if (tbx.FontSizeReadOnly)
				{
					return false;
				}

				float? fontPointSizeMax = ((LayeredTextBox)lo).FontPointSizeMax;
				if (fontPointSizeMax == null)
				{
					_logger.LogErr("CanEnlargeSelectedLayer encountered null FontPointSizeMax, using FontPointSize: {0} .  ", ((LayeredTextBox)lo).FontPointSize.ToString());
					return false;
				}

				float? max = (float)(tbx.MaxFontSizeForHeight < (float)((LayeredTextBox)lo).FontPointSizeMax ? tbx.MaxFontSizeForHeight : ((LayeredTextBox)lo).FontPointSizeMax); //keep increment within the width of the banner
				max = (float)Math.Floor((double)max);
			
				if (((LayeredTextBox)lo).FontPointSizeBestFit != null) 
				{
					if (((LayeredTextBox)lo).FontPointSizeBestFit < max)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else 
				{
					if (((LayeredTextBox)lo).UseFixedTextSize)
					{
						if (((LayeredTextBox)lo).FontPointSize < max)
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					else 
					{
						//if preview is not large enough to calcuate best fit we don't want to allow the increase font
						return false;
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Shows or hides the editing controls as a group for small versus large preview. The color
		/// and font buttons stay hidden either way, and the IME keys appear only when the keyboard
		/// reports them visible. Ends by setting _largePreview to the opposite of showThem, which
		/// every editor-picking method relies on.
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
			keyMoreChoices.Visible = showThem && this._keyboard.IMEMoreChoicesVisible;
			keyEnterAccept.Visible = showThem && this._keyboard.IMEAcceptVisible;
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
				this.BringForwardCursorButtons();
			}
			_largePreview = !showThem;
		}

		/// <summary>
		/// The options panel is built on first use and reused while it exists; DisposeEditPanels
		/// clears it, so a later call builds a new one. Its buttons are refreshed before it shows,
		/// and the form switches to the large editor if it is not already there.
		/// </summary>
		private void ShowTextOptionsPanel()
		{
			if (_textOptionsPanel == null)
			{
				this._textOptionsPanel = new TextOptionsPanelXL(this, true, false, false, false);
			    this._textOptionsPanel.Owner = this;
                this._textOptionsPanel.Location = new Point(1480, 89);
			}
			UpdatePanelButtons();
			
			if (!_largePreview)
			{
				this.SetLargePreviewMode(true);
			}

			this.MessageTextKey = "FormEditAddTextMyGreetings.MessagePanelUp";
			this._textOptionsPanel.Show();
		}

		/// <summary>
		/// Returns the layered object tagged on the editor's selected layer, or null when nothing
		/// is selected (negative index) or the tag is not a layered object.
		/// </summary>
		private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
		{
			int selectedLayerIndex = editor.SelectedLayerIndex;
			if (selectedLayerIndex < 0)
			{
				return null;
			}
			return editor.GetLayerTag(selectedLayerIndex) as ILayeredObject;
		}
		/// <summary>
		/// Same lookup as the overload above, for an explicit layer index.
		/// </summary>
		private ILayeredObject SelectedLayer(ImaCompositionEditor editor, int selectedLayerIndex)
		{
			if (selectedLayerIndex < 0)
			{
				return null;
			}
			return editor.GetLayerTag(selectedLayerIndex) as ILayeredObject;
		}

		#region event handling
		public override void mBtnSmaller_Click(object sender, EventArgs e)
		{
			this.TextSmaller();
		}

		public override void mBtnLarger_Click(object sender, EventArgs e)
		{
			this.TextLarger();
		}

		/// <summary>
		/// The large-preview button opens the text options panel, which itself switches to the
		/// large editor.
		/// </summary>
		public override void largePreviewButton_Click(object sender, EventArgs e)
		{
			this.ShowTextOptionsPanel();
		}

		private void textOptionsBtn_Click(object sender, EventArgs e)
		{
			this.ShowTextOptionsPanel();
		}

		/// <summary>
		/// Moves selection to the next layer of the showing editor in one suspended redraw; the new
		/// selection is handled by the layer-changed handler.
		/// </summary>
		private void nextTextAreaBtn_Click(object sender, EventArgs e)
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			editor.SuspendVisualSynchronization();
			editor.SelectNextLayerForward(true);
			editor.ResumeVisualSynchronization();
		}
		#endregion

		#region SmartObject
		//For on-screen image rendering
		private void imaCompositionEditor1_layerchanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{		
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = this.imaCompositionEditorBig;
			}
			else
			{
				editor = this.imaCompositionEditor1;
			}
			ILayeredObject layeredObject = (ILayeredObject)tag;
			if (layeredObject is LayeredTextBox)
			{
				switch (whatChanged)
				{
					case ImaCompositionEditor.LayerChangeMode.Selection:
						// Editor layer 0 is the background, so subtracting one gives the index
						// into the layered composite.
						MyController.ActiveTextLayer = layerIndex - 1;//to make it a zero based index
						MyController.CurrentLayer = layerIndex;
						if ((LayeredTextBox)this.SelectedLayer(editor) != null)
						{
							// A caption of literally "Caption" is passed through as is; a box
							// whose caption was never set shows its suggested caption; otherwise
							// its own caption is used.
							if (((LayeredTextBox)this.SelectedLayer(editor)).TextCaption.ToString().Equals("Caption"))
							{
								MyController.Caption = ((LayeredTextBox)this.SelectedLayer(editor)).TextCaption.ToString();
							}
							else if(!((LayeredTextBox)this.SelectedLayer(editor)).TextCaptionSet){
								MyController.Caption = ((LayeredTextBox)this.SelectedLayer(editor)).SuggestedTextCaption.ToString();
							}
							else
							{
								MyController.Caption = ((LayeredTextBox)this.SelectedLayer(editor)).TextCaption.ToString();
							}
							if(((LayeredTextBox)this.SelectedLayer(editor)).SuggestedTextCaption.ToString() != null)
							{
								//parse and line break
								string suggestedtext = ((LayeredTextBox)this.SelectedLayer(editor)).SuggestedTextCaption.ToString();
								// Line endings become "\n" before splitting: CRLF is replaced if
								// present, else a lone CR. Example: "Happy\r\nBirthday" becomes
								// ["Happy", "Birthday"].
								if (suggestedtext.Contains("\r\n"))
									suggestedtext = suggestedtext.Replace("\r\n", "\n");
								else if (suggestedtext.Contains("\r"))
									suggestedtext = suggestedtext.Replace("\r", "\n");

								string[] lines = System.Text.RegularExpressions.Regex.Split(suggestedtext, "\n");
								// With the default limit of 40, a suggested text of 45 lines
								// raises the controller's MaxLines to 45.
								if (lines.Length >= _maxLines)
								{
									MyController.MaxLines = lines.Length;
								}
								suggestedTextField.Lines = lines;
							}
							else{
								suggestedTextField.Text = " ";
							}
							
							// In small mode only the selected layer's image is refreshed; in large
							// mode the text field is also reloaded, with the sample-text selection
							// when it applies.
							if (!_largePreview) //this is to avoid the editor display being blank when entering the form in the markattr.focus call
							{
								editor.SuspendVisualSynchronization();
								editor.SetLayerImage(editor.SelectedLayerIndex, SelectedLayer(editor).GetImageForEditor(editor.LongSideSize));
								editor.ResumeVisualSynchronization();
							}
							else
							{
								editor.SuspendVisualSynchronization();
								editor.SetLayerImage(editor.SelectedLayerIndex, SelectedLayer(editor).GetImageForEditor(editor.LongSideSize));
								//for some reason textholeattributes aren't initialized for banner, made selection bool based on this.MyController.Caption instead
								if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) 
								    && MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly 
								    && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
								{
									_isSampleText = true;
									try {
										string justifiedSampleText;
										string[] lines;
										int sampleTextLength;
										this.MyController.ParseTextLines(out justifiedSampleText, out lines, out sampleTextLength);
										_field.Text = justifiedSampleText;
										_field.Lines = lines;
										_field.SelectionStart = 0;
										_field.SelectionLength = sampleTextLength;
										MyController.textBoxSelectionStart = sampleTextLength;
										_field.Focus();
									}
									catch(Exception e) {
										this._logger.LogErr("Error trying to select all the text {0}", e.ToString());
									}
								}
								else
								{
									this.ParseTextLines();
								}
								editor.ResumeVisualSynchronization();
							}
						
						//obtains properties from the selected Text Layer
						
							if(layeredObject is LayeredTextBox)
							{
								// The selected layer's color, font and justification become the
								// controller's current values, so the panels show and edit that
								// layer's settings.
								MyController.CurrentColor = ((LayeredTextBox)layeredObject).TextColor;
								MyController.CurrentFont = ((LayeredTextBox)layeredObject).TextFontName;
								MyController.Justification2 = ((LayeredTextBox)layeredObject).TextJustification;	
								if(MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
									_isSampleText = false;	
							}
		
							// Runs after the attribute copy above has cleared _isSampleText, so
							// the sample-text selection is set up afresh for the newly selected
							// layer.
							if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) 
							    && MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly 
							    && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
							{
								_isSampleText = true;
								try {
									string justifiedSampleText;
									string[] lines;
									int sampleTextLength;
									this.MyController.ParseTextLines(out justifiedSampleText, out lines, out sampleTextLength);
									_field.Text = justifiedSampleText;
									_field.Lines = lines;
									_field.SelectionStart = 0;
									_field.SelectionLength = sampleTextLength;
									MyController.textBoxSelectionStart = sampleTextLength;
									_field.Focus();
								}
								catch(Exception e) {
									this._logger.LogErr("Error trying to select all the text {0}", e.ToString());
								}
							}
							else
							{
								this.ParseTextLines();
							}
							
						}
						//stop here cause we only want to set attributes when we have a selected layer of the correct type
						break;
					case ImaCompositionEditor.LayerChangeMode.Location:

						if (textMovedByMouse) {
							SetMovedToTrue(editor);
						}
						
						// val1 and val2 carry the new position from the editor and are stored on
						// the layered object unchanged.
						layeredObject.XLocation = val1;
						layeredObject.YLocation = val2;
						break;
					case ImaCompositionEditor.LayerChangeMode.Rotate:
						layeredObject.RotationAngle = val1;
						break;
					case ImaCompositionEditor.LayerChangeMode.Size:
						// After a resize the layer image is re-rendered and anchored by
						// justification: 3 uses the editor's default anchor, 1 the left edge and 2
						// the right edge, matching the left and right alignment mapping in
						// RenderCompositionEditorLargePreview. Other values skip the refresh.
						layeredObject.ScaleFactor = val1;
						if (layeredObject is LayeredTextBox)
						{
							System.Drawing.Image img = layeredObject.GetImageForEditor(editor.LongSideSize);
							LayeredTextBox lotb = (LayeredTextBox)layeredObject;
							if (lotb.TextJustification.Value == 3)
							{
								editor.SetLayerImage(layerIndex, img, true);
							}
							else if (lotb.TextJustification.Value == 1)
							{
								editor.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Left);
							}
							else if (lotb.TextJustification.Value == 2)
							{
								editor.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Right);
							}
						}
						break;
					case ImaCompositionEditor.LayerChangeMode.ContentRoi:
					case ImaCompositionEditor.LayerChangeMode.LayerRoi:
						// Only when the controller's editor is a ProductInfo; GetLayerContentRoi
						// also returns the image index through thisLayer, and that image's region
						// of interest is replaced.
						if (this.MyController.Editor is ProductInfo)
						{
							int thisLayer = 0;
							Roi roi = new Roi(editor.GetLayerContentRoi(layerIndex, ref thisLayer));
							((IImageDataSupplier)((ProductInfo)this.MyController.Editor)[thisLayer]).RegionOfInterest = roi;
						}
						break;

				}//whatchanged
				// Called for every handled change, so the size, move and panel buttons always
				// reflect the layer's new state.
				this.UpdatePanelButtons();
				this.UpdateButtons();
				this.UpdateAlignment();
			}//if textholdlayer

		}
		//for the on-screen display, and preview renders, and printable renders, all at the same time.
		public void RenderCompositionEditor(ImaCompositionEditor editor)
		{
			if (editor == null)
			{
				return;
			}
			editor.SuspendVisualSynchronization();
			try
			{
				string currentCaption = SetNewCaption();
				LayeredTextBox thisLayer = (LayeredTextBox)SelectedLayer(editor);
				if (currentCaption != null)
				{
					MyController.CaptionSoFar = currentCaption;
					thisLayer.TextCaption = MyController.CaptionSoFar;
				}
				if (this.SelectedLayer(editor) as LayeredTextBox != null)
				{
					MyController.Caption = ((LayeredTextBox)this.SelectedLayer(editor)).TextCaption.ToString();
					System.Drawing.Image img = this.SelectedLayer(editor).GetImageForEditor(editor.LongSideSize);
					if (thisLayer.TextJustification.Value == 3)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true);
					}
					else if (thisLayer.TextJustification.Value == 1)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Left);
					}
					else if (thisLayer.TextJustification.Value == 2)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Right);
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in RenderCompositionEditor FEATMyGreetings: {0}", e.ToString());
			}
			editor.ResumeVisualSynchronization();
		}

		//for the on-screen display, and preview renders, and printable renders, all at the same time.
		public void RenderCompositionEditorLargePreview(ImaCompositionEditor editor)
		{
			if (editor == null)
			{
				return;
			}
			bool blnUpdatePreview = false;

			editor.SuspendVisualSynchronization();
			try
			{
				ILayeredObject curLayer = SelectedLayer(editor);
				LayeredTextBox textBox = curLayer as LayeredTextBox;

				Roi roi= new Roi( textBox.XLocation, textBox.YLocation,
					textBox.ComposedWidth, textBox.ComposedHeight );
         

				if (curLayer is LayeredTextBox)
				{
					((LayeredTextBox)curLayer).TextColor = MyController.CurrentColor;
					((LayeredTextBox)curLayer).TextFontName = MyController.CurrentFont;
					((LayeredTextBox)curLayer).TextJustification = this.MyController.Justification2;	
					if( ((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(this.MyController.ActiveTextLayer)).TextJustification.Value == 1)
					{ ((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(this.MyController.ActiveTextLayer)).HorizontalAlignment
							= LayeredTextHorizontalAlignment.Left;} 
					else if( ((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(this.MyController.ActiveTextLayer)).TextJustification.Value == 2)
					{ ((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(this.MyController.ActiveTextLayer)).HorizontalAlignment = LayeredTextHorizontalAlignment.Right;}
				    else { 
						((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(this.MyController.ActiveTextLayer)).HorizontalAlignment = LayeredTextHorizontalAlignment.Center; }
	
				}

			}
			catch (Exception e)
			{
				_logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", e.ToString());
			}
			try {
				string currentCaption = SetNewCaption();
				if (currentCaption != null)
				{
					MyController.CaptionSoFar = currentCaption;
					((LayeredTextBox)this.SelectedLayer(editor)).TextCaption = MyController.CaptionSoFar;
				}
				LayeredTextBox thisLayer = (LayeredTextBox)SelectedLayer(editor);
				if (this.SelectedLayer(editor) as LayeredTextBox != null)
				{
					MyController.Caption = ((LayeredTextBox)this.SelectedLayer(editor)).TextCaption.ToString();
					System.Drawing.Image img = this.SelectedLayer(editor).GetImageForEditor(editor.LongSideSize);
					if (thisLayer.TextJustification.Value == 3)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true);
					}
					else if (thisLayer.TextJustification.Value == 1)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Left);
					}
					else if (thisLayer.TextJustification.Value == 2)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.Right);
					}
					double x = 0;
					double y = 0;
					double scale = 0;
					double angle = 0;
					object tag = null;
					// Only the scale from GetLayerInfo is used; these locals hide the fields of
					// the same names.
					editor.GetLayerInfo(editor.SelectedLayerIndex, ref tag, ref x, ref y, ref scale, ref angle);
					((LayeredTextBox)this.SelectedLayer(editor)).ScaleFactor = scale;
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", e.ToString());
			}
			editor.ResumeVisualSynchronization();
			if (blnUpdatePreview) {
			this.BeginInvoke(new MethodInvoker(RenderPreview));
			}
		}
		
		/// <summary>
		/// Returns the editor size with the orientation's side shrunk by one pixel from the longer
		/// dimension. Example: a 480 x 480 editor gives 479 x 480 for portrait and 480 x 479 for
		/// landscape.
		/// </summary>
		private Size GetEditorSize(ImaCompositionEditor editor)
		{
			int max = Math.Max(editor.Width, editor.Height) - 1;
			int width = editor.Width;
			int height = editor.Height;
			if (MyController.CurrentProduct._orientation == MGCHelper.Orientation.Portrait)
			{
				width = max;				
			}
			else
			{
				height = max;				
			}
			return new Size(width, height);
		}


		//for the on-screen display, and preview renders, and printable renders, all at the same time.  These should eventually be restricted to what applies, following onscreen renders.
		public override void RenderImage()
		{

			try
			{
				if (_largePreview && imaCompositionEditorBig != null)
				{
					RenderCompositionEditorLargePreview(imaCompositionEditorBig);
					imaCompositionEditorBig.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
				}
				else if (!_largePreview && imaCompositionEditor1 != null)
				{
					RenderCompositionEditor(imaCompositionEditor1);
					imaCompositionEditor1.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in Render Image setting justification on layered composite {0}", e.ToString());
			}
			UpdateButtons();
            UpdatePanelButtons();
		}
		#endregion

		#region IProvideFontNameList interface
		public List<string> FontNameList
		{
			// Read through to the controller on every access.
			get { return MyController.FontNameList; }
		}

		#region Use arrow keys to move text location
		
		public void SetMovedToTrue(ImaCompositionEditor editor)
		{
		}

		/// <summary>
		/// Each move method shifts the selected layer in whichever editor is showing.
		/// </summary>
		public override void MoveDown()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				this.imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				this.imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
			}
		}

		public override void MoveUp()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				this.imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				this.imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
			}
		}

		public override void MoveRight()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				this.imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
			}
			else
			{
				SetMovedToTrue(imaCompositionEditor1);
				this.imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
			}
		}

		public override void MoveLeft()
		{
			if (_largePreview)
			{
				SetMovedToTrue(imaCompositionEditorBig);
				this.imaCompositionEditorBig.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
			}
			else
			{
                   SetMovedToTrue(imaCompositionEditor1);
				this.imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
			}
		}
		#endregion

		#region Rotate the text
		/// <summary>
		/// Turns the selected layer a quarter turn clockwise in the angle's terms, wrapping at 360:
		/// 270 becomes (270 + 90) % 360 = 0. Errors are logged, and the layer is then refreshed
		/// through the large-preview render path.
		/// </summary>
		public override void RotateText()
		{
			try {
				ImaCompositionEditor editor = null;
				if (_largePreview)
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1; 
				}
				SetMovedToTrue(editor);
				editor.GetLayerInfo(editor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
				angle = (angle + 90.0) % 360.0;

				editor.SetLayerAngle(editor.SelectedLayerIndex, angle);

			}
			catch (Exception e)
			{
				_logger.LogErr("Error Rotating text {0}", e.ToString());
			}
			this.RenderCompositionEditorLargePreview(this.imaCompositionEditorBig);
		}
		#endregion
		#endregion

		#region ITextEditPanel members

		/// <summary>
		/// Most members here delegate to the controller, so the panels and this form share one set
		/// of flags and current values.
		/// </summary>
		public override bool sizeUpEnabled
		{
			get { return MyController.SizeUpEnabled; }
			set { MyController.SizeUpEnabled = value; }
		}
		public override bool sizeDownEnabled
		{
			get { return MyController.SizeDownEnabled; }
			set { MyController.SizeDownEnabled = value; }
		}

		/// <summary>
		/// The move flags are read-only views of the cached CanShiftSelectedLayer results;
		/// assignments are ignored.
		/// </summary>
		public override bool moveDownEnabled
		{
			get { return _moveDownEnabled; }
			set { }
		}
		public override bool moveLeftEnabled
		{
			get { return _moveLeftEnabled; }
			set { }
		}
		public override bool moveRightEnabled
		{
			get { return _moveRightEnabled; }
			set { }
		}
		public override bool moveUpEnabled
		{
			get { return _moveUpEnabled; }
			set { }
		}
		/// <summary>
		/// Asks the showing editor whether the layer numbered by ActiveTextLayer can zoom in;
		/// zoomOutEnabled does the same for zooming out.
		/// </summary>
		public override bool zoomInEnabled
		{
			get
			{
				ImaCompositionEditor editor = null;
				if (_largePreview)
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1;
				}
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
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1;
				}
				return editor.CanZoomLayerOut(MyController.ActiveTextLayer);
			}
			set { }
		}

		public override bool colorEnabled
		{
			get { return MyController.ColorEnabled; }
			set { MyController.ColorEnabled = value; }
		}
		public override bool fontEnabled
		{
			get { return MyController.FontEnabled; }
			set { MyController.FontEnabled = value; }
		}
		public override bool alignmentEnabled
		{
			get { return MyController.AlignmentEnabled; }
			set { MyController.AlignmentEnabled = value; }
		}
		public override bool positionEnabled
		{
			get { return MyController.PositionEnabled; }
			set { MyController.PositionEnabled = value; }
		}
		public override bool addTextEnabled
		{
			get { return MyController.AddTextEnabled; }
			set { MyController.AddTextEnabled = value; }
		}
		public override bool editTextEnabled
		{
			get { return MyController.EditTextEnabled; }
			set { MyController.EditTextEnabled = value; }
		}
		public override bool deleteTextEnabled
		{
			get { return MyController.DeleteTextEnabled; }
			set { MyController.DeleteTextEnabled = value; }
		}

		public override Color CurrentColor
		{
			get { return MyController.CurrentColor; }
			set { MyController.CurrentColor = value; }
		}

		public override TextJustification Justification2
		{
			get { return MyController.Justification2; }
			set { MyController.Justification2 = value; }
		}

		public override string CurrentFont
		{
			get { return MyController.CurrentFont; }
			set { MyController.CurrentFont = value; }
		}
		public override int MinColorNum
		{
			get { return MyController.MinColorNum; }
		}
		public override int MaxColorNum
		{
			get { return MyController.MaxColorNum; }
		}
		public override int CurrentColorNum
		{
			get { return MyController.CurrentColorNum; }
			set { MyController.CurrentColorNum = value; }
		}
		public override int CurrentFontNum
		{
			get { return MyController.CurrentFontNum; }
			set { MyController.CurrentFontNum = value; }
		}

		//Location properties of text are spacing from the upper left corner of the 
		//framing frame
		public override double XLoc
		{
			get { return MyController.XLoc; }
			set { }
		}
		public override double YLoc
		{
			get { return MyController.YLoc; }
			set { }
		}
		public override double MaxX
		{
			get { return MyController.MaxX; }
			set { }
		}
		public override double MinX
		{
			get { return MyController.MinX; }
			set { }
		}
		public override double MaxY
		{
			get { return MyController.MaxY; }
			set { }
		}
		public override double MinY
		{
			get { return MyController.MinY; }
			set { }
		}
		public override double PanAmt
		{
			get { return _panAmt; }
			set { }
		}
		#endregion

		#region IFormEditTextWithPreview infterface implementation
		/// <summary>
		/// Always reports the panel as open; assigning any value reopens the text options panel.
		/// </summary>
		public override bool editPanelClosed
		{
			get
			{
				return false;
			}
			set
			{
				this.ShowTextOptionsPanel();
			}
		}
		/// <summary>
		/// Closing the text options panel returns to the small editor and the default message;
		/// closing any listed sub-panel goes back to the options panel. Names not listed are
		/// ignored.
		/// </summary>
		public override void editPanelClosedNamed(string name)
		{
			switch (name)
			{
				case "TextOptionsPanelXL":
					this.SetLargePreviewMode(false);
					this.MessageTextKey = "FormEditAddTextMyGreetings.Message";
					break;
				case "ColorSelectionPanel2XL":
					this.ShowTextOptionsPanel();
					break;
				case "PositionDialogXL":
					this.ShowTextOptionsPanel();
					break;
				case "AlignmentPanel2XL":
					this.ShowTextOptionsPanel();
					break;
				case "ColorSelectionDialog2XL":
					this.ShowTextOptionsPanel();
					break;		
                case "FontSelectionPanel2XL":
					this.ShowTextOptionsPanel();
					break;
			}
		}


		/// <summary>
		/// Routes a panel button tag to its action. Color, font, alignment and position first
		/// dispose the open panels so only one sits at the shared location, then open their own
		/// panel after refreshing the enable flags. Size and move tags reuse the form's own
		/// methods, and unknown tags do nothing.
		/// </summary>
		public override void anybuttonclicked(string tag)
		{
			// Default sample text for the color and font panels, replaced by the current caption
			// when there is one.
			string text = _mm.GetTextString("MyGreetings.YourText");
			List<Color> existingColors;
			ImaCompositionEditor editor;
			List<string> fontList;

			switch (tag)
			{
				case "textColor":
					if (MyController.Caption != null)
					{
						text = MyController.Caption;
					}
					this.DisposeEditPanels();
					existingColors = new List<Color>();
					// Gathers every text box's color so the panel can offer the colors already
					// used; the font case gathers font names the same way.
					for (int i = 0; i < this.MyController.LayeredComposite.LayeredObjectCount; i++)
					{
						if (this.MyController.LayeredComposite.GetLayeredObject(i) is LayeredTextBox)
						{
							existingColors.Add(((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(i)).TextColor);
						}
					}
					editor = null;
					if (_largePreview)
					{
						editor = this.imaCompositionEditorBig;
					}
					else
					{
						editor = this.imaCompositionEditor1;
					}
					
					// The color panel starts from the selected layer's color rather than the last
					// value held by the controller.
					MyController.CurrentColor = ((LayeredTextBox)SelectedLayer(editor)).TextColor;
					
					this._colorPanel = new ColorSelectionPanel2XL(this, existingColors, text,false,false);
					this._colorPanel.Owner = this;
					this._colorPanel.Location = new Point(1480, 89);
					UpdatePanelButtons();
					this._colorPanel.Show();
					break;

				case "textFont":
					if (MyController.Caption != null)
					{
						text = MyController.Caption;
					}
					this.DisposeEditPanels();
					fontList = new List<string>();
					for (int i = 0; i < this.MyController.LayeredComposite.LayeredObjectCount; i++)
					{
						if (this.MyController.LayeredComposite.GetLayeredObject(i) is LayeredTextBox)
						{
							fontList.Add(((LayeredTextBox)this.MyController.LayeredComposite.GetLayeredObject(i)).TextFontName);
						}
					}

					this._fontPanel = new FontSelectionPanel2XL(this, fontList, text, false);
					this._fontPanel.Owner = this;
					this._fontPanel.Location = new Point(1480, 89);
					UpdatePanelButtons();
					this._fontPanel.Show();
					break;

				case "textAlignment":
					this.DisposeEditPanels();
				    TextJustification textalign = MyController.Justification2;
					this._alignmentPanel = new AlignmentPanel2XL(this, textalign, false);
					this._alignmentPanel.Owner = this;
                    this._alignmentPanel.Location = new Point(1480, 89);
					UpdatePanelButtons();
					this._alignmentPanel.Show();
					break;
				case "textPosition":
					this.DisposeEditPanels();
					this._positionPanel = new PositionDialogXL(this,false);
					this._positionPanel.Owner = this;
					this._positionPanel.Location = new Point(1480, 89);
					UpdatePanelButtons();
					this._positionPanel.Show();
					break;
				// Unlike the other panels, the custom color panel is opened without disposing the
				// open panels and previews CaptionSoFar.
				case "customColor":
					if (MyController.CaptionSoFar != null)
					{
						text = MyController.CaptionSoFar;
					}
					_customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, text);
				    this._customColorPanel.Location = new Point(1480, 89);
					this._customColorPanel.Owner = this;
					UpdatePanelButtons();
					this._customColorPanel.Show();
					break;
				case "textLarger":
					this.TextLarger();
					break;
				case "textSmaller":
					this.TextSmaller();
					break;
				case "moveLeft":
					this.MoveLeft();
					break;
				case "moveRight":
					this.MoveRight();
					break;
				case "moveUp":
					this.MoveUp();
					break;
				case "moveDown":
					this.MoveDown();
					break;
			}
		}
		#endregion

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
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
            this.imaCompositionEditor1.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.Outermost;
            this.imaCompositionEditor1.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditor1.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditor1.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditor1.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditor1.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditor1.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditor1.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.SoftEdges;
            this.imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.SimpleRoiPanZoom;
            this.imaCompositionEditor1.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ApparentTargetPixels;
            this.imaCompositionEditor1.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.LayerScaleFactor;
            this.imaCompositionEditor1.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditor1.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditor1.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditor1.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.imaCompositionEditor1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.imaCompositionEditor1.HighlightWidth = 1F;
            this.imaCompositionEditor1.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditor1.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.LayerContent;
            this.imaCompositionEditor1.Location = new System.Drawing.Point(539, 111);
            this.imaCompositionEditor1.MinimumContentRoiWH = 0F;
            this.imaCompositionEditor1.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditor1.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ZoomSelected;
            this.imaCompositionEditor1.MouseWheelRotateSnaps = false;
            this.imaCompositionEditor1.Name = "imaCompositionEditor1";
            this.imaCompositionEditor1.RoiPanFactor = 0.1F;
            this.imaCompositionEditor1.RotateSnapDegrees = 0F;
            this.imaCompositionEditor1.Selectable = false;
            this.imaCompositionEditor1.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Disabled;
            this.imaCompositionEditor1.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Disabled;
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
            this.suggestedTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ProductFramingViewOptionsNotes;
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
            this.suggestedTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ProductFramingViewOptionsNotes;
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
            this.nextTextAreaBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.nextTextAreaBtn.Checked = false;
            this.nextTextAreaBtn.DatabaseKey = "FormEditAddTextMyGreetings.NextTextNode";
            this.nextTextAreaBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MyGreetingsLabel;
            this.nextTextAreaBtn.Hilighted = false;
            this.nextTextAreaBtn.IdentifierForControl = null;
            this.nextTextAreaBtn.Location = new System.Drawing.Point(1260, 283);
            this.nextTextAreaBtn.Name = "nextTextAreaBtn";
            this.nextTextAreaBtn.SecureLogging = false;
            this.nextTextAreaBtn.Size = new System.Drawing.Size(191, 153);
            this.nextTextAreaBtn.StaticContentControl = true;
            this.nextTextAreaBtn.TabIndex = 86;
            this.nextTextAreaBtn.Text = "nextTextAreaBtn";
            this.nextTextAreaBtn.TextAlignLocked = false;
            this.nextTextAreaBtn.TextColorKey = "Form.SmallButtonLabel";
            this.nextTextAreaBtn.TextDatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
            this.nextTextAreaBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MyGreetingsLabel;
            this.nextTextAreaBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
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
            this.textOptionsBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.textOptionsBtn.Checked = false;
            this.textOptionsBtn.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MyGreetingsLabel;
            this.textOptionsBtn.Hilighted = false;
            this.textOptionsBtn.IdentifierForControl = null;
            this.textOptionsBtn.Location = new System.Drawing.Point(1053, 283);
            this.textOptionsBtn.Name = "textOptionsBtn";
            this.textOptionsBtn.SecureLogging = false;
            this.textOptionsBtn.Size = new System.Drawing.Size(191, 153);
            this.textOptionsBtn.StaticContentControl = true;
            this.textOptionsBtn.TabIndex = 85;
            this.textOptionsBtn.Text = "textOptionsBtn";
            this.textOptionsBtn.TextAlignLocked = false;
            this.textOptionsBtn.TextColorKey = "Form.SmallButtonLabel";
            this.textOptionsBtn.TextDatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MyGreetingsLabel;
            this.textOptionsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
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
            this.imaCompositionEditorBig.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.Outermost;
            this.imaCompositionEditorBig.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditorBig.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditorBig.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditorBig.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditorBig.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditorBig.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditorBig.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.SoftEdges;
            this.imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.SimpleRoiPanZoom;
            this.imaCompositionEditorBig.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ApparentTargetPixels;
            this.imaCompositionEditorBig.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.LayerScaleFactor;
            this.imaCompositionEditorBig.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditorBig.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditorBig.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditorBig.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.imaCompositionEditorBig.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.imaCompositionEditorBig.HighlightWidth = 1F;
            this.imaCompositionEditorBig.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditorBig.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.LayerContent;
            this.imaCompositionEditorBig.Location = new System.Drawing.Point(299, 135);
            this.imaCompositionEditorBig.MinimumContentRoiWH = 0F;
            this.imaCompositionEditorBig.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditorBig.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ZoomSelected;
            this.imaCompositionEditorBig.MouseWheelRotateSnaps = false;
            this.imaCompositionEditorBig.Name = "imaCompositionEditorBig";
            this.imaCompositionEditorBig.RoiPanFactor = 0.1F;
            this.imaCompositionEditorBig.RotateSnapDegrees = 0F;
            this.imaCompositionEditorBig.Selectable = false;
            this.imaCompositionEditorBig.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Disabled;
            this.imaCompositionEditorBig.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Disabled;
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
            // FormEditAddTextCollageBannerXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.imaCompositionEditorBig);
            this.Controls.Add(this.imageBoxCardBackground);
            this.Controls.Add(this.suggestedTextField);
            this.Controls.Add(this.suggestedTextFieldBkrd);
            this.Controls.Add(this.nextTextAreaBtn);
            this.Controls.Add(this.textOptionsBtn);
            this.Controls.Add(this.imaCompositionEditor1);
            this.Controls.Add(this.suggestedTextLbl);
            this.Name = "FormEditAddTextCollageBannerXL";
            this.Text = "FormEditAddTextCollageBannerXL";
            this.Controls.SetChildIndex(this.suggestedTextLbl, 0);
            this.Controls.SetChildIndex(this.imaCompositionEditor1, 0);
            this.Controls.SetChildIndex(this.textOptionsBtn, 0);
            this.Controls.SetChildIndex(this.nextTextAreaBtn, 0);
            this.Controls.SetChildIndex(this.suggestedTextFieldBkrd, 0);
            this.Controls.SetChildIndex(this.suggestedTextField, 0);
            this.Controls.SetChildIndex(this.imageBoxCardBackground, 0);
            this.Controls.SetChildIndex(this.imaCompositionEditorBig, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion




	}
}
