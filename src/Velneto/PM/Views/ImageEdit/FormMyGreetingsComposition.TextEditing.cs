/*
 * Handles the text and picture editing actions of the greetings composition form. Toolbar clicks
 * either open a floating panel (edit picture, text options, color, font, alignment, position) or
 * hand off to the controller's add-text or edit-text navigation. Before navigating, LeavingForm
 * writes the composite back into the image editor and tears down panels, timers and wait labels.
 * Panels call back through anybuttonclicked, editPanelClosedNamed and the ITextEditPanel members,
 * which read and write text settings held on the controller. UpdatePanelButtons recomputes move
 * and size availability from the editor after each change, and ViewBusy blocks most entry points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Common;
using RMedia = Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Greetings comps with multiple initial images, picture move/zoom, and rotate. Supports the "More Pictures" panel.
	/// </summary>
	public partial class FormMyGreetingsComposition : Velneto.PM.GUIComponents.KpkFormBase, IKioskViewTransition2, IKioskViewTransition3, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
	{
		#region Event Handlers

		/// <summary>
		/// Disables page tabs and the editor's mouse mode, then shows the edit-picture panel with a
		/// comma-separated list of button tags. The panel is created only once, so the tag list
		/// chosen on first open is the one it keeps on later opens.
		/// </summary>
		void imageButtonEditPhoto_Click(object sender, System.EventArgs e)
		{
			if (ViewBusy)
			{
				return;
			}
			EnableAllPageSelectionButtons(false);
			currentEditor.MouseMode = ImaCompositionEditor.EditMode.None;
			// Check if we have a photo card and are on page 1.
			char delimit = ',';
			// Default button set includes DeletePictureButton; on page 0 of Photo and PhotoFlat
			// cards the list below drops only that button.
			string buttonList = "ZoomIn,ZoomOut,Rotate,DeletePictureButton,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
			if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
			{
				if (MyController.CurrentPage == 0)
				{
					buttonList = "ZoomIn,ZoomOut,Rotate,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
				}
			}
			// Split yields one tag per comma: twelve entries for the default list and eleven for
			// the photo-card list.
			string[] tags = buttonList.Split(delimit);
			System.Collections.ArrayList buttonTags = new System.Collections.ArrayList();
			for (int i = 0; i < tags.Length; i++)
			{
				buttonTags.Add(tags[i].ToString());
			}
			if (_editPicturePanel == null)
			{
				_editPicturePanel = new FormEditPicturePanel(this, buttonTags);
			}
			_editPicturePanel.Owner = this;
			_editPicturePanel.Show();
		}

		void imageButtonYourText_Click(object sender, System.EventArgs e)
		{
			yourText();
		}

		/// <summary>
		/// Decides between leaving for the add-text view and showing the text options panel on this
		/// form.
		/// </summary>
		void yourText()
		{
			if (ViewBusy)
			{
				return;
			}
			int readOnlyLayer = -1;

			// When the current selection is not text, scans every editor layer and selects the
			// first text layer whose SuggestedTextReadonly is false. For example, with layers
			// [picture, read-only text, editable text], readOnlyLayer becomes 2. If no layer
			// qualifies, the selection stays as it was. Either way, the controller's CurrentLayer
			// is synced to the editor's selection.
			if (!(LayeredObject is ILayeredText))
			{
				for (int i = 0; i < currentEditor.LayerCount; i++)
				{
					IEditableLayer eLayer = (IEditableLayer)currentEditor.GetLayerTag(i);
					if (eLayer is ILayeredText)
					{
						MGCHelper.NodeInfo n = (MGCHelper.NodeInfo)((ILayeredObject)eLayer).ClientObj;
						if (!n.textAttributes.SuggestedTextReadonly && readOnlyLayer == -1)
						{
							readOnlyLayer = i;
						}
					}
				}
				if (readOnlyLayer != -1)
					currentEditor.SelectedLayerIndex = readOnlyLayer;

				MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
			}
			// Navigates to add text for a Writable card on page 0, for a composite with no
			// objects, or when a non-text layer is selected. Only a selected text layer in a
			// non-empty composite falls through to the options panel. CurrentLayer is reset to -1
			// and LeavingForm runs before navigation so the composite is saved first.
			if ((MyController.CardClass == MGCHelper.CardClass.Writable && MyController.CurrentPage == 0) ||
				(LayeredComposite.LayeredObjectCount == 0 || ((currentEditor.SelectedLayerIndex != -1) && (!(LayeredObject is ILayeredText)))))
			{
				MyController.CurrentLayer = -1;
				transparentLabelMiscText.Hide();
				LeavingForm();
				MyController.NavigateAddText();
				return;
			}
			EnableAllPageSelectionButtons(false);
			ShowTextOptionsPanel();
		}

		void imageButtonTextEdit_Click(object sender, System.EventArgs e)
		{
			if (ViewBusy)
			{
				return;
			}

			// Only when the editor holds exactly two more layers than the composite has objects
			// (e.g. 4 objects, 6 editor layers) is the controller's layer set to the selected
			// editor index minus one before AddOneToCurrentLayer. Otherwise CurrentLayer is left
			// untouched.
			if ((LayeredComposite.LayeredObjectCount > 0) && (currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2))
			{
				MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1;
				MyController.AddOneToCurrentLayer();
			}
			// LeavingForm must run before navigating so the edited composite is written back to
			// Editor and the panels are closed.
			LeavingForm();
			MyController.NavigateEditText();
			return;
		}

		#endregion

		#region Methods

		#region Private Methods
		private void LeavingForm()
		{
			LeavingForm(false);
		}
		/// <summary>
		/// disposeEverything is passed straight to DisposeEditPanels. The parameterless overload
		/// passes false, while ExtractVideoThumbnailClicked passes true.
		/// </summary>
		private void LeavingForm(bool disposeEverything)
		{

			_formActive = false;
			if (Editor != null)
			{
				// Copies the composite into the editor's LayeredCompositeHelper under the static
				// _renderLock and calls EndEdit(true) inside the same lock. This keeps the
				// begin/end pair from interleaving with another section holding that lock. The
				// whole step is skipped while Editor is null, as it is right after construction.
				lock (_renderLock)
				{
					LayeredCompositeHelper lch = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
					lch.LayeredComposite = LayeredComposite;
					Editor.EndEdit(true);
				}
			}

			UnHookEventHandlers();
			DisposeEditPanels(disposeEverything);

			// _activePleaseWaitLabels doubles as its own lock object.
			lock (_activePleaseWaitLabels)
			{
				_activePleaseWaitLabels.Clear();
			}
								
			// Assigning null through PleaseWaitFlashTimer stops, unhooks and disposes the timer.
			// Reading the property instead would create a new running timer.
			ImageHolePleaseWaitFlashTimer = null;
			PleaseWaitFlashTimer = null;

			transparentLabelMiscText.Hide();

			// Each hole label is hidden, disposed, removed from Controls and its slot nulled
			// before the array itself is dropped. A null array means there is nothing to clean up.
			if (_imageHolePleaseWaitLabels != null)
			{
				for (int i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
				{
					_imageHolePleaseWaitLabels[i].Visible = false;
					_imageHolePleaseWaitLabels[i].Dispose();
					this.Controls.Remove(_imageHolePleaseWaitLabels[i]);
					_imageHolePleaseWaitLabels[i] = null;
				}
				_imageHolePleaseWaitLabels = null;
			}
		}

		/// <summary>
		/// Toggles the label on every tick. With the 500 ms interval the label is shown for half a
		/// second and hidden for half a second, a one-second blink cycle.
		/// </summary>
		private void _pleaseWaitFlashTimer_Tick(object sender, System.EventArgs e)
		{
			if (transparentLabelPleaseWait.Visible)
			{
				transparentLabelPleaseWait.Hide();
				return;
			}
			transparentLabelPleaseWait.Show();
		}

		/// <summary>
		/// Lazily created under lock(this): the first read builds a 500 ms timer with its Tick
		/// handler attached and Enabled set, so merely reading the property starts it. The setter
		/// acts only on null. Assigning a non-null timer is ignored, and assigning null when no
		/// timer exists does nothing.
		/// </summary>
		private System.Windows.Forms.Timer PleaseWaitFlashTimer
		{
			get
			{
				lock (this)
				{
					if (_pleaseWaitFlashTimer == null)
					{
						_pleaseWaitFlashTimer = new System.Windows.Forms.Timer();
						_pleaseWaitFlashTimer.Interval = 500;
						_pleaseWaitFlashTimer.Tick += new System.EventHandler(_pleaseWaitFlashTimer_Tick);
						_pleaseWaitFlashTimer.Enabled = true;
					}
					return _pleaseWaitFlashTimer;
				}
			}
			set
			{
				lock (this)
				{
					if (value == null && _pleaseWaitFlashTimer != null)
					{
						_pleaseWaitFlashTimer.Stop();
						_pleaseWaitFlashTimer.Tick -= new System.EventHandler(_pleaseWaitFlashTimer_Tick);
						_pleaseWaitFlashTimer.Dispose();
						_pleaseWaitFlashTimer = null;
					}
				}
			}
		}

		private void StartPreviewPleaseWaitMsg(bool showFirst)
		{
			// Dropping the old timer first makes the getter below build a fresh one. The blink
			// therefore restarts from the visibility chosen here instead of continuing an earlier
			// cycle.
			PleaseWaitFlashTimer = null;
			if (showFirst)
			{
				transparentLabelPleaseWait.Show();
			}
			else
			{
				transparentLabelPleaseWait.Hide();
			}
			transparentLabelPleaseWait.RefreshBackground();
			PleaseWaitFlashTimer.Start();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// When _forceStartOver is true, the base confirmation is skipped and leaving is granted
		/// outright. Any granted leave runs LeavingForm before the result is returned.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			bool leave = false;
			if (_forceStartOver)
			{
				leave = true;
			}
			else
			{
				leave = base.VerifyStartOver();
			}
			if (leave == true)
			{
				LeavingForm();
			}
			return leave;
		}

		/// <summary>
		/// Leaving is allowed only if the user presses Continue in the discard-changes warning. In
		/// that case StopCheckingForMediaGone and LeavingForm run before true is returned.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			bool leave = ShowDiscardChangesWarning();

			if (leave == true)
			{
				StopCheckingForMediaGone();
				LeavingForm();
			}
			return leave;
		}

		protected bool ShowDiscardChangesWarning()
		{
			KioskMessageBox msgBox = new KioskMessageBox();
			msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
			msgBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
			msgBox.AutoDismissButtonIndex =	0;
			msgBox.AutoDismissSeconds = 0;
			msgBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
			msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msgBox.Owner = this;
			msgBox.ShowDialog();
			// Only ButtonPressed 1, the second key in ButtonDatabaseKeys, counts as confirmation;
			// any other result returns false.
			return (msgBox.ButtonPressed == 1);
		}

		protected bool ConfirmAddNewText()
		{
			// The confirmation is shown only when the current page has suggested text areas. With
			// zero such areas, adding text is allowed without asking.
			if (MyController.SuggestedTextAreasOnCurrentPage > 0)
			{
				KioskMessageBox msgBox = new KioskMessageBox();
				msgBox.TopMost = true;
				msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
				msgBox.LabelDatabaseKeys = "Common.No,Common.Yes";
				msgBox.AutoDismissButtonIndex =	0;
				msgBox.AutoDismissSeconds = 0;
				msgBox.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmAddNewText";
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msgBox.Owner = this;
				msgBox.ShowDialog();
				if (msgBox.ButtonPressed == 1)
				{
					return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same two-button dialog as ConfirmAddNewText, but always shown; it returns true only for
		/// button index 1.
		/// </summary>
		protected bool ConfirmDeleteText()
		{
			KioskMessageBox msgBox = new KioskMessageBox();
			msgBox.TopMost = true;
			msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
			msgBox.LabelDatabaseKeys = "Common.No,Common.Yes";
			msgBox.AutoDismissButtonIndex = 0;
			msgBox.AutoDismissSeconds = 0;
			msgBox.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmDeleteText";
			msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msgBox.Owner = this;
			msgBox.ShowDialog();
			if (msgBox.ButtonPressed == 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The options panel is created once and reused. Each call recomputes which text actions
		/// the controller exposes before showing it.
		/// </summary>
		private void ShowTextOptionsPanel()
		{
			if (_textOptionsPanel == null)
			{
				_textOptionsPanel = new TextOptionsPanel(this, true);
				_textOptionsPanel.Owner = this;
			}
			// With no objects or a non-text selection, only Add is offered.
			if (LayeredComposite.LayeredObjectCount == 0 || !(LayeredObject is ILayeredText))
			{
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
				// Each readonly attribute in the selected text's NodeInfo disables the matching
				// action.
				MGCHelper.NodeInfo n = (MGCHelper.NodeInfo)((ILayeredObject)LayeredObject).ClientObj;
				if (n.textAttributes.FontReadonly)
				{
					MyController.FontEnabled = false;
				}
				else
				{
					MyController.FontEnabled = true;
				}
				if (n.textAttributes.FontColorReadonly)
				{
					MyController.ColorEnabled = false;
				}
				else
				{
					MyController.ColorEnabled = true;
				}
				if (n.textAttributes.FontSizeReadonly)
				{
					MyController.SizeUpEnabled = false;
					MyController.SizeDownEnabled = false;
				}
				else
				{
					// The plain true assignments are immediately replaced by the editor's answer.
					// Size up or down is therefore on only if the layer can actually grow or
					// shrink.
					MyController.SizeUpEnabled = true;
					MyController.SizeDownEnabled = true;
					MyController.SizeUpEnabled = currentEditor.CanEnlargeSelectedLayer();
					MyController.SizeDownEnabled = CanShrinkSelectedLayer();
				}
				if (n.textAttributes.JustificationReadonly)
				{
					MyController.AlignmentEnabled = false;
				}
				else
				{
					MyController.AlignmentEnabled = true;
				}
				if (n.textAttributes.PositionReadonly)
				{
					MyController.PositionEnabled = false;
				}
				else
				{
					MyController.PositionEnabled = true;
				}
				// Add, Edit, Delete
				MyController.AddTextEnabled = true;
				MyController.EditTextEnabled = true;
				MyController.DeleteTextEnabled = true;
				// These page rules run after the defaults and override them. On page 0 of a
				// Stationary card, and on page index 3, Add and Delete are turned off while Edit
				// stays on.
				if (MyController.CardClass == MGCHelper.CardClass.Stationary && MyController.CurrentPage == 0)
				{
					MyController.AddTextEnabled = false;
					MyController.DeleteTextEnabled = false;
				}
				if (MyController.CurrentPage == 3) // no suggested text allowed on page 4
				{
					MyController.AddTextEnabled = false;
					MyController.DeleteTextEnabled = false;
				}
			}
			UpdatePanelButtons();
			_textOptionsPanel.Show();
		}

		private void TextLarger()
		{
			currentEditor.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
		}
		private void TextSmaller()
		{
			currentEditor.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
		}

		/// <summary>
		/// Recomputes button availability after any selection, move or size change. For a selected
		/// text layer, the four move flags come from CanShiftSelectedLayer's out parameters and the
		/// size flags from CanEnlargeSelectedLayer and CanShrinkSelectedLayer; otherwise all six
		/// are false. Each panel that currently exists is then told to refresh its buttons.
		/// </summary>
		void UpdatePanelButtons()
		{
			if (currentEditor.SelectedLayerIndex != -1 && LayeredObject is ILayeredText)
			{
				currentEditor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
				MyController.SizeUpEnabled = currentEditor.CanEnlargeSelectedLayer();
				MyController.SizeDownEnabled = CanShrinkSelectedLayer();
			}
			else
			{
				_moveUpEnabled = false;
				_moveDownEnabled = false;
				_moveLeftEnabled = false;
				_moveRightEnabled = false;
				MyController.SizeDownEnabled = false;
				MyController.SizeUpEnabled = false;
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
				_positionPanel.UpdateButtons();
			}
		}

		#endregion

		#region Edit Panel Helpers
		public bool sizeUpEnabled
		{
			get { return MyController.SizeUpEnabled; }
			set { MyController.SizeUpEnabled = value; }
		}
		public bool sizeDownEnabled
		{	
			get { return MyController.SizeDownEnabled; }
			set { MyController.SizeDownEnabled = value; }
		}
		/// <summary>
		/// Called by a panel as it closes, and page tabs are re-enabled for every name. Closing a
		/// color, position, alignment or font panel returns to the text options panel. Closing the
		/// text options panel disposes the edit panels, and closing the more-pictures panel
		/// restores the default message. Any unlisted name only re-enables tabs.
		/// </summary>
		public void editPanelClosedNamed(string name)
		{
			EnableAllPageSelectionButtons(true);
			switch (name)
			{
				case "FormMorePicturesPanel":
					MessageTextKey = "FormMyGreetingsComposition.Message";
					break;
				case "TextOptionsPanel":
					DisposeEditPanels();
					break;
				case "ColorSelectionPanel2":
					ShowTextOptionsPanel();
					break;
				case "PositionDialog":
					ShowTextOptionsPanel();
					break;
				case "AlignmentDialog":
					ShowTextOptionsPanel();
					break;
				case "ColorSelectionDialog2":
					ShowTextOptionsPanel();
					break;
				case "FontSelectionPanel2":
					ShowTextOptionsPanel();
					break;
			}
		}

		/// <summary>
		/// Callback for button click events
		/// </summary>
		/// <param name="tag"></param>
		/// 
		public void anybuttonclicked(string tag)
		{
			if (ViewBusy)
			{
				return;
			}
			// No action is taken without a selected object or when the editor has no layers.
			if (LayeredObject == null || currentEditor.LayerCount == 0)
			{
				return;
			}
			// Default caption for panel previews, replaced below by the selected text's own
			// caption where one is available.
			string text2Write = _media.GetTextString("MyGreetings.YourText");
			switch (tag)
			{
				case "addText":
					// Same layer-index adjustment as imageButtonTextEdit_Click, but done only
					// after the user confirms.
					if (ConfirmAddNewText())
					{
						if ((LayeredComposite.LayeredObjectCount > 0) && (currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2))
						{
							MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1;
							MyController.AddOneToCurrentLayer();
						}
						LeavingForm();
						MyController.NavigateAddText();
					}
					break;
				case "editText":
					if ((LayeredComposite.LayeredObjectCount > 0) && (currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2))
					{
						MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1;
						MyController.AddOneToCurrentLayer();
					}
					LeavingForm();
					MyController.NavigateEditText();
					break;
				case "deleteText":
					{
						// A cancelled confirmation keeps the layer. A confirmed one is removed
						// only if the selected layer's tag is text.
						if (!ConfirmDeleteText())
						{
							break;
						}
						IEditableLayer eLayer = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
						if (eLayer is ILayeredText)
						{
							currentEditor.RemoveLayer(currentEditor.SelectedLayerIndex, false);
						}
					}
					break;
				case "textColor":
					DisposeEditPanels();
					if (LayeredObject is ILayeredText)
					{
						ILayeredText lot = LayeredObject as ILayeredText;
						MyController.CurrentColor = lot.TextColor;
						text2Write = lot.TextCaption;
					}

					// Collects the color of every text object in the composite, in composite order
					// and keeping duplicates; three black text objects give three black entries.
					List<Color> colors = new List<Color>();
					for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
					{
						if (LayeredComposite.GetLayeredObject(i) is ILayeredText)
						{
							colors.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextColor);
						}
					}

					_colorPanel = new ColorSelectionPanel2(this, colors, text2Write, false, false);
					_colorPanel.Owner = this;
					UpdatePanelButtons();
					_colorPanel.Show();
					break;
				case "textFont":
					DisposeEditPanels();
					if (LayeredObject is ILayeredText)
					{
						ILayeredText lot = LayeredObject as ILayeredText;

						// Caption choice order: the user's caption if set and non-empty, else a
						// non-empty suggested caption, else the default YourText string.
						if (lot.TextCaptionSet && lot.TextCaption != "")
						{
							text2Write = lot.TextCaption;
						}
						else if (lot.SuggestedTextCaption != "")
						{
							text2Write = lot.SuggestedTextCaption;
						}
					}
					List<string> fonts = new List<string>();
					for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
					{
						if (LayeredComposite.GetLayeredObject(i) is ILayeredText)
						{
							fonts.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextFontName);
						}
					}
					_fontPanel = new FontSelectionPanel2(this, fonts, text2Write, false);
					_fontPanel.Owner = this;
					UpdatePanelButtons();
					_fontPanel.Show();
					break;
				case "textAlignment":
					DisposeEditPanels();
					// This justification is used only when the selection is not text.
					TextJustification justification = new TextJustification(3);
					if (LayeredObject is ILayeredText)
					{
						ILayeredText lot = LayeredObject as ILayeredText;
						justification = lot.TextJustification;
					}
					_alignmentPanel = new AlignmentPanel2(this, justification, false);
					_alignmentPanel.Owner = this;
					UpdatePanelButtons();
					_alignmentPanel.Show();
					break;
				case "textPosition":
					DisposeEditPanels();
					_positionPanel = new PositionDialog(this, false);
					_positionPanel.Owner = this;
					UpdatePanelButtons();
					_positionPanel.Show();
					break;
				// Unlike the other panel cases, this one does not dispose existing panels first.
				// It is placed at a fixed screen point and starts from the controller's current
				// color.
				case "customColor":
					if (LayeredObject is ILayeredText)
					{
						ILayeredText lot = LayeredObject as ILayeredText;
						text2Write = lot.TextCaption;
					}
					_customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor,text2Write);
					_customColorPanel.Location = new System.Drawing.Point(1017, 46);
					_customColorPanel.Owner = this;
					UpdatePanelButtons();
					_customColorPanel.Show();
					break;
				// Size and move steps act on the selected layer immediately and refresh button
				// availability afterwards.
				case "textLarger":
					this.TextLarger();
					UpdatePanelButtons();
					break;
				case "textSmaller":
					this.TextSmaller();
					UpdatePanelButtons();
					break;
				case "moveLeft":
					this.MoveLeft();
					UpdatePanelButtons();
					break;
				case "moveRight":
					this.MoveRight();
					UpdatePanelButtons();
					break;
				case "moveUp":
					MoveUp();
					UpdatePanelButtons();
					break;
				case "moveDown":
					MoveDown();
					UpdatePanelButtons();
					break;

			}
		}

		/// <summary>
		/// Re-draws the preview
		/// </summary>
		public void RenderImage()
		{
			// Builds the region of interest from the text layer's location and composed size
			// before anything changes, so the alignment step below uses the layer's current
			// bounds.
			LayeredText lot = LayeredObject as LayeredText;
			Roi partialLayer = new Roi(((LayeredObjectBase)lot).XLocation, ((LayeredObjectBase)lot).YLocation, ((LayeredResizableObject)lot).ComposedWidth, ((LayeredResizableObject)lot).ComposedHeight);


			// Pushes the controller's color, font and justification onto the selected text.
			// SetTextAlignmentToJustification gets the region computed above and runs before the
			// justification is assigned. Failures are logged, and the preview is still requested.
			try
			{

				((ILayeredText)LayeredObject).TextColor = MyController.CurrentColor;
				((ILayeredText)LayeredObject).TextFontName = MyController.CurrentFont;
				((ILayeredTextHelper)LayeredObject).SetTextAlignmentToJustification(partialLayer);
				((ILayeredText)LayeredObject).TextJustification = MyController.Justification2;
					}
				catch (Exception ex)
				{
				_logger.LogErr("Error in Render Image setting the color, font and justifcation on layered composite {0}", ex.ToString());
			}

			// BeginInvoke queues RenderPreview on the UI thread's message loop, so it runs after
			// the current call returns.
			BeginInvoke(new MethodInvoker(RenderPreview));
		}

		#endregion

		#region ITextEditPanel Members
		/// <summary>
		/// These text settings live on the controller, so a value chosen in one panel is still
		/// there when another panel is created.
		/// </summary>
		public System.Drawing.Color CurrentColor
		{
			get { return MyController.CurrentColor; }
			set { MyController.CurrentColor = value; }
		}

		public string CurrentFont
		{
			get { return MyController.CurrentFont; }
			set { MyController.CurrentFont = value; }
		}

		public TextJustification Justification2
		{
			get { return MyController.Justification2; }
			set { MyController.Justification2 = value; }
		}

		public int CurrentColorNum
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public IEditParameter Justification
		{
			get
			{
				return null;
			}
			set
			{
				;
			}
		}

		public int MaxColorNum
		{
			get { return 15; }
		}

		public int MinColorNum
		{
			get { return 0; }
		}

		public int MaxFontNum
		{
			get { return 10; }
		}

		public int MinFontNum
		{
			get { return 0; }
		}

		public int CurrentFontNum
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public delegate void CreativesLoadedHandler();

		public double XLoc
		{
			get
			{
				return 0.0;
			}
			set
			{
			}
		}
		public double xLocation
		{
			get
			{
				return 0.0;
			}
			set
			{
			}
		}
		public double yLocation
		{
			get
			{
				return 0.0;
			}
			set
			{
			}
		}
		public double YLoc
		{
			get
			{
				return 0.0;
			}
			set
			{
			}
		}
		public double MaxX
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public double MinX
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public double MaxY
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public double MinY
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public double PanAmt
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public double maxXLoc
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public double minXLoc
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public double maxYLoc
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public double minYLoc
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		public string Caption
		{
			get { return ""; }
			set
			{
			}
		}

		public string CaptionSoFar
		{
			get { return ""; }
			set
			{
			}
		}

		/// <summary>
		/// Reads the selected layer's tag, position, scale and angle into the form's shared fields,
		/// then adds a quarter turn modulo 360: 0 becomes 90 and 270 becomes 0. Only the angle is
		/// written back, and errors are logged rather than rethrown.
		/// </summary>
		public void RotateText()
		{
			try
			{
				currentEditor.GetLayerInfo(currentEditor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
				angle = (angle + 90) % 360.0;
				currentEditor.SetLayerAngle(currentEditor.SelectedLayerIndex, angle);
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error Rotating text {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Each move shifts the selected layer one step through the editor, then refreshes which
		/// directions are still possible.
		/// </summary>
		public void MoveDown()
		{
			currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);

			UpdatePanelButtons();
		}

		public void MoveUp()
		{
			currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);

			UpdatePanelButtons();
		}

		public void MoveRight()
		{
			currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);

			UpdatePanelButtons();
		}

		public void MoveLeft()
		{
			currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);

			UpdatePanelButtons();
		}

		#endregion

		#region IEditPicturePanel Members

		/// <summary>
		/// Video queries are answered through the second controller interface; MyController2 is
		/// null when the controller does not implement it.
		/// </summary>
		public bool IsVideoSource(int index)
		{
			return MyController2.IsVideoSource(index);
		}

		public bool IsVideoFrameExtractionSupported(int index)
		{
			return MyController2.IsVideoFrameExtractionSupported(index);
		}

		public bool IsVideoSelectable
		{
			get { return MyController2.IsVideoSelectable; }
		}

		public string VideoTime(int index)
		{
			return MyController2.VideoTime(index);
		}

		/// <summary>
		/// Tears the form down with disposeEverything set and stores the chosen index. It then asks
		/// for the pictures panel to pop up on re-entry before handing the extraction to the
		/// controller.
		/// </summary>
		public void ExtractVideoThumbnailClicked(int index)
		{
			//save and leave form
			LeavingForm(true);
			InitialDisplayImageIndex = index;
			MyController.AutoPopupPicturesPanelOnEntry = true;
			MyController2.ExtractVideoThumbnailClicked(index);
		}

		public int InitialDisplayImageIndex
		{
			get { return MyController2.InitialDisplayImageIndex; }
			set { MyController2.InitialDisplayImageIndex = value; }
		}

		public int NumberOfSelectableThumbnails
		{
			get { return MyController2.NumberOfSelectableThumbnails; }
		}

		#endregion

		private delegate void HelperDelegate(bool working);
		/// <summary>
		/// Static, so a single lock guards the composite write-back for every instance of this
		/// form.
		/// </summary>
		private static object _renderLock = new object();
		#endregion
	}
}
