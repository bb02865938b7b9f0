/*
 * Shows scanned document pages as a grid of up to 15 thumbnails per screen page, where the user
 * can select, rotate, delete, magnify and drag pages into a new order before moving on. All
 * document data comes from a controller that renders thumbnails asynchronously and reports each
 * one through ThumbnailReady. The form keeps _cachedImages and _selections as lists indexed by
 * document position, and every delete or move must keep them in step with the controller.
 * Activation subscribes to controller events and starts a one-shot render timer; removal
 * unsubscribes. A drag runs through a DragWindow that feeds screen points into Position and ends
 * in WasLetGo, which calls MovePage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Selection
{
	public class FormDocumentArrangeXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IDragWindowTarget
	{
		/// <summary>
		/// Cells per screen page; ImageCellCount returns this by default, and some page math below
		/// uses this constant directly.
		/// </summary>
		private const int NumThumbnails = 15;
		/// <summary>
		/// Used twice: as the delay before thumbnail rendering starts, and as the shortest hold
		/// that counts as a real drag in MovePage.
		/// </summary>
		private const int DragMinimum_ms = 200;
		private System.ComponentModel.Container components = null;
		private bool _scanDialogShown = false;
		private KioskMessageBoxXL _kioskMessageBoxXL = null;
		private KioskMessageBoxXL _pleaseWaitDlg = null;
		private LoggingHelper _logger;

		/// <summary>
		/// Contract the form calls for all document data and actions. Every index argument is a
		/// document position and matches positions in _selections and _cachedImages. Rotate and
		/// render calls pass _thumbnailSize as maxDimension.
		/// </summary>
		public interface IController
		{
			int NumberOfThumbnails { get; }
			int TotalAvailableDocuments { get; }
			int TotalScanned { get; }
			ArrayList CachedImageList{ get; }
			List<IProductItem> Pages { get; }

			void EnteringForm();
			ViewChange ShouldShowView();
			void AllThumbnailsReady( ArrayList thumbs );
			void NeedThumbnailImage( int index, int maxDimension );
			void RelocateDocumentImage( int oldIndex, int newIndex );
			void RotateDocumentPage( int documentIndex, int maxDimension );
			void DeleteDocumentPage( int documentIndex );
			string GetThumbnailID( int index );
			event ThumbNailReadyHandler ThumbnailReady;
			event EventHandler LeavingForm;
			List<bool> Selections{get; set;}
			bool BatchCaptureMode{get; set;}
			bool InstructionsDisplayed{get; set;}
			bool IsArchiveMode{get;}
			int MaxPagesPerCD{get;}
			bool BackgroundWorkerRunning{get;}
			event EventHandler MaxPagesPerCDCalculated;
			event EventHandler ShowScanDialog;
			event EventHandler ShowWaitDialog;
			event EventHandler CloseWaitDialog;
			void ScanNewDocument();
			void NavigateArchive();
		}

		#region Threading Timers
		private System.Windows.Forms.Timer _thumbnailRenderTimer;
		/// <summary>
		/// Lazily creates a one-shot 200 ms timer whose tick requests every thumbnail. Setting the
		/// property to null stops, unhooks and disposes it; setting any other value does nothing.
		/// The getter and setter share a lock on this form.
		/// </summary>
		private System.Windows.Forms.Timer ThumbnailRenderTimer
		{
			get
			{
				lock ( this )
				{
					if ( _thumbnailRenderTimer == null )
					{
						_thumbnailRenderTimer = new System.Windows.Forms.Timer();
						_thumbnailRenderTimer.Interval = DragMinimum_ms;
						_thumbnailRenderTimer.Tick += new EventHandler( _thumbnailRenderTimer_Tick );
					}
					return _thumbnailRenderTimer;
				}
			}
			set
			{
				lock ( this )
				{
					if ( value == null && _thumbnailRenderTimer != null )
					{
						_thumbnailRenderTimer.Stop();
						_thumbnailRenderTimer.Tick -= new EventHandler( _thumbnailRenderTimer_Tick );
						_thumbnailRenderTimer.Dispose();
						_thumbnailRenderTimer = null;
					}
				}
			}
		}
		private System.Windows.Forms.Timer _pagingTimer;
		/// <summary>
		/// Lazily creates a one-second timer that turns one grid page while a drag hovers over a
		/// paging arrow. Assigning null tears it down, so the next Position call over an arrow
		/// builds a fresh timer and waits a full second again.
		/// </summary>
		private System.Windows.Forms.Timer PagingTimer
		{
			get
			{
				lock ( this )
				{
					if ( _pagingTimer == null )
					{
						_pagingTimer = new System.Windows.Forms.Timer();
						_pagingTimer.Interval = 1000;
						_pagingTimer.Tick += new EventHandler( _pagingTimer_Tick );
					}
					return _pagingTimer;
				}
			}
			set
			{
				lock ( this )
				{
					if ( value == null && _pagingTimer != null )
					{
						_pagingTimer.Stop();
						_pagingTimer.Tick -= new EventHandler( _pagingTimer_Tick );
						_pagingTimer.Dispose();
						_pagingTimer = null;
					}
				}
			}
		}
		#endregion Threading Timers

		#region Controller
		/// <summary>
		/// Falls back to a single lazily built DummyController only when no controller is attached
		/// and DebugMode is true. Otherwise it returns the attached controller cast to IController,
		/// which gives null if the cast fails.
		/// </summary>
		private IController MyController
		{
			get
			{
				if ( Controller == null && DebugMode == true )
				{
					if ( _dummy == null )
					{
						_dummy = new DummyController( null );
					}
					return _dummy;
				}
				
				return Controller as IController;
			}
		}

		private DummyController _dummy;
		#endregion

		#region Constructor
		public FormDocumentArrangeXL( ViewSettings viewSettings ) : base( viewSettings )
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormDocumentArrangeXL");

			// Array position i matches grid slot i, counted row by row across three rows of five,
			// and also indexes _insertBarPositions.
			_imageCells = new TN15DocumentImageCellXL[] {
															imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6,
															imageCell7, imageCell8, imageCell9, imageCell10, imageCell11, imageCell12,
															imageCell13, imageCell14, imageCell15
														};
			// This size is the maxDimension passed to the controller for every thumbnail render
			// and rotation.
			_thumbnailSize = imageCell1.MaxImageSize;
			
			// Insert-bar x/y spots, six per row for the edges around five cells. The right edge of
			// one cell is the left edge of the next.
			Point[] p = new Point[] { 
										new Point(55,148), new Point(325,148),
										new Point(595,148), new Point(865,148),
										new Point(1135,148), new Point(1405,148),
										new Point(55,418), new Point(325,418),
										new Point(595,418), new Point(865,418),
										new Point(1135,418), new Point(1405,418),
										new Point(55,688), new Point(325,688),
										new Point(595,688), new Point(865,688),
										new Point(1135,688), new Point(1405,688)
									};
			_insertBarPositions = new DropIndicatorPosition[_imageCells.Length];
			int k=0;
			// k skips one point at each row start, so cell i uses the pair (k, k+1) within its own
			// row. Trace: i=0..4 use pairs 0-1 through 4-5; at i=5 k goes 5→6, giving 6-7; at i=10
			// k goes 11→12, giving 12-13.
			for(int i=0; i < _imageCells.Length; i++)
			{
				if(i > 0 && i%5 == 0)
				{
					k++;
				}
				_insertBarPositions[i] = new DropIndicatorPosition(p[k], p[k+1]);
				k++;
			}
			// A missing attribute yields the "" default and leaves batch mode off. Any casing of
			// "true" turns it on.
			string batchCaptureMode = viewSettings.Navigator.GetAttribute("BatchCaptureMode", "");
			if(batchCaptureMode != null && batchCaptureMode.ToLower().Equals("true")) _batchCaptureMode = true;
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Dialogs

		/// <summary>
		/// Runs only while _scanDialogShown is false. Once the user declines and is sent to the
		/// archive, later ShowScanDialog events are ignored for the life of this form.
		/// </summary>
		private void MyController_ShowScanDialog(object sender, EventArgs e)
		{
			if (!_scanDialogShown)
			{
				_kioskMessageBoxXL = new KioskMessageBoxXL();
				_kioskMessageBoxXL.LabelDatabaseKeys = "Common.Yes,Common.No";
				_kioskMessageBoxXL.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.No";
				_kioskMessageBoxXL.MessageDatabaseKey = "FormDocumentReviewXL.ScanAnotherDoc";
				_kioskMessageBoxXL.BackgroundDatabaseKey = "Dialog.Background.Question";
				_kioskMessageBoxXL.TopMost = true;
				_kioskMessageBoxXL.ShowDialog();
				// CloseScanDialog, called from start-over or timeout while the modal box is up,
				// sets the field to null. In that case the answer is dropped and nothing else
				// runs.
				if (_kioskMessageBoxXL == null)
					return;

				// Button 0 is the OK/Yes button.
				if(_kioskMessageBoxXL.ButtonPressed == 0)
				{
					MyController.ScanNewDocument();
				}
				else
				{
					_scanDialogShown = true;
					MyController.NavigateArchive();
				}
				_kioskMessageBoxXL.Dispose();
				_kioskMessageBoxXL = null;
			}
		}

		private void CloseScanDialog()
		{
			if (_kioskMessageBoxXL != null)
			{
				_kioskMessageBoxXL.Close();
				_kioskMessageBoxXL.Dispose();
				_kioskMessageBoxXL = null;
			}
		}

		/// <summary>
		/// The wait box is built once, centred over this form, and reused on later calls until
		/// MyController_CloseWaitDialog closes and clears it. Update forces it to paint right away,
		/// because it is shown modelessly.
		/// </summary>
		private void MyController_ShowWaitDialog(object sender, EventArgs e)
		{
			if (_pleaseWaitDlg == null)
			{
				_pleaseWaitDlg = new KioskMessageBoxXL();
				_pleaseWaitDlg.TextColor = Color.White;
				_pleaseWaitDlg.MessageDatabaseKey = "Dialog.PleaseWait";
				_pleaseWaitDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				_pleaseWaitDlg.MessageFontCategory = TextCategory.Menu;
				_pleaseWaitDlg.SendToBack();
				_pleaseWaitDlg.Visible = false;
				_pleaseWaitDlg.TopMost = true;
				_pleaseWaitDlg.StartPosition = FormStartPosition.Manual;
				_pleaseWaitDlg.Location = new Point(Location.X + (this.Width - _pleaseWaitDlg.Width) / 2, Location.Y + (this.Height - _pleaseWaitDlg.Height) / 2);
			}
			this.Cursor = Cursors.Default;
			_pleaseWaitDlg.Show(this);
			_pleaseWaitDlg.Update();
		}

		private void MyController_CloseWaitDialog(object sender, EventArgs e)
		{
			// The controller may raise this event off the UI thread. The handler re-enters itself
			// through Invoke so the dialog is closed on the thread that owns it.
			if (this.InvokeRequired)
			{
				Invoke(new EventHandler(MyController_CloseWaitDialog));
			}
			else
			{
				if (_pleaseWaitDlg != null)
				{
					_pleaseWaitDlg.Close();
					_pleaseWaitDlg.Dispose();
					_pleaseWaitDlg = null;
				}
			}
		}

		#endregion

		#region HandleAndVerify Methods

		// Override this to prevent archive mode start over while in progress
		public override bool HandleStartOver()
		{
			// Returning false refuses the start over while the form is inactive or the
			// controller's background worker is busy. The scan dialog is closed first so the base
			// start-over is not left behind an open modal box.
			if (_formActive && !MyController.BackgroundWorkerRunning)
			{
				CloseScanDialog();
				return base.HandleStartOver();
			}
			return false;
		}

		/// <summary>
		/// Resets per-visit state, hooks controller events and then calls EnteringForm, so any
		/// event raised from inside EnteringForm already reaches this form. Every document starts
		/// selected, one true entry per TotalAvailableDocuments. Thumbnails come from the
		/// controller's cache when it is non-empty; otherwise the render timer is started.
		/// </summary>
		public void KioskViewActivated()
		{
			_selections.Clear();
			_formActive = true;
			_preparingThumbnails = false;

			// Captured once per activation, so KioskViewRemoved unhooks exactly the archive-mode
			// events that were hooked here.
			_isArchiveMode = MyController.IsArchiveMode;

			// Register for events that this form is interested in
			MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.LeavingForm += new EventHandler(MyController_LeavingForm);

			if (_isArchiveMode)
			{
				// Register for events that this form is interested in
				MyController.MaxPagesPerCDCalculated += new EventHandler(MyController_MaxPagesPerCDCalculated);
				MyController.ShowScanDialog += new EventHandler(MyController_ShowScanDialog);
				MyController.ShowWaitDialog += new EventHandler(MyController_ShowWaitDialog);
				MyController.CloseWaitDialog += new EventHandler(MyController_CloseWaitDialog);
			}

			MyController.BatchCaptureMode = _batchCaptureMode;
			MyController.EnteringForm();

			HideControls();
			_totalAvailableDocuments = MyController.TotalAvailableDocuments;

			for(int i=0; i<MyController.TotalAvailableDocuments; i++)
			{
				_selections.Add(true);
			}

			_cachedImages = MyController.CachedImageList;
			_selectedCellIndex = -1;

			if (_isArchiveMode)
			{
				fieldPagesSelected.Text = NumberPagesSelected.ToString();
			}
			else
			{
				labelPagesSelected.Hide();
				fieldPagesSelected.Hide();
				labelMaximumPages.Hide();
				fieldMaximumPages.Hide();
			}

			fieldTotalScanned.Text = MyController.TotalScanned.ToString();

			BeginPreparingThumbnails();
			// Delete stays disabled with a single page, so the last page cannot be removed from
			// here.
			deleteButtonWithLabel.Enabled = MyController.TotalAvailableDocuments > 1;
			ForceShowPage(0);
		}

		/// <summary>
		/// Cancels the view when there is no controller. Otherwise the controller's ShouldShowView
		/// decides, after it has been given the batch mode read from the navigator attributes.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			if( MyController == null )
			{
				_logger.LogInfo ("Controller id null");
				return ViewChange.Cancel;
			}
			MyController.BatchCaptureMode = _batchCaptureMode;
			return MyController.ShouldShowView();
		}

		/// <summary>
		/// Unhooking with new delegates works because delegates with the same target and method
		/// compare equal.
		/// </summary>
		public void KioskViewRemoved()
		{
			_formActive = false;
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);

			if (_isArchiveMode)
			{
				MyController.MaxPagesPerCDCalculated -= new EventHandler(MyController_MaxPagesPerCDCalculated);
				MyController.ShowScanDialog -= new EventHandler(MyController_ShowScanDialog);
				MyController.ShowWaitDialog -= new EventHandler(MyController_ShowWaitDialog);
				MyController.CloseWaitDialog -= new EventHandler(MyController_CloseWaitDialog);
			}
		}

		#region IKioskActionSettings

		public bool ActionVisible
		{
			// The Next action is shown only when at least one document exists.
			get { return MyController.TotalAvailableDocuments > 0; }
		}

		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public string ActionTextKey
		{
			get { return "Common.Next"; }
		}
		#endregion

		/// <summary>
		/// Continues only when the background worker is idle and thumbnails are finished. At least
		/// one page must be selected, and in archive mode the selected count must not exceed
		/// MaxPagesPerCD. The selections are stored on the controller before base.HandleAction
		/// runs.
		/// </summary>
		public override void HandleAction()
		{
			if (!MyController.BackgroundWorkerRunning)
			{
				if (_preparingThumbnails)
				{
					ShowInProgressDialog();
					return;
				}

				if (_selections != null || _selections.Count > 0)
				{
					bool selectedOnePage = false;

					for (int i = 0; i < MyController.TotalAvailableDocuments; i++)
					{
						if (_selections[i] == true)
						{
							selectedOnePage = true;
							break;
						}
					}

					if (!selectedOnePage)
					{
						KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
						msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
						msgBox.LabelDatabaseKeys = "Common.OK";
						msgBox.AutoDismissSeconds = 30;
						msgBox.AutoDismissButtonIndex = 1;
						msgBox.MessageDatabaseKey = "FormBatchScannerInput.ActionSelectAtLeastOnePage";
						msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
						msgBox.Owner = this;
						msgBox.ShowDialog();
						msgBox.Dispose();
						return;
					}

					if (_isArchiveMode && this.NumberPagesSelected > MyController.MaxPagesPerCD)
					{
						KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
						msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
						msgBox.LabelDatabaseKeys = "Common.OK";
						msgBox.AutoDismissSeconds = 30;
						msgBox.AutoDismissButtonIndex = 1;
						msgBox.MessageDatabaseKey = "FormDocumentArrangeXL.TooManyPagesSelected";
						msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
						msgBox.Owner = this;
						msgBox.ShowDialog();
						msgBox.Dispose();
						return;
					}

					MyController.Selections = _selections;
					base.HandleAction();
				}
			}
		}

		/// <summary>
		/// Back navigation is ignored while the controller's background worker runs.
		/// </summary>
		public override void HandlePrevious()
		{
			if (!MyController.BackgroundWorkerRunning)
			{
				base.HandlePrevious();
			}
		}

		public override void HandleTimeout()
		{
			// if magnify dialog is up, close it
			if( _magnifyDialog != null )
				_magnifyDialog.Close();
			
			// Only an active form passes the timeout on. The scan dialog is closed first so its
			// ShowDialog call returns.
			if (_formActive)
			{
				// if scan another document dialog open, close it. we are about to start a new session
				CloseScanDialog();

				base.HandleTimeout();
			}			
		}

		/// <summary>
		/// Returns true with no prompt when no pages are tracked; otherwise the user must confirm
		/// discarding changes.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			if (_selections.Count == 0)
			{
				return true;
			}

			bool result = ShowDiscardChangesWarning();
			return result;
		}
		#endregion

		#region Event Handlers

		#region Image cells events

		/// <summary>
		/// A plain touch cancels any pending drag start, toggles the cell, and refreshes the
		/// archive-mode counter.
		/// </summary>
		protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			KillDragStartTimer();
			SelectCell(sender);
			UpdatePagesSelected();
		}

		/// <summary>
		/// Toggles the touched cell, then prepares a half-transparent drag window holding its
		/// rendered thumbnail. The window is not shown until _dragStartTimer fires 100 ms later,
		/// and only if the cell still has focus. No drag is prepared while a move is being applied,
		/// for cells without a rendered image, or when only one document exists.
		/// </summary>
		private void imageCell_MouseIsDown(object sender, EventArgs e)
		{
			if (_rearrangingPages)
				return;
			
			_isDragging = false;
			SelectCell(sender);

			TN15DocumentImageCellXL selectedCell = sender as TN15DocumentImageCellXL;

			if (selectedCell.CellIndex < 0)
				return;

			if (_cachedImages == null || _cachedImages.Count == 0 || selectedCell.CellIndex > _cachedImages.Count - 1)
				return;

			CachedImageInfo cachedImage = _cachedImages[selectedCell.CellIndex] as CachedImageInfo;

			if (cachedImage.renderedImage == null)
				return;

			if (MyController.TotalAvailableDocuments == 1)
				return;

			_dw = new DragWindow();
			_dw.Opacity = 0.5;

			MouseEventArgs args = (e as MouseEventArgs);

			// Places the drag window at the touch point, turned from cell-relative coordinates
			// into screen coordinates.
			_dw.Location = this.PointToScreen(new Point(selectedCell.Location.X + args.X, selectedCell.Location.Y + args.Y));
			_dw.Image = cachedImage.renderedImage;
			_dw.Width = cachedImage.renderedImage.Width;
			_dw.Height = cachedImage.renderedImage.Height;

			_dragStartTimer = new System.Windows.Forms.Timer();
			_dragStartTimer.Interval = 100;
			_dragStartTimer.Tick += new EventHandler(_dragStartTimer_Tick);
			_dragStartTimer.Start();
		}

		/// <summary>
		/// Opens a modal magnifier on the touched document over the controller's Pages list. The
		/// null check keeps a second touch from stacking another one.
		/// </summary>
		private void imageCell_MagnifyTouched(object sender, EventArgs e)
		{
			TN15DocumentImageCellXL tn = sender as TN15DocumentImageCellXL;
			if( tn == null )
				return;
			
			if( _magnifyDialog == null )
			{
				_magnifyDialog = new FormDocumentArrangeMagnifyDialog( MyController.Pages, tn.CellIndex );
				_magnifyDialog.StartPosition = FormStartPosition.CenterScreen;
				_magnifyDialog.ShowDialog();
				_magnifyDialog.Dispose();
				_magnifyDialog = null;
			}
		}

		private void imageCell_Leave(object sender, EventArgs e)
		{
			KillDragStartTimer();
			UpdatePagesSelected();
		}

		/// <summary>
		/// When no drag has started, clearing _selectedCell makes a pending drag-start tick do
		/// nothing.
		/// </summary>
		private void imageCell_MouseUp(object sender, EventArgs e)
		{
			if (!_isDragging)
			{
				_selectedCell = null;
				KillDragStartTimer();
				UpdatePagesSelected();
			}
		}

		/// <summary>
		/// One-shot: the timer is killed first. The dragged page is forced back to selected,
		/// because the mouse-down toggle may have just cleared it. The start time is recorded so
		/// MovePage can tell a real drag from a quick tap.
		/// </summary>
		private void _dragStartTimer_Tick(object sender, EventArgs e)
		{
			KillDragStartTimer();
			
			if (_dw != null && _selectedCell != null && _selectedCell.ContainsFocus)
			{
				// While dragging, the paging arrows are shown for the current page so Position can
				// detect hovering over them.
				_selections[_selectedCell.CellIndex] = true;
				_selectedCell.Quantity = 1;
				_currentDragTime = DateTime.Now;
				UpdatePagesSelected();
				_dw.Show();
				_dw.StartDragging(this);
				_isDragging = true;
				UpdatePagingButtons();
			}
		}

		private void UpdatePagesSelected()
		{
			if (_isArchiveMode)
			{
				this.fieldPagesSelected.Text = this.NumberPagesSelected.ToString();
			}
		}

		/// <summary>
		/// Unhooks, stops and disposes the drag-start timer. It is safe to call when none is
		/// pending.
		/// </summary>
		private void KillDragStartTimer()
		{
			if (_dragStartTimer != null)
			{
				_dragStartTimer.Tick -= new EventHandler(_dragStartTimer_Tick);
				_dragStartTimer.Stop();
				_dragStartTimer.Dispose();
				_dragStartTimer = null;
			}
		}

		/// All cell should call this when they are selected
		protected virtual void SelectCell(object sender)
		{
			if (_rearrangingPages)
				return;

			IBatchSelectionImageCell imageCell = sender as IBatchSelectionImageCell;
			if( imageCell == null )
				return;

			_initialImage = imageCell.CellIndex;
			_selectedCell = sender as TN15DocumentImageCellXL;
			_selectedCellIndex = imageCell.CellIndex;
			_selections[imageCell.CellIndex] = !_selections[imageCell.CellIndex];

			if (_selections[imageCell.CellIndex] == true)
			{
				imageCell.Quantity = 1;
			}	
			else
			{
				imageCell.Quantity = 0;
			}
		}

		#endregion Image cells events

		#region Control events

		/// <summary>
		/// Runs once: clearing the property disposes the timer before the loop. Each request
		/// returns through MyController_ThumbnailReady rather than by a return value.
		/// </summary>
		private void _thumbnailRenderTimer_Tick(object sender, EventArgs e)
		{
			ThumbnailRenderTimer = null;
			Cursor.Current = Cursors.WaitCursor;
			for( int i=0; i < _totalAvailableDocuments; i++ )
			{
				MyController.NeedThumbnailImage( i, _thumbnailSize );
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Turns one page in the hover direction, wrapping round. Going forward from LastPage lands
		/// on 0, and going back from 0 lands on LastPage.
		/// </summary>
		private void _pagingTimer_Tick(object sender, EventArgs e)
		{
			PagingTimer = null;
			Cursor.Current = Cursors.WaitCursor;
			int nextPage;
			if(_pagingForward)
			{
				if(_page == LastPage) nextPage = 0;
				else nextPage = _page+1;
				ShowPage(nextPage);
			}
			else
			{
				if(_page == 0) nextPage = LastPage;
				else nextPage = _page-1;
				ShowPage(nextPage);
			}
			UpdatePagingButtons();
			Cursor.Current = Cursors.Default;
		}

		#endregion Control events

		#region Button handling

		// Invoked by rotate button handler if single or multiple selections.
		// Rotates selected images clockwise.
		private void rotateButtonWithLabel_Click(object sender, EventArgs e)
		{
			if (_rearrangingPages)
				return;
			
			// Rotates each selected page through the controller, then reloads the cached list,
			// because rotation gives new rendered images.
			for(int i=0; i<MyController.TotalAvailableDocuments; i++)
			{
				if ( _selections[i] )
				{
					MyController.RotateDocumentPage(i, _thumbnailSize);
				}
			}
			_cachedImages = MyController.CachedImageList;
			DisplayThumbnails();
		}

		public void deleteButtonWithLabel_Click(object sender, EventArgs e)
		{
			if (_rearrangingPages)
				return;
			
			if (!ConfirmDelete())
			{
				return;
			}

			// Walks from the end so RemoveAt never shifts an index not yet visited. The controller
			// deletes the same index each time, which keeps both lists aligned. With selections at
			// 1 and 3, index 3 goes first, then 1.
			for(int i=MyController.TotalAvailableDocuments - 1; i >= 0; i--)
			{
				if ( _selections[i] )
				{
					MyController.DeleteDocumentPage(i);
					_selections.RemoveAt(i);
				}
			}

			_cachedImages = MyController.CachedImageList;
			DisplayThumbnails();
			deleteButtonWithLabel.Enabled = MyController.TotalAvailableDocuments > 1;
			_selectedCell = null;
			_selectedCellIndex = -1;
			UpdatePagesSelected();
			
			// Deleting every page leaves nothing to arrange, so the form goes back.
			if (_selections.Count == 0)
			{
				this.HandlePrevious();
			}
		}

		/// <summary>
		/// ForceShowPage redraws the current page even though the page number has not changed, so
		/// the cells pick up the new Quantity values.
		/// </summary>
		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			for(int i=0; i<MyController.TotalAvailableDocuments; i++)
			{
				_selections[i] = true;
			}
			ForceShowPage(_page);

			if (_isArchiveMode)
			{
				this.fieldPagesSelected.Text = MyController.TotalAvailableDocuments.ToString();
			}
		}

		private void buttonDeselectAll_Click(object sender, EventArgs e)
		{
			for(int i=0; i<MyController.TotalAvailableDocuments; i++)
			{
				_selections[i] = false;
			}
			ForceShowPage(_page);

			if (_isArchiveMode)
			{
				this.fieldPagesSelected.Text = "0";
			}
		}

		private void buttonPageLeft_Click(object sender, EventArgs e)
		{
			if (_rearrangingPages)
				return;
			
			int newPage;
			// Arrow buttons wrap round like the hover paging: left from page 0 goes to LastPage.
			if(_page == 0) newPage = LastPage;
			else newPage = _page-1;
			ShowPage(newPage);
		}

		private void buttonPageRight_Click(object sender, EventArgs e)
		{
			if (_rearrangingPages)
				return;
			
			int newPage;
			if(_page == LastPage) newPage = 0;
			else newPage = _page+1;
			ShowPage(newPage);
		}

		/// <summary>
		/// The user may have changed the trackbar value
		/// </summary>
		private void trackBar_Click(object sender, EventArgs e)
		{
			if (_rearrangingPages)
				return;
			
			trackBar.KnobLocked = false;
		}

		/// <summary>
		/// Jump to the new page
		/// </summary>
		private void trackBar_ValueModified(object sender, EventArgs e)
		{
			ShowPage(trackBar.Value);
		}

		/// <summary>
		/// Return a string describing the position
		/// </summary>
		private string trackBar_PositionTextNeeded(object sender, int position)
		{
			int pageIndex = trackBar.Value;
			string firstID = MyController.GetThumbnailID(pageIndex * ImageCellCount);
			string lastID;
			if(pageIndex < LastPage)
			{
				lastID = MyController.GetThumbnailID(pageIndex * ImageCellCount + ImageCellCount - 1);
			}
			else
			{
				lastID = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
			}

			// On the last page it may be something like: 16, 16 instead of just 16
			if(lastID.Equals(firstID)) return lastID;

			// cache this text so we don't have to pull it from the database each time
			if(_positionText == null)
			{
				// The format text is read once from media support and reused for every later
				// position.
				_positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
			}
			return string.Format(_positionText, firstID, lastID);
		}
		#endregion Button handling

		#region Drag and Drop

		/// <summary>
		/// Set by the drag window with screen coordinates while a drag is in progress. Hovering a
		/// visible paging arrow starts the paging timer and returns early. Over a visible cell, the
		/// left half places the insertion slot before that document, and the right half places it
		/// after. For cell 1 at x 69 with width 254, x ≤ 196 gives CellIndex and anything further
		/// right gives CellIndex + 1.
		/// </summary>
		public Point Position
		{
			set
			{
				Point ptClient = this.PointToClient(value);
				//Test which image cell the point value is over.
				//If the point value is over an image cell, repaint the insert bar

				//Start Paging
				if(nextArrow.Visible)
				{
					if(nextArrow.Bounds.Contains(ptClient))
					{
						if(!PagingTimer.Enabled)
						{
							_pagingForward = true;
							PagingTimer.Start();
						}
						return;
					}
				}
				if(previousArrow.Visible)
				{
					if(previousArrow.Bounds.Contains(ptClient))
					{
						if(!PagingTimer.Enabled)
						{
							_pagingForward = false;
							PagingTimer.Start();
						}
						return;
					}
				}
				// Leaving both arrows cancels any pending page turn.
				PagingTimer = null;
				//End Paging

				for(int i = 0; i < _imageCells.Length; i++)
				{
					if(_imageCells[i].Visible)
					{
						if(_imageCells[i].Bounds.Contains(ptClient))
						{
							if(ptClient.X <= _imageCells[i].Bounds.X + _imageCells[i].Bounds.Width/2)
							{
								_moveToIndex = _imageCells[i].CellIndex;
								insertBar.Location = _insertBarPositions[i].leftSide;
							}
							else
							{
								_moveToIndex = _imageCells[i].CellIndex + 1;
								insertBar.Location = _insertBarPositions[i].rightSide;
							}
							insertBar.Show();
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends a drag: paging and drop indicators are cleared, MovePage applies the drop, and the
		/// drag window is disposed.
		/// </summary>
		public void WasLetGo(DragWindow dw)
		{
			PagingTimer = null;
			nextArrow.Hide();
			previousArrow.Hide();
			insertBar.Hide();
			MovePage();
			// close drag window
			if (_dw != null)
			{
				_dw.Dispose();
				_dw = null;
			}
			_isDragging = false;
		}
		#endregion Drag and Drop

		#endregion Event Handlers

		#region Protected Methods

		protected virtual void DisplayInstructions()
		{
			KioskMessageBoxXL msg = new KioskMessageBoxXL();
			msg.TextColor = Color.White;
			msg.LabelDatabaseKeys = "Common.OK";
			msg.ButtonDatabaseKeys = "Dialog.Button.OK";
			msg.MessageDatabaseKey = "FormDocumentArrangeXL.Instructions";
			msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msg.MessageFontCategory = TextCategory.Menu;
			msg.SendToBack();
			msg.Visible = false;
			msg.TopMost = true;
			msg.StartPosition = FormStartPosition.Manual;
			msg.Location = new Point(Location.X + (this.Width - msg.Width) / 2, Location.Y + (this.Height - msg.Height) / 2);
			this.Cursor = Cursors.Default;
			msg.ShowDialog();
			msg.Dispose();
			msg = null;
		}

		protected virtual void HideControls()
		{
			HideCells();
			progressBar.Hide();
			preparingLabel.Hide();
			insertBar.Hide();
			trackBar.Hide();
			buttonPageLeft.Hide();
			buttonPageRight.Hide();
			previousArrow.Hide();
			nextArrow.Hide();
		}

		/// <summary>
		/// Resets each of the 15 cells to unselected and hides it. ShowPage then shows only those
		/// that have a document.
		/// </summary>
		protected virtual void HideCells()
		{
			for(int i=0; i<_imageCells.Length;i++)
			{
				_imageCells[i].Quantity = 0;
				_imageCells[i].Hide();
			}
		}

		/// <summary>
		/// When the controller already holds rendered thumbnails, they are shown at once. Otherwise
		/// the progress bar is sized to the document count, and ThumbnailReady steps it once per
		/// image.
		/// </summary>
		protected virtual void BeginPreparingThumbnails()
		{
			if( _cachedImages.Count > 0 )
			{
				DisplayThumbnails();
				return;
			}
			_preparingThumbnails = true;
			progressBar.Value = 0;
			progressBar.Maximum = _totalAvailableDocuments;
			progressBar.Show();
			GuiUtils.SetProgressBarColors( progressBar,MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue) );
			preparingLabel.Show();
			ThumbnailRenderTimer.Start();
		}

		/// <summary>
		/// Button 0 is Cancel and button 1 is Continue; only Continue returns true.
		/// AutoDismissButtonIndex is 0 and AutoDismissSeconds is 0.
		/// </summary>
		protected bool ShowDiscardChangesWarning()
		{
			KioskMessageBoxXL msgbox = new KioskMessageBoxXL();
			msgbox.ButtonDatabaseKeys = "Dialog.Button.Cancel," +
				"Dialog.Button.Continue";
			msgbox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo," +
				"FormBatchSelectTN.BackupYes";
			msgbox.AutoDismissButtonIndex = 0;
			msgbox.AutoDismissSeconds = 0;
			msgbox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
			msgbox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msgbox.Owner = this;
			msgbox.ShowDialog();
			int returnCode = msgbox.ButtonPressed;
			msgbox.Dispose();

			return (returnCode == 1);
		}

		/// <summary>
		/// Button 0 is Continue, so true means the user confirmed the deletion.
		/// </summary>
		protected bool ConfirmDelete()
		{
			KioskMessageBoxXL msgbox = new KioskMessageBoxXL();
			msgbox.TextColor = Color.White;
			msgbox.LabelDatabaseKeys = "Common.Yes,Common.No";
			msgbox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
			msgbox.MessageDatabaseKey = "FormDocumentArrangeXL.DeleteConfirm";
			msgbox.BackgroundDatabaseKey = "Dialog.Background.Question";
			msgbox.ShowDialog();
			int returnCode = msgbox.ButtonPressed;
			msgbox.Dispose();

			return (returnCode == 0);
		}

		/// Number of image cells on the form. Enter/Review fits in 15
		/// Other circumstances may not be that large. In that case, possibly
		/// call from constructor for subclasses
		protected virtual int ImageCellCount
		{
			get { return NumThumbnails; }
		}


		#endregion Protected Methods

		#region Private Methods

		private void ShowInProgressDialog()
		{
			KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
			msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msgBox.MessageDatabaseKey = "FormSelectMusic.OperationMustComplete";
			msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			msgBox.LabelDatabaseKeys = "Common.OK";
			msgBox.ShowDialog();
			msgBox.Dispose();
		}

		/// <summary>
		/// After the controller leaves, _formActive false makes later ThumbnailReady events be
		/// ignored, and the please-wait markers are turned off.
		/// </summary>
		private void MyController_LeavingForm(object sender, EventArgs e)
		{
			_formActive = false;
			for(int i=0; i<ImageCellCount;i++)
			{
				_imageCells[i].PleaseWaitVisible = false;
			}
		}

		private void MyController_MaxPagesPerCDCalculated(object sender, EventArgs e)
		{
			this.fieldMaximumPages.Text = MyController.MaxPagesPerCD.ToString();
		}

		/// <summary>
		/// Zero-based index of the last grid page, using ceiling division. 31 documents: 31/15 = 2,
		/// 31 &gt; 30 so 3, minus 1 gives 2. Exactly 30 documents gives 1, and 0 documents gives
		/// -1.
		/// </summary>
		private int LastPage
		{
			get
			{
				int count = MyController.TotalAvailableDocuments;
				int lastPage = count / ImageCellCount;
				if(count > lastPage * ImageCellCount) lastPage++;
				lastPage--;
				return lastPage;
			}
		}

		/// Called before the background thread asks for the next thumbnail
		/// and lets the user know that a thumbnail is being made by setting
		/// the PleaseWaitVisible of the ImageCell to be true
		private void PleaseWaitNextCell()
		{
			for(int i=0; i<ImageCellCount;i++)
			{
				IBatchSelectionImageCell imgCell = _imageCells[i];
				// PleaseWaitVisible messed up w/ landscape images
				if(!imgCell.PictureVisible)
				{
					imgCell.PleaseWaitVisible = true;
					return;
				}
			}
		}

		/// <summary>
		/// ShowPage skips work when asked for the page it already shows. Resetting _page to -1
		/// forces a full redraw, for example after data changes.
		/// </summary>
		private void ForceShowPage(int page)
		{
			_page = -1;
			ShowPage(page);
		}

		/// <summary>
		/// Hides every cell, then fills cells from document index page*ImageCellCount until either
		/// the cells or the cached images run out. Remaining cells stay hidden. Page 1 maps
		/// documents 15..29 to cells 0..14 with IDs "16".."30". The trackbar is enabled only when
		/// there is more than one page.
		/// </summary>
		private void ShowPage(int page)
		{
			if(_page == page) return;
			HideCells();

			_page = page;
			_initialImage = _page * ImageCellCount;
			bool multiPage = (LastPage != 0);

			// Paging from the middle is OK
			buttonPageRight.Enabled = (_page < LastPage);
			buttonPageLeft.Enabled = (_page > 0);

			// Set initial values of trackbar
			if(multiPage)
			{
				trackBar.Minimum = 0;
				trackBar.Maximum = LastPage;
				trackBar.Value = page;
				trackBar.Enabled = true;
			}
			else
			{
				trackBar.Enabled = false;
			}

			// Set attributes of each image cell
			for(int i = 0, j = _initialImage; i<ImageCellCount && j<_cachedImages.Count; i++, j++)
			{
				IBatchSelectionImageCell imgCell = _imageCells[i];
				imgCell.PleaseWaitVisible = false;
				imgCell.Selectable = true;
				imgCell.ToggleMode = true;

				CachedImageInfo imageInfo = _cachedImages[j] as CachedImageInfo;
				imgCell.Picture = imageInfo.renderedImage;
				imgCell.CellIndex = j;
				imgCell.Expanded = false;

				int id = j+1;
				imgCell.ImageID = id.ToString();
				imgCell.WarningVisible = false;
				imgCell.QuantityControlsVisible = false;
				imgCell.EditsButtonVisible = false;
				imgCell.Visible = true;

				if (_selections[j] == true)
				{
					imgCell.Quantity = 1;
				}	
				else
				{
					imgCell.Quantity = 0;
				}
			}
		}

		/// <summary>
		/// Applies a drop at _moveToIndex, which is an insertion slot before the list is changed.
		/// Moving forward inserts first and removes after, so the slot shifts down by one. Trace:
		/// item 2 dropped at slot 5 is inserted at 5, removed at 2, and ends at 4, so the
		/// controller is told (2, 4). Dropping just right of itself (slot = index + 1) changes
		/// nothing. The moved page always ends up selected, and the grid jumps to the page that now
		/// holds it.
		/// </summary>
		private void MovePage()
		{
			// This flag makes cell touches, buttons and the trackbar click ignore input until the
			// move and redraw finish.
			_rearrangingPages = true;
			if (_selectedCellIndex != _moveToIndex - 1 && _moveToIndex >= 0 && _moveToIndex <= _totalAvailableDocuments)
			{
				CachedImageInfo cachedImage = _cachedImages[_selectedCellIndex] as CachedImageInfo;

				if (_moveToIndex > _selectedCellIndex)
				{
					_cachedImages.Insert(_moveToIndex, cachedImage);
					_cachedImages.RemoveAt(_selectedCellIndex);
					_selections.Insert(_moveToIndex, true);
					_selections.RemoveAt(_selectedCellIndex);
					_moveToIndex--;
				}
				else
				{
					_cachedImages.RemoveAt(_selectedCellIndex);
					_cachedImages.Insert(_moveToIndex, cachedImage);

					_selections.RemoveAt(_selectedCellIndex);
					_selections.Insert(_moveToIndex, true);
				}

				MyController.RelocateDocumentImage(_selectedCellIndex, _moveToIndex);
				_selectedCellIndex = _moveToIndex;
			}
			else if (_isDragging)
			{
				TimeSpan timeSpan = DateTime.Now.Subtract(_currentDragTime);

				if (timeSpan.TotalMilliseconds >= DragMinimum_ms)
				{
					_selections[_selectedCellIndex] = true;
				}
			}

			int newPage = _selectedCellIndex/NumThumbnails;
			ForceShowPage(newPage);
			UpdatePagesSelected();
			_rearrangingPages = false;
		}

		private void UpdatePagingButtons()
		{
			previousArrow.Visible = (_page > 0);
			nextArrow.Visible = (_page < this.LastPage);
		}

		/// <summary>
		/// Shows the page holding _initialImage, the last cell touched, or the first page after
		/// activation. The trackbar and arrow buttons are shown only when there are more than 15
		/// documents.
		/// </summary>
		private void DisplayThumbnails()
		{
			progressBar.Hide();
			preparingLabel.Hide();
			int newPage = _initialImage/NumThumbnails;
			ForceShowPage(newPage);
			
			if(_totalAvailableDocuments > NumThumbnails)
			{
				trackBar.Show();
				buttonPageLeft.Show();
				buttonPageRight.Show();
			}
		}

		/// <summary>
		/// Counts the true entries in _selections.
		/// </summary>
		private int NumberPagesSelected
		{
			get
			{
				return _selections.Count(s => s);
			}
		}

		#endregion Private Methods

		#region Delegates
		/// <summary>
		/// May arrive on a worker thread and is re-invoked on the UI thread. Events that come after
		/// the form stops being active are dropped. An index inside the current list is inserted
		/// there; any other index is appended. When the list reaches the document count, the
		/// controller gets the full list, the grid is shown, and the instructions box appears once
		/// per controller if there are at least two pages.
		/// </summary>
		private void MyController_ThumbnailReady( int index, Image img )
		{
			if( _formActive == false )
				return;

			if (InvokeRequired == true)
			{
				Invoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
				return;
			}

			if( index < _cachedImages.Count )
			{
				_cachedImages.Insert( index, new CachedImageInfo( index, img ) );
			}
			else
			{
				_cachedImages.Add( new CachedImageInfo( index, img ) );
			}

			progressBar.PerformStep();
			if(_cachedImages.Count == _totalAvailableDocuments)
			{
				MyController.AllThumbnailsReady( _cachedImages );
				DisplayThumbnails();
				_preparingThumbnails = false;

				if(!MyController.InstructionsDisplayed && _cachedImages.Count > 1)
				{
					DisplayInstructions();
					MyController.InstructionsDisplayed = true;
				}
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// One entry per document, in the same order as _cachedImages and the controller's
		/// documents. Every delete and move updates all three together.
		/// </summary>
		protected System.Collections.Generic.List<bool> _selections = new System.Collections.Generic.List<bool>();
		protected bool _formActive;
		protected bool _pagingForward;
		protected bool _preparingThumbnails;
		protected int _initialImage;
		protected int _totalAvailableDocuments;
		protected int _thumbnailSize;
		/// <summary>
		/// CachedImageInfo entries holding each document's rendered thumbnail, taken from or handed
		/// to the controller.
		/// </summary>
		protected ArrayList _cachedImages;
		private string _positionText;
		private ProgressBar progressBar;
		/// <summary>
		/// Index of the grid page on screen; -1 means none is shown, so the next ShowPage always
		/// draws.
		/// </summary>
		private int _page = -1;
		/// <summary>
		/// Insertion slot chosen by Position during a drag and read by MovePage.
		/// </summary>
		private int _moveToIndex;
		private TN15DocumentImageCellXL[] _imageCells;
		/// <summary>
		/// Left and right insert-bar spots for each cell, built in the constructor.
		/// </summary>
		private DropIndicatorPosition[] _insertBarPositions;
		/// <summary>
		/// Document index of the last touched cell, or -1 after activation or delete.
		/// </summary>
		private int _selectedCellIndex = -1;
		private DragWindow _dw;
		private Timer _dragStartTimer;
		private ImageButtonWithLabel rotateButtonWithLabel, deleteButtonWithLabel;
		
		private TN15DocumentImageCellXL _selectedCell;
		private bool _isDragging = false;
		private bool _batchCaptureMode = false;
		/// <summary>
		/// When the current drag became visible; MovePage compares it against DragMinimum_ms.
		/// </summary>
		private DateTime _currentDragTime;

		protected FormDocumentArrangeMagnifyDialog _magnifyDialog;
		protected bool _isArchiveMode;
		/// <summary>
		/// True only while MovePage runs.
		/// </summary>
		protected bool _rearrangingPages;

		//Controls
		private TN15DocumentImageCellXL imageCell1;
		private TN15DocumentImageCellXL imageCell2;
		private TN15DocumentImageCellXL imageCell3;
		private TN15DocumentImageCellXL imageCell4;
		private TN15DocumentImageCellXL imageCell9;
		private TN15DocumentImageCellXL imageCell8;
		private TN15DocumentImageCellXL imageCell7;
		private TN15DocumentImageCellXL imageCell13;
		private TN15DocumentImageCellXL imageCell6;
		private TN15DocumentImageCellXL imageCell11;
		private TN15DocumentImageCellXL imageCell10;
		private TN15DocumentImageCellXL imageCell15;
		private TN15DocumentImageCellXL imageCell14;
		private TN15DocumentImageCellXL imageCell5;
		private TN15DocumentImageCellXL imageCell12;
		private ImageButton buttonPageLeft;
		private ImageButton buttonPageRight;
		private KioskTrackBar trackBar;
		private TransparentLabel preparingLabel;
		private ImageBox previousArrow;
		private ImageBox nextArrow;
		private ImageBox insertBar;
		private TransparentLabel labelPagesSelected;
		private TransparentLabel labelMaximumPages;
		private TransparentLabel labelTotalScanned;
		private TextField fieldPagesSelected;
		private TextField fieldMaximumPages;
		private TextField fieldTotalScanned;
		protected ImageButtonWithLabel buttonSelectAll;
		protected ImageButtonWithLabel buttonDeselectAll;
		#endregion Members

		#region WindowsFormCode
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageCell1 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell2 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell3 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell4 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell5 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell6 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell7 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell8 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell9 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell10 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell11 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell12 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell13 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell14 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.imageCell15 = new Velneto.PM.GUIComponents.TN15DocumentImageCellXL();
			this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
			this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.labelPagesSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.fieldPagesSelected = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.labelMaximumPages = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.fieldMaximumPages = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.labelTotalScanned = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.fieldTotalScanned = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.preparingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.previousArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.nextArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.insertBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.rotateButtonWithLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.deleteButtonWithLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.buttonSelectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.buttonDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// imageCell1
			// 
			this.imageCell1.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell1.EditsButtonLabelDatabaseKey = null;
			this.imageCell1.IdentifierForControl = null;
			this.imageCell1.LocalizedCoordsLanguage = "";
			this.imageCell1.Location = new System.Drawing.Point(69, 148);
			this.imageCell1.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell1.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell1.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell1.Size = new System.Drawing.Size(254, 254);
			this.imageCell1.StaticContentControl = true;
			this.imageCell1.TabIndex = 8;
			this.imageCell1.Title = "";
			this.imageCell1.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell1.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell1.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell1.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell1.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell2
			// 
			this.imageCell2.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell2.EditsButtonLabelDatabaseKey = null;
			this.imageCell2.IdentifierForControl = null;
			this.imageCell2.LocalizedCoordsLanguage = "";
			this.imageCell2.Location = new System.Drawing.Point(339, 148);
			this.imageCell2.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell2.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell2.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell2.Size = new System.Drawing.Size(254, 254);
			this.imageCell2.StaticContentControl = true;
			this.imageCell2.TabIndex = 9;
			this.imageCell2.Title = "";
			this.imageCell2.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell2.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell2.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell2.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell2.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell3
			// 
			this.imageCell3.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell3.EditsButtonLabelDatabaseKey = null;
			this.imageCell3.IdentifierForControl = null;
			this.imageCell3.LocalizedCoordsLanguage = "";
			this.imageCell3.Location = new System.Drawing.Point(609, 148);
			this.imageCell3.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell3.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell3.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell3.Size = new System.Drawing.Size(254, 254);
			this.imageCell3.StaticContentControl = true;
			this.imageCell3.TabIndex = 10;
			this.imageCell3.Title = "";
			this.imageCell3.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell3.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell3.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell3.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell3.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell4
			// 
			this.imageCell4.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell4.EditsButtonLabelDatabaseKey = null;
			this.imageCell4.IdentifierForControl = null;
			this.imageCell4.LocalizedCoordsLanguage = "";
			this.imageCell4.Location = new System.Drawing.Point(879, 148);
			this.imageCell4.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell4.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell4.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell4.Size = new System.Drawing.Size(254, 254);
			this.imageCell4.StaticContentControl = true;
			this.imageCell4.TabIndex = 11;
			this.imageCell4.Title = "";
			this.imageCell4.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell4.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell4.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell4.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell4.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell5
			// 
			this.imageCell5.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell5.EditsButtonLabelDatabaseKey = null;
			this.imageCell5.IdentifierForControl = null;
			this.imageCell5.LocalizedCoordsLanguage = "";
			this.imageCell5.Location = new System.Drawing.Point(1149, 148);
			this.imageCell5.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell5.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell5.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell5.Size = new System.Drawing.Size(254, 254);
			this.imageCell5.StaticContentControl = true;
			this.imageCell5.TabIndex = 12;
			this.imageCell5.Title = "";
			this.imageCell5.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell5.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell5.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell5.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell5.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell6
			// 
			this.imageCell6.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell6.EditsButtonLabelDatabaseKey = null;
			this.imageCell6.IdentifierForControl = null;
			this.imageCell6.LocalizedCoordsLanguage = "";
			this.imageCell6.Location = new System.Drawing.Point(69, 418);
			this.imageCell6.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell6.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell6.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell6.Size = new System.Drawing.Size(254, 254);
			this.imageCell6.StaticContentControl = true;
			this.imageCell6.TabIndex = 14;
			this.imageCell6.Title = "";
			this.imageCell6.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell6.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell6.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell6.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell6.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell7
			// 
			this.imageCell7.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell7.EditsButtonLabelDatabaseKey = null;
			this.imageCell7.IdentifierForControl = null;
			this.imageCell7.LocalizedCoordsLanguage = "";
			this.imageCell7.Location = new System.Drawing.Point(339, 418);
			this.imageCell7.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell7.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell7.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell7.Size = new System.Drawing.Size(254, 254);
			this.imageCell7.StaticContentControl = true;
			this.imageCell7.TabIndex = 15;
			this.imageCell7.Title = "";
			this.imageCell7.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell7.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell7.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell7.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell7.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell8
			// 
			this.imageCell8.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell8.EditsButtonLabelDatabaseKey = null;
			this.imageCell8.IdentifierForControl = null;
			this.imageCell8.LocalizedCoordsLanguage = "";
			this.imageCell8.Location = new System.Drawing.Point(609, 418);
			this.imageCell8.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell8.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell8.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell8.Size = new System.Drawing.Size(254, 254);
			this.imageCell8.StaticContentControl = true;
			this.imageCell8.TabIndex = 16;
			this.imageCell8.Title = "";
			this.imageCell8.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell8.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell8.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell8.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell8.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell9
			// 
			this.imageCell9.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell9.EditsButtonLabelDatabaseKey = null;
			this.imageCell9.IdentifierForControl = null;
			this.imageCell9.LocalizedCoordsLanguage = "";
			this.imageCell9.Location = new System.Drawing.Point(879, 418);
			this.imageCell9.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell9.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell9.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell9.Size = new System.Drawing.Size(254, 254);
			this.imageCell9.StaticContentControl = true;
			this.imageCell9.TabIndex = 17;
			this.imageCell9.Title = "";
			this.imageCell9.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell9.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell9.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell9.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell9.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell10
			// 
			this.imageCell10.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell10.EditsButtonLabelDatabaseKey = null;
			this.imageCell10.IdentifierForControl = null;
			this.imageCell10.LocalizedCoordsLanguage = "";
			this.imageCell10.Location = new System.Drawing.Point(1149, 418);
			this.imageCell10.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell10.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell10.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell10.Size = new System.Drawing.Size(254, 254);
			this.imageCell10.StaticContentControl = true;
			this.imageCell10.TabIndex = 18;
			this.imageCell10.Title = "";
			this.imageCell10.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell10.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell10.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell10.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell10.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell11
			// 
			this.imageCell11.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell11.EditsButtonLabelDatabaseKey = null;
			this.imageCell11.IdentifierForControl = null;
			this.imageCell11.LocalizedCoordsLanguage = "";
			this.imageCell11.Location = new System.Drawing.Point(69, 688);
			this.imageCell11.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell11.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell11.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell11.Size = new System.Drawing.Size(254, 254);
			this.imageCell11.StaticContentControl = true;
			this.imageCell11.TabIndex = 19;
			this.imageCell11.Title = "";
			this.imageCell11.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell11.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell11.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell11.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell11.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell11.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell12
			// 
			this.imageCell12.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell12.EditsButtonLabelDatabaseKey = null;
			this.imageCell12.IdentifierForControl = null;
			this.imageCell12.LocalizedCoordsLanguage = "";
			this.imageCell12.Location = new System.Drawing.Point(339, 688);
			this.imageCell12.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell12.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell12.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell12.Size = new System.Drawing.Size(254, 254);
			this.imageCell12.StaticContentControl = true;
			this.imageCell12.TabIndex = 20;
			this.imageCell12.Title = "";
			this.imageCell12.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell12.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell12.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell12.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell12.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell12.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell13
			// 
			this.imageCell13.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell13.EditsButtonLabelDatabaseKey = null;
			this.imageCell13.IdentifierForControl = null;
			this.imageCell13.LocalizedCoordsLanguage = "";
			this.imageCell13.Location = new System.Drawing.Point(609, 688);
			this.imageCell13.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell13.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell13.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell13.Size = new System.Drawing.Size(254, 254);
			this.imageCell13.StaticContentControl = true;
			this.imageCell13.TabIndex = 22;
			this.imageCell13.Title = "";
			this.imageCell13.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell13.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell13.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell13.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell13.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell13.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell14
			// 
			this.imageCell14.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell14.EditsButtonLabelDatabaseKey = null;
			this.imageCell14.IdentifierForControl = null;
			this.imageCell14.LocalizedCoordsLanguage = "";
			this.imageCell14.Location = new System.Drawing.Point(879, 688);
			this.imageCell14.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell14.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell14.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell14.Size = new System.Drawing.Size(254, 254);
			this.imageCell14.StaticContentControl = true;
			this.imageCell14.TabIndex = 23;
			this.imageCell14.Title = "";
			this.imageCell14.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell14.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell14.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell14.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell14.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell14.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// imageCell15
			// 
			this.imageCell15.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.imageCell15.EditsButtonLabelDatabaseKey = null;
			this.imageCell15.IdentifierForControl = null;
			this.imageCell15.LocalizedCoordsLanguage = "";
			this.imageCell15.Location = new System.Drawing.Point(1149, 688);
			this.imageCell15.RegularBackgroundDatabaseKey = "TN15DocumentImageCellXL.RegularBackground";
			this.imageCell15.SelectionIconNotSelectedDatabaseKey = "TN15DocumentImageCellXL.UnSelectedIcon";
			this.imageCell15.SelectionIconSelectedDatabaseKey = "TN15DocumentImageCellXL.SelectedIcon";
			this.imageCell15.Size = new System.Drawing.Size(254, 254);
			this.imageCell15.StaticContentControl = true;
			this.imageCell15.TabIndex = 24;
			this.imageCell15.Title = "";
			this.imageCell15.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell15.MagnifyTouched += new System.EventHandler(this.imageCell_MagnifyTouched);
			this.imageCell15.MouseUp += new System.EventHandler(this.imageCell_MouseUp);
			this.imageCell15.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell15.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
			this.imageCell15.Leave += new System.EventHandler(this.imageCell_Leave);
			// 
			// trackBar
			// 
			this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
			this.trackBar.DrawBarToWidth = true;
			this.trackBar.IdentifierForControl = null;
			this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
			this.trackBar.LocalizedCoordsLanguage = "";
			this.trackBar.Location = new System.Drawing.Point(62, 985);
			this.trackBar.Maximum = 100;
			this.trackBar.Minimum = 0;
			this.trackBar.Name = "trackBar";
			this.trackBar.PositionTextBackgroundVisible = true;
			this.trackBar.PositionTextBorderVisible = true;
			this.trackBar.Size = new System.Drawing.Size(1355, 44);
			this.trackBar.StaticContentControl = true;
			this.trackBar.TabIndex = 28;
			this.trackBar.Value = 0;
			this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
			this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
			this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
			// 
			// buttonPageLeft
			// 
			this.buttonPageLeft.AutoClicksPerSecond = 10F;
			this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
			this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
			this.buttonPageLeft.Hilighted = false;
			this.buttonPageLeft.IdentifierForControl = null;
			this.buttonPageLeft.Location = new System.Drawing.Point(11, 985);
			this.buttonPageLeft.Name = "buttonPageLeft";
			this.buttonPageLeft.SecureLogging = false;
			this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
			this.buttonPageLeft.StaticContentControl = true;
			this.buttonPageLeft.TabIndex = 29;
			this.buttonPageLeft.Text = "buttonPageLeft";
			this.buttonPageLeft.TextAlignLocked = false;
			this.buttonPageLeft.TextColorKey = null;
			this.buttonPageLeft.TextDatabaseKey = null;
			this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
			this.buttonPageLeft.TextMargin = 0;
			this.buttonPageLeft.TextOpacity = ((byte)(255));
			this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonPageLeft.TextUseParentText = false;
			this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
			// 
			// buttonPageRight
			// 
			this.buttonPageRight.AutoClicksPerSecond = 10F;
			this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
			this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
			this.buttonPageRight.Hilighted = false;
			this.buttonPageRight.IdentifierForControl = null;
			this.buttonPageRight.Location = new System.Drawing.Point(1424, 985);
			this.buttonPageRight.Name = "buttonPageRight";
			this.buttonPageRight.SecureLogging = false;
			this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
			this.buttonPageRight.StaticContentControl = true;
			this.buttonPageRight.TabIndex = 30;
			this.buttonPageRight.Text = "buttonPageRight";
			this.buttonPageRight.TextAlignLocked = false;
			this.buttonPageRight.TextColorKey = null;
			this.buttonPageRight.TextDatabaseKey = null;
			this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
			this.buttonPageRight.TextMargin = 0;
			this.buttonPageRight.TextOpacity = ((byte)(255));
			this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonPageRight.TextUseParentText = false;
			this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonPageRight.Click += new System.EventHandler(this.buttonPageRight_Click);
			// 
			// labelPagesSelected
			// 
			this.labelPagesSelected.DatabaseKey = "FormDocumentArrangeXL.PagesSelected";
			this.labelPagesSelected.Font = new System.Drawing.Font("Arial", 10F);
			this.labelPagesSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.labelPagesSelected.ForeColor = System.Drawing.Color.White;
			this.labelPagesSelected.IdentifierForControl = null;
			this.labelPagesSelected.Location = new System.Drawing.Point(1497, 868);
			this.labelPagesSelected.Name = "labelPagesSelected";
			this.labelPagesSelected.Size = new System.Drawing.Size(185, 70);
			this.labelPagesSelected.StaticContentControl = true;
			this.labelPagesSelected.TabIndex = 4;
			this.labelPagesSelected.Text = "transparentLabel1";
			this.labelPagesSelected.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.labelPagesSelected.TextAlignLocked = false;
			this.labelPagesSelected.TextColorKey = "Dialog.ButtonText";
			this.labelPagesSelected.TextDatabaseKey = "FormDocumentArrangeXL.PagesSelected";
			this.labelPagesSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.labelPagesSelected.TextMargin = 0;
			this.labelPagesSelected.TextOpacity = ((byte)(255));
			this.labelPagesSelected.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelPagesSelected.TextUseParentText = true;
			this.labelPagesSelected.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// fieldPagesSelected
			// 
			this.fieldPagesSelected.CaretBackgroundColor = System.Drawing.Color.White;
			this.fieldPagesSelected.CaretColor = System.Drawing.Color.Black;
			this.fieldPagesSelected.CaretHeight = 20;
			this.fieldPagesSelected.CaretPosition = 0;
			this.fieldPagesSelected.CaretWidth = 2;
			this.fieldPagesSelected.DatabaseKey = "Common.OrderBoxLarge";
			this.fieldPagesSelected.ForeColor = System.Drawing.Color.White;
			this.fieldPagesSelected.Location = new System.Drawing.Point(1522, 941);
			this.fieldPagesSelected.Name = "fieldPagesSelected";
			this.fieldPagesSelected.Size = new System.Drawing.Size(134, 27);
			this.fieldPagesSelected.SpaceWidth = 6;
			this.fieldPagesSelected.TabIndex = 2;
			this.fieldPagesSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.fieldPagesSelected.TextAlignLocked = false;
			this.fieldPagesSelected.TextColorKey = "Common.Color.Blue";
			this.fieldPagesSelected.TextDatabaseKey = null;
			this.fieldPagesSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.fieldPagesSelected.TextMargin = 5;
			this.fieldPagesSelected.TextOpacity = ((byte)(255));
			this.fieldPagesSelected.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fieldPagesSelected.TextUseParentText = true;
			// 
			// labelMaximumPages
			// 
			this.labelMaximumPages.DatabaseKey = "FormDocumentArrangeXL.MaxPagesPerCD";
			this.labelMaximumPages.Font = new System.Drawing.Font("Arial", 10F);
			this.labelMaximumPages.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.labelMaximumPages.ForeColor = System.Drawing.Color.White;
			this.labelMaximumPages.IdentifierForControl = null;
			this.labelMaximumPages.Location = new System.Drawing.Point(1713, 868);
			this.labelMaximumPages.Name = "labelMaximumPages";
			this.labelMaximumPages.Size = new System.Drawing.Size(185, 70);
			this.labelMaximumPages.StaticContentControl = true;
			this.labelMaximumPages.TabIndex = 5;
			this.labelMaximumPages.Text = "transparentLabel1";
			this.labelMaximumPages.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.labelMaximumPages.TextAlignLocked = false;
			this.labelMaximumPages.TextColorKey = "Dialog.ButtonText";
			this.labelMaximumPages.TextDatabaseKey = "FormDocumentArrangeXL.MaxPagesPerCD";
			this.labelMaximumPages.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.labelMaximumPages.TextMargin = 0;
			this.labelMaximumPages.TextOpacity = ((byte)(255));
			this.labelMaximumPages.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelMaximumPages.TextUseParentText = true;
			this.labelMaximumPages.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// fieldMaximumPages
			// 
			this.fieldMaximumPages.CaretBackgroundColor = System.Drawing.Color.White;
			this.fieldMaximumPages.CaretColor = System.Drawing.Color.Black;
			this.fieldMaximumPages.CaretHeight = 20;
			this.fieldMaximumPages.CaretPosition = 0;
			this.fieldMaximumPages.CaretWidth = 2;
			this.fieldMaximumPages.DatabaseKey = "Common.OrderBoxLarge";
			this.fieldMaximumPages.ForeColor = System.Drawing.Color.White;
			this.fieldMaximumPages.Location = new System.Drawing.Point(1735, 941);
			this.fieldMaximumPages.Name = "fieldMaximumPages";
			this.fieldMaximumPages.Size = new System.Drawing.Size(134, 27);
			this.fieldMaximumPages.SpaceWidth = 6;
			this.fieldMaximumPages.TabIndex = 1;
			this.fieldMaximumPages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.fieldMaximumPages.TextAlignLocked = false;
			this.fieldMaximumPages.TextColorKey = "Common.Color.Blue";
			this.fieldMaximumPages.TextDatabaseKey = null;
			this.fieldMaximumPages.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.fieldMaximumPages.TextMargin = 5;
			this.fieldMaximumPages.TextOpacity = ((byte)(255));
			this.fieldMaximumPages.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fieldMaximumPages.TextUseParentText = true;
			// 
			// labelTotalScanned
			// 
			this.labelTotalScanned.DatabaseKey = "FormDocumentArrangeXL.TotalPages";
			this.labelTotalScanned.Font = new System.Drawing.Font("Arial", 10F);
			this.labelTotalScanned.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.labelTotalScanned.ForeColor = System.Drawing.Color.White;
			this.labelTotalScanned.IdentifierForControl = null;
			this.labelTotalScanned.Location = new System.Drawing.Point(1497, 975);
			this.labelTotalScanned.Name = "labelTotalScanned";
			this.labelTotalScanned.Size = new System.Drawing.Size(185, 45);
			this.labelTotalScanned.StaticContentControl = true;
			this.labelTotalScanned.TabIndex = 6;
			this.labelTotalScanned.Text = "transparentLabel1";
			this.labelTotalScanned.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.labelTotalScanned.TextAlignLocked = false;
			this.labelTotalScanned.TextColorKey = "Dialog.ButtonText";
			this.labelTotalScanned.TextDatabaseKey = "FormDocumentArrangeXL.TotalPages";
			this.labelTotalScanned.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.labelTotalScanned.TextMargin = 0;
			this.labelTotalScanned.TextOpacity = ((byte)(255));
			this.labelTotalScanned.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelTotalScanned.TextUseParentText = true;
			this.labelTotalScanned.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// fieldTotalScanned
			// 
			this.fieldTotalScanned.CaretBackgroundColor = System.Drawing.Color.White;
			this.fieldTotalScanned.CaretColor = System.Drawing.Color.Black;
			this.fieldTotalScanned.CaretHeight = 20;
			this.fieldTotalScanned.CaretPosition = 0;
			this.fieldTotalScanned.CaretWidth = 2;
			this.fieldTotalScanned.DatabaseKey = "Common.OrderBoxLarge";
			this.fieldTotalScanned.ForeColor = System.Drawing.Color.White;
			this.fieldTotalScanned.Location = new System.Drawing.Point(1522, 1023);
			this.fieldTotalScanned.Name = "fieldTotalScanned";
			this.fieldTotalScanned.Size = new System.Drawing.Size(134, 27);
			this.fieldTotalScanned.SpaceWidth = 6;
			this.fieldTotalScanned.TabIndex = 3;
			this.fieldTotalScanned.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.fieldTotalScanned.TextAlignLocked = false;
			this.fieldTotalScanned.TextColorKey = "Common.Color.Blue";
			this.fieldTotalScanned.TextDatabaseKey = null;
			this.fieldTotalScanned.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.fieldTotalScanned.TextMargin = 5;
			this.fieldTotalScanned.TextOpacity = ((byte)(255));
			this.fieldTotalScanned.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fieldTotalScanned.TextUseParentText = true;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(112, 525);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(1260, 33);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 38;
			// 
			// preparingLabel
			// 
			this.preparingLabel.DatabaseKey = "Common.PreparingImages";
			this.preparingLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.preparingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActMedActiveMemNormal;
			this.preparingLabel.ForeColor = System.Drawing.Color.White;
			this.preparingLabel.IdentifierForControl = null;
			this.preparingLabel.Location = new System.Drawing.Point(419, 460);
			this.preparingLabel.Name = "preparingLabel";
			this.preparingLabel.Size = new System.Drawing.Size(624, 40);
			this.preparingLabel.StaticContentControl = true;
			this.preparingLabel.TabIndex = 39;
			this.preparingLabel.Text = "transparentLabel1";
			this.preparingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.preparingLabel.TextAlignLocked = false;
			this.preparingLabel.TextColorKey = "ImageCell.PleaseWait";
			this.preparingLabel.TextDatabaseKey = "Common.PreparingImages";
			this.preparingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActMedActiveMemNormal;
			this.preparingLabel.TextMargin = 0;
			this.preparingLabel.TextOpacity = ((byte)(255));
			this.preparingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.preparingLabel.TextUseParentText = true;
			this.preparingLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previousArrow
			// 
			this.previousArrow.DatabaseKey = "FormArrangeDVDImages.PreviousPage";
			this.previousArrow.IdentifierForControl = "FormArrangeDVDImages.PreviousPage";
			this.previousArrow.Location = new System.Drawing.Point(5, 178);
			this.previousArrow.Name = "previousArrow";
			this.previousArrow.Size = new System.Drawing.Size(44, 195);
			this.previousArrow.StaticContentControl = false;
			this.previousArrow.TabIndex = 40;
			// 
			// nextArrow
			// 
			this.nextArrow.DatabaseKey = "FormArrangeDVDImages.NextPage";
			this.nextArrow.IdentifierForControl = "FormArrangeDVDImages.NextPage";
			this.nextArrow.Location = new System.Drawing.Point(1419, 718);
			this.nextArrow.Name = "nextArrow";
			this.nextArrow.Size = new System.Drawing.Size(44, 195);
			this.nextArrow.StaticContentControl = false;
			this.nextArrow.TabIndex = 41;
			// 
			// insertBar
			// 
			this.insertBar.DatabaseKey = "FormArrangeDocuments.InsertBar";
			this.insertBar.IdentifierForControl = "FormArrangeDocuments.InsertBar";
			this.insertBar.Location = new System.Drawing.Point(55, 148);
			this.insertBar.Name = "insertBar";
			this.insertBar.Size = new System.Drawing.Size(12, 254);
			this.insertBar.StaticContentControl = false;
			this.insertBar.TabIndex = 42;
			// 
			// rotateButtonWithLabel
			// 
			this.rotateButtonWithLabel.ButtonSize = new System.Drawing.Size(111, 91);
			this.rotateButtonWithLabel.Checked = false;
			this.rotateButtonWithLabel.DatabaseKey = "Edit.Rotate";
			this.rotateButtonWithLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.rotateButtonWithLabel.Hilighted = false;
			this.rotateButtonWithLabel.IdentifierForControl = null;
			this.rotateButtonWithLabel.Location = new System.Drawing.Point(1605, 485);
			this.rotateButtonWithLabel.Name = "rotateButtonWithLabel";
			this.rotateButtonWithLabel.SecureLogging = false;
			this.rotateButtonWithLabel.Size = new System.Drawing.Size(190, 160);
			this.rotateButtonWithLabel.StaticContentControl = true;
			this.rotateButtonWithLabel.TabIndex = 100;
			this.rotateButtonWithLabel.Text = "imageButtonWithLabel1";
			this.rotateButtonWithLabel.TextAlignLocked = false;
			this.rotateButtonWithLabel.TextColorKey = "Form.SmallButtonLabel";
			this.rotateButtonWithLabel.TextDatabaseKey = "Common.Rotate";
			this.rotateButtonWithLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.rotateButtonWithLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.rotateButtonWithLabel.TextMargin = 0;
			this.rotateButtonWithLabel.TextOpacity = ((byte)(255));
			this.rotateButtonWithLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rotateButtonWithLabel.TextUseParentText = false;
			this.rotateButtonWithLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.rotateButtonWithLabel.UseVisualStyleBackColor = true;
			this.rotateButtonWithLabel.Click += new System.EventHandler(this.rotateButtonWithLabel_Click);
			// 
			// deleteButtonWithLabel
			// 
			this.deleteButtonWithLabel.ButtonSize = new System.Drawing.Size(111, 91);
			this.deleteButtonWithLabel.Checked = false;
			this.deleteButtonWithLabel.DatabaseKey = "PhotoBook.DeletePicture";
			this.deleteButtonWithLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.deleteButtonWithLabel.Hilighted = false;
			this.deleteButtonWithLabel.IdentifierForControl = null;
			this.deleteButtonWithLabel.Location = new System.Drawing.Point(1605, 709);
			this.deleteButtonWithLabel.Name = "deleteButtonWithLabel";
			this.deleteButtonWithLabel.SecureLogging = false;
			this.deleteButtonWithLabel.Size = new System.Drawing.Size(190, 160);
			this.deleteButtonWithLabel.StaticContentControl = true;
			this.deleteButtonWithLabel.TabIndex = 101;
			this.deleteButtonWithLabel.Text = "imageButtonWithLabel2";
			this.deleteButtonWithLabel.TextAlignLocked = false;
			this.deleteButtonWithLabel.TextColorKey = "Form.SmallButtonLabel";
			this.deleteButtonWithLabel.TextDatabaseKey = "FormDocumentArrangeXL.Delete";
			this.deleteButtonWithLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.deleteButtonWithLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.deleteButtonWithLabel.TextMargin = 0;
			this.deleteButtonWithLabel.TextOpacity = ((byte)(255));
			this.deleteButtonWithLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.deleteButtonWithLabel.TextUseParentText = false;
			this.deleteButtonWithLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.deleteButtonWithLabel.UseVisualStyleBackColor = true;
			this.deleteButtonWithLabel.Click += new System.EventHandler(this.deleteButtonWithLabel_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.AutoClickDelay = 10000;
			this.buttonSelectAll.AutoClickEnabled = true;
			this.buttonSelectAll.AutoClicksPerSecond = 0.001F;
			this.buttonSelectAll.ButtonSize = new System.Drawing.Size(111, 91);
			this.buttonSelectAll.Checked = false;
			this.buttonSelectAll.DatabaseKey = "FormBatchSelectTN.SelectAll";
			this.buttonSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.buttonSelectAll.Hilighted = false;
			this.buttonSelectAll.IdentifierForControl = null;
			this.buttonSelectAll.Location = new System.Drawing.Point(1505, 233);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.SecureLogging = false;
			this.buttonSelectAll.Size = new System.Drawing.Size(191, 174);
			this.buttonSelectAll.StaticContentControl = true;
			this.buttonSelectAll.TabIndex = 34;
			this.buttonSelectAll.Text = "buttonSelectAll";
			this.buttonSelectAll.TextAlignLocked = false;
			this.buttonSelectAll.TextColorKey = "Dialog.ButtonText";
			this.buttonSelectAll.TextDatabaseKey = "PrintsAndEnlargementForm.SelectAll";
			this.buttonSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.buttonSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonSelectAll.TextMargin = 0;
			this.buttonSelectAll.TextOpacity = ((byte)(255));
			this.buttonSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonSelectAll.TextUseParentText = true;
			this.buttonSelectAll.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonDeselectAll
			// 
			this.buttonDeselectAll.AutoClickDelay = 10000;
			this.buttonDeselectAll.AutoClickEnabled = true;
			this.buttonDeselectAll.AutoClicksPerSecond = 0.001F;
			this.buttonDeselectAll.ButtonSize = new System.Drawing.Size(111, 91);
			this.buttonDeselectAll.Checked = false;
			this.buttonDeselectAll.DatabaseKey = "FormBatchSelectTN.DeselectAll";
			this.buttonDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.buttonDeselectAll.Hilighted = false;
			this.buttonDeselectAll.IdentifierForControl = null;
			this.buttonDeselectAll.Location = new System.Drawing.Point(1708, 233);
			this.buttonDeselectAll.Name = "buttonDeselectAll";
			this.buttonDeselectAll.SecureLogging = false;
			this.buttonDeselectAll.Size = new System.Drawing.Size(191, 174);
			this.buttonDeselectAll.StaticContentControl = true;
			this.buttonDeselectAll.TabIndex = 35;
			this.buttonDeselectAll.Text = "buttonDeselectAll";
			this.buttonDeselectAll.TextAlignLocked = false;
			this.buttonDeselectAll.TextColorKey = "Dialog.ButtonText";
			this.buttonDeselectAll.TextDatabaseKey = "PrintsAndEnlargementForm.DeselectAll";
			this.buttonDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonsXL;
			this.buttonDeselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonDeselectAll.TextMargin = 0;
			this.buttonDeselectAll.TextOpacity = ((byte)(255));
			this.buttonDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonDeselectAll.TextUseParentText = true;
			this.buttonDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonDeselectAll.UseVisualStyleBackColor = true;
			this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
			// 
			// FormDocumentArrangeXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1612, 912);
			this.Controls.Add(this.buttonDeselectAll);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.deleteButtonWithLabel);
			this.Controls.Add(this.rotateButtonWithLabel);
			this.Controls.Add(this.insertBar);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.preparingLabel);
			this.Controls.Add(this.nextArrow);
			this.Controls.Add(this.previousArrow);
			this.Controls.Add(this.buttonPageRight);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.imageCell9);
			this.Controls.Add(this.imageCell8);
			this.Controls.Add(this.imageCell7);
			this.Controls.Add(this.imageCell13);
			this.Controls.Add(this.imageCell6);
			this.Controls.Add(this.imageCell12);
			this.Controls.Add(this.imageCell11);
			this.Controls.Add(this.imageCell10);
			this.Controls.Add(this.labelPagesSelected);
			this.Controls.Add(this.fieldPagesSelected);
			this.Controls.Add(this.labelMaximumPages);
			this.Controls.Add(this.fieldMaximumPages);
			this.Controls.Add(this.labelTotalScanned);
			this.Controls.Add(this.fieldTotalScanned);
			this.Controls.Add(this.buttonPageLeft);
			this.Controls.Add(this.imageCell15);
			this.Controls.Add(this.imageCell14);
			this.Controls.Add(this.imageCell5);
			this.Controls.Add(this.imageCell4);
			this.Controls.Add(this.imageCell3);
			this.Controls.Add(this.imageCell2);
			this.Controls.Add(this.imageCell1);
			this.Name = "FormDocumentArrangeXL";
			this.ShowInTaskbar = false;
			this.Text = "FormDocumentArrangeXL";
			this.Controls.SetChildIndex(this.imageCell1, 0);
			this.Controls.SetChildIndex(this.imageCell2, 0);
			this.Controls.SetChildIndex(this.imageCell3, 0);
			this.Controls.SetChildIndex(this.imageCell4, 0);
			this.Controls.SetChildIndex(this.imageCell5, 0);
			this.Controls.SetChildIndex(this.imageCell14, 0);
			this.Controls.SetChildIndex(this.imageCell15, 0);
			this.Controls.SetChildIndex(this.buttonPageLeft, 0);
			this.Controls.SetChildIndex(this.fieldTotalScanned, 0);
			this.Controls.SetChildIndex(this.labelTotalScanned, 0);
			this.Controls.SetChildIndex(this.fieldMaximumPages, 0);
			this.Controls.SetChildIndex(this.labelMaximumPages, 0);
			this.Controls.SetChildIndex(this.fieldPagesSelected, 0);
			this.Controls.SetChildIndex(this.labelPagesSelected, 0);
			this.Controls.SetChildIndex(this.imageCell10, 0);
			this.Controls.SetChildIndex(this.imageCell11, 0);
			this.Controls.SetChildIndex(this.imageCell12, 0);
			this.Controls.SetChildIndex(this.imageCell6, 0);
			this.Controls.SetChildIndex(this.imageCell13, 0);
			this.Controls.SetChildIndex(this.imageCell7, 0);
			this.Controls.SetChildIndex(this.imageCell8, 0);
			this.Controls.SetChildIndex(this.imageCell9, 0);
			this.Controls.SetChildIndex(this.trackBar, 0);
			this.Controls.SetChildIndex(this.buttonPageRight, 0);
			this.Controls.SetChildIndex(this.previousArrow, 0);
			this.Controls.SetChildIndex(this.nextArrow, 0);
			this.Controls.SetChildIndex(this.preparingLabel, 0);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.insertBar, 0);
			this.Controls.SetChildIndex(this.rotateButtonWithLabel, 0);
			this.Controls.SetChildIndex(this.deleteButtonWithLabel, 0);
			this.Controls.SetChildIndex(this.buttonSelectAll, 0);
			this.Controls.SetChildIndex(this.buttonDeselectAll, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
