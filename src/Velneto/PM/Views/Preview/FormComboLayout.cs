/*
 * Shows a combo print layout in a large viewer and the selected picture in a small preview viewer,
 * and passes each button press and layout click to the controller reached through MyController.
 * Images arrive asynchronously. The form calls NeedPreviewImage or NeedProductImage, and later the
 * controller raises PreviewReady or ProductReady, whose handlers move to the UI thread, show the
 * image and clear ViewBusy. KioskViewActivated subscribes those handlers and loads the quantity.
 * Each exit path shown calls PrepareToNavigate, which unsubscribes them and tears down the
 * please-wait dialog and its timer. The copy count is kept in _qty, held between 1 and the
 * controller's copy limit, and written back to the controller after each arrow press.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// FormComboLayout - ComboLayout form.
	/// </summary>
	[CLSCompliant(false)]
	public class FormComboLayout : KioskFormBase
					, IKioskViewTransition
					, IKioskActionSettings
	{
		#region Controller Interface

		/// <summary>
		/// IController - the interface of FormComboLayout's controller
		/// </summary>
		public interface IController
		{
			/// <summary>
			/// EnteringForm - call when the view enter the preview form
			/// </summary>
			void EnteringForm();

			/// <summary>
			/// preArrowClicked - call when the previous preview arrow button is clicked.
			/// </summary>
			void preArrowClicked();

			/// <summary>
			/// nextArrowClicked - call when the next preview arrow button is clicked.
			/// </summary>
			void nextArrowClicked();

			/// <summary>
			/// moreEditsClicked - call when the more edit button is clicked.
			/// </summary>
			void moreEditsClicked();

			/// <summary>
			/// restoreOrigClicked - call when the restore original button is clicked.
			/// </summary>
			void restoreOrigClicked();

			/// <summary>
			/// rotatePicClicked - call when the rotate picture button is clicked.
			/// </summary>
			void rotatePicClicked();

			/// <summary>
			/// changeLayout - call when the chanage layout button is clicked.
			/// </summary>
			void changeLayout();

			/// <summary>
			/// removePic - call when the remove pic button is clicked.
			/// </summary>
			void removePic();

			/// <summary>
			/// fillEmptyHoles - call when the fill empty holes button is clicked.
			/// </summary>
			void fillEmptyHoles();

			/// <summary>
			/// ClickImxView - call when the preview imx view is clicked.
			/// </summary>
			/// <param name="iViewWidth">iViewWidth - the width of the imx view.</param>
			/// <param name="iViewHeight">iViewHeight - the height of the imx view.</param>
			/// <param name="iMouseX">iMouseX - the x-position of the click in the imx view.</param>
			/// <param name="iMouseY">iMouseY - the y-position of the click in the imx view.</param>
			/// <returns></returns>
			bool ClickImxView(int iViewWidth, int iViewHeight, int iMouseX, int iMouseY);

			/// <summary>
			/// IsChangeLayoutVisible - whether is allowed to change layout now
			/// </summary>
			bool IsChangeLayoutVisible { get; }

			/// <summary>
			/// OrderTotalPrice - the formatted order total price string.
			/// </summary>
			string OrderTotalPrice { get; }

			/// <summary>
			/// ProductQty - the copies of the current combo image.
			/// </summary>
			int ProductQty { get; set; }

			/// <summary>
			/// SelectedPic - get the index of the selected picture.
			/// </summary>
			int SelectedPic { get; }

			/// <summary>
			/// GetMaxCopyLimit - get the max copy limittation.
			/// </summary>
			/// <returns></returns>
			int GetMaxCopyLimit();

			/// <summary>
			/// IsAllHoleFilled - whether preview layout are all filled with picture.
			/// </summary>
			/// <returns></returns>
			bool IsAllHoleFilled();

			/// <summary>
			/// IsAllHoleEmpty - whether preview layout are all empty.
			/// </summary>
			/// <returns></returns>
			bool IsAllHoleEmpty();

			/// <summary>
			/// PreviewReady - happens when preview image is ready.
			/// </summary>
			event PreviewReadyHandler PreviewReady;

			/// <summary>
			/// ProductReady - happens when combo print image is ready.
			/// </summary>
			event ProductReadyHandler ProductReady;

			/// <summary>
			/// NeedPreviewImage - notify the controller to give a preview image (render it if it's not ready.)
			/// </summary>
			/// <param name="maxDimension">The maxmum size of the preview image.
			/// The desired size to the output is to maintain the image's aspect ratio
			/// and make the greatest dimension (width or height) to equal the desired maximum dimension.
			/// </param>
			void NeedPreviewImage(int maxDimension);

			/// <summary>
			/// NeedProductImage - notify the controller shows a combo product dispaly image.
			/// </summary>
			/// <param name="iViewWidth"></param>
			/// <param name="iViewHeight"></param>
			void NeedProductImage(int iViewWidth, int iViewHeight);

			/// <summary>
			/// ShowPricing - whether this price should be displayed.
			/// </summary>
			bool ShowPricing { get; }
		}

		/// <summary>
		/// Both delegates carry a rendered image from the controller to the form, which assigns it
		/// to a viewer's PreRenderedImageSource.
		/// </summary>
		public delegate void PreviewReadyHandler(System.Drawing.Image img);
		public delegate void ProductReadyHandler(System.Drawing.Image img);

		/// <summary>
		/// DummyController - dummpy controller to rock this view.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			/// <summary>
			/// Each member does nothing or returns a fixed value. MyController supplies one of
			/// these when no controller is assigned and DebugMode is on, so the form can run
			/// without a real controller.
			/// </summary>
			public DummyController(Navigator navigator):base(navigator)
			{
			}

			public void EnteringForm()
			{
			}

			public ViewChange ShouldShowForm()
			{
				return ViewChange.None;
			}

			public void preArrowClicked()
			{
			}

			public void nextArrowClicked()
			{
			}

			public void moreEditsClicked()
			{
			}

			public void restoreOrigClicked()
			{
			}

			public void rotatePicClicked()
			{
			}

			public void changeLayout()
			{
			}

			public void removePic()
			{
			}

			public void fillEmptyHoles()
			{
			}

			public bool ClickImxView(int iViewWidth, int iViewHeight, int iMouseX, int iMouseY)
			{
				return true;
			}

			public bool IsChangeLayoutVisible
			{
				get
				{
					return true;
				}
			}

			public string OrderTotalPrice
			{
				get
				{
					return "Bs 1.67";
				}
			}

			public int ProductQty
			{
				get
				{
					return 1;
				}
				set
				{
				}
			}
			public int SelectedPic
			{
				get
				{
					return 2;
				}
			}

			public int GetMaxCopyLimit()
			{
				return 10;
			}

			public bool IsAllHoleFilled()
			{
				return true;
			}

			public bool IsAllHoleEmpty()
			{
				return false;
			}

			public event PreviewReadyHandler PreviewReady;

			public event ProductReadyHandler ProductReady;

			public void NeedPreviewImage(int maxDimension)
			{
			}

			public void NeedProductImage(int iViewWidth, int iViewHeight)
			{
			}

			public bool ShowPricing
			{
				get
				{
					return true;
				}
			}
		}

		#endregion

		#region Data member
		private System.ComponentModel.Container components = null;
		// Log
		private LoggingHelper _logger = new LoggingHelper("FormComboLayout");

		private ImageBox imageBox1;
		private ImageBox imageBox2;
		private ImaViewer axImxViewPre;
		private ImageButton nextArrow;
		private ImageBox imageBox3;
		private TextField qty;
		private ImageButton upArrow;
		private ImageButton downArrow;
		private ImageButton removePic;
		private ImaViewer axImxViewLayout;
		private ImageButton preArrow;
		private ImageButton rotatePic;
		private ImageButton moreEdits;
		private ImageButton restoreOrig;
		private ImageButton changeLayout;
		private TransparentLabel labelOrderTotal;
		private TextField fieldOrderTotal;
		private TransparentLabel transparentLabel1;
		private TransparentLabel transparentLabel3;
		private TransparentLabel transparentLabel4;
		private TransparentLabel transparentLabel5;
		private TransparentLabel labChangeLayout;
		private ImageButton fillHoles;
		private TransparentLabel transparentLabel6;
		/// <summary>
		/// Created on first use by the MyPleaseWaitDialog setter and disposed when that setter
		/// receives null.
		/// </summary>
		private PleaseWaitDialog _pleaseWaitBox = null;
		/// <summary>
		/// Created by StopPleaseWaitDialog and disposed by CleanUpPleaseWaitDialog.
		/// </summary>
		private Timer _pleaseWaitTimer = null;
		/// <summary>
		/// Returns the assigned Controller cast to IController, which is null if it does not
		/// implement the interface. Only when Controller is null and DebugMode is set does it
		/// return a DummyController, created once and then reused.
		/// </summary>
		private IController MyController
		{
			get
			{
				if(Controller == null && DebugMode)
				{
					if(_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return Controller as IController;
			}
		}
		/// <summary>
		/// Local copy of the quantity shown in qty. It is loaded from ProductQty on activation and
		/// changed only by the arrow handlers.
		/// </summary>
		private int _qty = 1;
		private DummyController _dummy;
		/// <summary>
		/// Set while a layout click is being handled, so a MouseUp that arrives during that time is
		/// ignored instead of reaching the controller twice.
		/// </summary>
		private bool _processingMouseUp;




		#endregion

		#region Construct & initialization
		/// <summary>
		/// FormComboLayout form constructor.
		/// </summary>
		/// <param name="viewSettings" />
		public FormComboLayout(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			//Get the settings for the LW user mode and enable the button accordingly
			UserModeSettings.UserModeSetting[] userModeSettings = UserModeSettings.Setup.GetUserModeSettings("image_edit");
			bool bEditButtonsVisible = false;
			foreach (UserModeSettings.UserModeSetting userModeSetting in userModeSettings)
			{
				if (UserModeSettings.IsEnabled(userModeSetting.Name))
				{
					bEditButtonsVisible = true;
					break;
				}
			}
            this.moreEdits.Enabled = bEditButtonsVisible;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// InitializeComponent - Design support.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.axImxViewPre = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.preArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.nextArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.rotatePic = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.moreEdits = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.restoreOrig = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.qty = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.upArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.downArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.removePic = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.changeLayout = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.axImxViewLayout = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.labelOrderTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.fieldOrderTotal = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.labChangeLayout = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.fillHoles = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.transparentLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "KioskFormBase.ButtonPlatform";
			this.imageBox1.Location = new System.Drawing.Point(704, 241);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(320, 411);
			this.imageBox1.TabIndex = 27;
			// 
			// imageBox2
			// 
			this.imageBox2.DatabaseKey = "FormComboLayout.comboImageExample";
			this.imageBox2.Location = new System.Drawing.Point(763, 251);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(207, 207);
			this.imageBox2.TabIndex = 29;
			// 
			// axImxViewPre
			// 
			this.axImxViewPre.BackColor = System.Drawing.Color.SteelBlue;
			this.axImxViewPre.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.axImxViewPre.ForeColor = System.Drawing.Color.White;
			this.axImxViewPre.Location = new System.Drawing.Point(776, 264);
			this.axImxViewPre.Name = "axImxViewPre";
			this.axImxViewPre.Text = "axImxViewPre";
			this.axImxViewPre.Size = new System.Drawing.Size(183, 183);
			this.axImxViewPre.TabIndex = 30;
			// 
			// preArrow
			// 
			this.preArrow.DatabaseKey = "FormComboLayout.smallArrowPrev";
			this.preArrow.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.preArrow.Hilighted = false;
			this.preArrow.Location = new System.Drawing.Point(719, 319);
			this.preArrow.Name = "preArrow";
			this.preArrow.Size = new System.Drawing.Size(43, 75);
			this.preArrow.TabIndex = 31;
			this.preArrow.Text = "imageButton1";
			this.preArrow.TextAlignLocked = false;
			this.preArrow.TextColorKey = null;
			this.preArrow.TextDatabaseKey = null;
			this.preArrow.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.preArrow.TextMargin = 0;
			this.preArrow.TextOpacity = ((System.Byte)(255));
			this.preArrow.TextTrimming = System.Drawing.StringTrimming.Word;
			this.preArrow.TextUseParentText = false;
			this.preArrow.Trimming = System.Drawing.StringTrimming.Word;
			this.preArrow.Click += new System.EventHandler(this.preArrow_Click);
			// 
			// nextArrow
			// 
			this.nextArrow.DatabaseKey = "FormComboLayout.smallArrowNext";
			this.nextArrow.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.nextArrow.Hilighted = false;
			this.nextArrow.Location = new System.Drawing.Point(970, 319);
			this.nextArrow.Name = "nextArrow";
			this.nextArrow.Size = new System.Drawing.Size(43, 75);
			this.nextArrow.TabIndex = 32;
			this.nextArrow.Text = "imageButton1";
			this.nextArrow.TextAlignLocked = false;
			this.nextArrow.TextColorKey = null;
			this.nextArrow.TextDatabaseKey = null;
			this.nextArrow.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.nextArrow.TextMargin = 0;
			this.nextArrow.TextOpacity = ((System.Byte)(255));
			this.nextArrow.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextArrow.TextUseParentText = false;
			this.nextArrow.Trimming = System.Drawing.StringTrimming.Word;
			this.nextArrow.Click += new System.EventHandler(this.nextArrow_Click);
			// 
			// rotatePic
			// 
			this.rotatePic.DatabaseKey = "Edit.Rotate";
			this.rotatePic.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.rotatePic.Hilighted = false;
			this.rotatePic.Location = new System.Drawing.Point(728, 484);
			this.rotatePic.Name = "rotatePic";
			this.rotatePic.Size = new System.Drawing.Size(79, 79);
			this.rotatePic.TabIndex = 33;
			this.rotatePic.Text = "imageButton1";
			this.rotatePic.TextAlignLocked = false;
			this.rotatePic.TextColorKey = null;
			this.rotatePic.TextDatabaseKey = null;
			this.rotatePic.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.rotatePic.TextMargin = 0;
			this.rotatePic.TextOpacity = ((System.Byte)(255));
			this.rotatePic.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rotatePic.TextUseParentText = false;
			this.rotatePic.Trimming = System.Drawing.StringTrimming.Word;
			this.rotatePic.Click += new System.EventHandler(this.rotatePic_Click);
			// 
			// moreEdits
			// 
			this.moreEdits.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
			this.moreEdits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.moreEdits.Hilighted = false;
			this.moreEdits.Location = new System.Drawing.Point(829, 484);
			this.moreEdits.Name = "moreEdits";
			this.moreEdits.Size = new System.Drawing.Size(79, 79);
			this.moreEdits.TabIndex = 34;
			this.moreEdits.Text = "imageButton1";
			this.moreEdits.TextAlignLocked = false;
			this.moreEdits.TextColorKey = null;
			this.moreEdits.TextDatabaseKey = null;
			this.moreEdits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.moreEdits.TextMargin = 0;
			this.moreEdits.TextOpacity = ((System.Byte)(255));
			this.moreEdits.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreEdits.TextUseParentText = false;
			this.moreEdits.Trimming = System.Drawing.StringTrimming.Word;
			this.moreEdits.Click += new System.EventHandler(this.moreEdits_Click);
			// 
			// restoreOrig
			// 
			this.restoreOrig.DatabaseKey = "Edit.Reset";
			this.restoreOrig.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.restoreOrig.Hilighted = false;
			this.restoreOrig.Location = new System.Drawing.Point(930, 484);
			this.restoreOrig.Name = "restoreOrig";
			this.restoreOrig.Size = new System.Drawing.Size(79, 79);
			this.restoreOrig.TabIndex = 35;
			this.restoreOrig.Text = "imageButton1";
			this.restoreOrig.TextAlignLocked = false;
			this.restoreOrig.TextColorKey = null;
			this.restoreOrig.TextDatabaseKey = null;
			this.restoreOrig.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.restoreOrig.TextMargin = 0;
			this.restoreOrig.TextOpacity = ((System.Byte)(255));
			this.restoreOrig.TextTrimming = System.Drawing.StringTrimming.Word;
			this.restoreOrig.TextUseParentText = false;
			this.restoreOrig.Trimming = System.Drawing.StringTrimming.Word;
			this.restoreOrig.Click += new System.EventHandler(this.restoreOrig_Click);
			// 
			// imageBox3
			// 
			this.imageBox3.DatabaseKey = "Setup.Panel";
			this.imageBox3.Location = new System.Drawing.Point(0, 81);
			this.imageBox3.Name = "imageBox3";
			this.imageBox3.Size = new System.Drawing.Size(704, 679);
			this.imageBox3.TabIndex = 36;
			// 
			// qty
			// 
			this.qty.DatabaseKey = "Setup.SingleNumberField";
			this.qty.ForeColor = System.Drawing.Color.White;
			this.qty.Location = new System.Drawing.Point(560, 668);
			this.qty.Name = "qty";
			this.qty.Size = new System.Drawing.Size(63, 34);
			this.qty.TabIndex = 42;
			this.qty.TextAlign = ContentAlignment.MiddleCenter;
			this.qty.TextAlignLocked = false;
			this.qty.TextColorKey = null;
			this.qty.TextDatabaseKey = null;
			this.qty.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Clickable;
			this.qty.TextMargin = 5;
			this.qty.TextOpacity = ((System.Byte)(255));
			this.qty.TextTrimming = System.Drawing.StringTrimming.Word;
			this.qty.TextUseParentText = true;
			// 
			// upArrow
			// 
			this.upArrow.DatabaseKey = "Common.SmallArrowUp";
			this.upArrow.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.upArrow.Hilighted = false;
			this.upArrow.Location = new System.Drawing.Point(554, 621);
			this.upArrow.Name = "upArrow";
			this.upArrow.Size = new System.Drawing.Size(75, 43);
			this.upArrow.TabIndex = 41;
			this.upArrow.Text = "upArrow";
			this.upArrow.TextAlignLocked = false;
			this.upArrow.TextColorKey = null;
			this.upArrow.TextDatabaseKey = null;
			this.upArrow.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.upArrow.TextMargin = 0;
			this.upArrow.TextOpacity = ((System.Byte)(255));
			this.upArrow.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upArrow.TextUseParentText = false;
			this.upArrow.Trimming = System.Drawing.StringTrimming.Word;
			this.upArrow.Click += new System.EventHandler(this.upArrow_Click);
			// 
			// downArrow
			// 
			this.downArrow.DatabaseKey = "Common.SmallArrowDown";
			this.downArrow.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.downArrow.Hilighted = false;
			this.downArrow.Location = new System.Drawing.Point(554, 703);
			this.downArrow.Name = "downArrow";
			this.downArrow.Size = new System.Drawing.Size(75, 43);
			this.downArrow.TabIndex = 40;
			this.downArrow.Text = "imageButton1";
			this.downArrow.TextAlignLocked = false;
			this.downArrow.TextColorKey = null;
			this.downArrow.TextDatabaseKey = null;
			this.downArrow.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.downArrow.TextMargin = 0;
			this.downArrow.TextOpacity = ((System.Byte)(255));
			this.downArrow.TextTrimming = System.Drawing.StringTrimming.Word;
			this.downArrow.TextUseParentText = false;
			this.downArrow.Trimming = System.Drawing.StringTrimming.Word;
			this.downArrow.Click += new System.EventHandler(this.downArrow_Click);
			// 
			// removePic
			// 
			this.removePic.DatabaseKey = "FormComboLayout.removePic";
			this.removePic.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.removePic.Hilighted = false;
			this.removePic.Location = new System.Drawing.Point(249, 621);
			this.removePic.Name = "removePic";
			this.removePic.Size = new System.Drawing.Size(79, 79);
			this.removePic.TabIndex = 39;
			this.removePic.Text = "imageButton2";
			this.removePic.TextAlignLocked = false;
			this.removePic.TextColorKey = null;
			this.removePic.TextDatabaseKey = null;
			this.removePic.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.removePic.TextMargin = 0;
			this.removePic.TextOpacity = ((System.Byte)(255));
			this.removePic.TextTrimming = System.Drawing.StringTrimming.Word;
			this.removePic.TextUseParentText = false;
			this.removePic.Trimming = System.Drawing.StringTrimming.Word;
			this.removePic.Click += new System.EventHandler(this.removePic_Click);
			// 
			// changeLayout
			// 
			this.changeLayout.DatabaseKey = "FormComboLayout.changeLayout";
			this.changeLayout.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.changeLayout.Hilighted = false;
			this.changeLayout.Location = new System.Drawing.Point(96, 621);
			this.changeLayout.Name = "changeLayout";
			this.changeLayout.Size = new System.Drawing.Size(79, 79);
			this.changeLayout.TabIndex = 38;
			this.changeLayout.Text = "imageButton1";
			this.changeLayout.TextAlignLocked = false;
			this.changeLayout.TextColorKey = null;
			this.changeLayout.TextDatabaseKey = null;
			this.changeLayout.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.changeLayout.TextMargin = 0;
			this.changeLayout.TextOpacity = ((System.Byte)(255));
			this.changeLayout.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeLayout.TextUseParentText = false;
			this.changeLayout.Trimming = System.Drawing.StringTrimming.Word;
			this.changeLayout.Click += new System.EventHandler(this.changeLayout_Click);
			// 
			// axImxViewLayout
			// 
			this.axImxViewLayout.BackColor = System.Drawing.Color.SteelBlue;
			this.axImxViewLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.axImxViewLayout.ForeColor = System.Drawing.Color.White;
			this.axImxViewLayout.Location = new System.Drawing.Point(96, 96);
			this.axImxViewLayout.Name = "axImxViewLayout";
			this.axImxViewLayout.Text = "axImxViewLayout";
			this.axImxViewLayout.Size = new System.Drawing.Size(520, 520);
			this.axImxViewLayout.TabIndex = 37;
			this.axImxViewLayout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.axImxViewLayout_MouseUp);
			// 
			// labelOrderTotal
			// 
			this.labelOrderTotal.DatabaseKey = "FormComboLayout.OrderTotal";
			this.labelOrderTotal.Font = new System.Drawing.Font("Arial", 10F);
			this.labelOrderTotal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.labelOrderTotal.ForeColor = System.Drawing.Color.White;
			this.labelOrderTotal.Location = new System.Drawing.Point(752, 640);
			this.labelOrderTotal.Name = "labelOrderTotal";
			this.labelOrderTotal.Size = new System.Drawing.Size(138, 35);
			this.labelOrderTotal.TabIndex = 45;
			this.labelOrderTotal.Text = "transparentLabel1";
			this.labelOrderTotal.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.labelOrderTotal.TextAlignLocked = false;
			this.labelOrderTotal.TextColorKey = null;
			this.labelOrderTotal.TextDatabaseKey = "FormComboLayout.OrderTotal";
			this.labelOrderTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.labelOrderTotal.TextMargin = 0;
			this.labelOrderTotal.TextOpacity = ((System.Byte)(255));
			this.labelOrderTotal.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelOrderTotal.TextUseParentText = true;
			this.labelOrderTotal.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// fieldOrderTotal
			// 
			this.fieldOrderTotal.DatabaseKey = "OrderInformation.Fieldbackground";
			this.fieldOrderTotal.ForeColor = System.Drawing.Color.White;
			this.fieldOrderTotal.Location = new System.Drawing.Point(768, 676);
			this.fieldOrderTotal.Name = "fieldOrderTotal";
			this.fieldOrderTotal.Size = new System.Drawing.Size(98, 22);
			this.fieldOrderTotal.TabIndex = 44;
			this.fieldOrderTotal.TextAlign = ContentAlignment.MiddleCenter;
			this.fieldOrderTotal.TextAlignLocked = false;
			this.fieldOrderTotal.TextColorKey = null;
			this.fieldOrderTotal.TextDatabaseKey = null;
			this.fieldOrderTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.fieldOrderTotal.TextMargin = 5;
			this.fieldOrderTotal.TextOpacity = ((System.Byte)(255));
			this.fieldOrderTotal.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fieldOrderTotal.TextUseParentText = true;
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "FormComboLayout.RemoveSelectedPictures";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.Location = new System.Drawing.Point(220, 704);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(136, 45);
			this.transparentLabel1.TabIndex = 48;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "FormComboLayout.RemoveSelectedPictures";
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = ((System.Byte)(255));
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// labChangeLayout
			// 
			this.labChangeLayout.DatabaseKey = "FormComboLayout.ChangeLayout";
			this.labChangeLayout.Font = new System.Drawing.Font("Arial", 10F);
			this.labChangeLayout.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.labChangeLayout.ForeColor = System.Drawing.Color.White;
			this.labChangeLayout.Location = new System.Drawing.Point(67, 704);
			this.labChangeLayout.Name = "labChangeLayout";
			this.labChangeLayout.Size = new System.Drawing.Size(136, 45);
			this.labChangeLayout.TabIndex = 49;
			this.labChangeLayout.Text = "transparentLabel2";
			this.labChangeLayout.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labChangeLayout.TextAlignLocked = false;
			this.labChangeLayout.TextColorKey = null;
			this.labChangeLayout.TextDatabaseKey = "FormComboLayout.ChangeLayout";
			this.labChangeLayout.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.labChangeLayout.TextMargin = 0;
			this.labChangeLayout.TextOpacity = ((System.Byte)(255));
			this.labChangeLayout.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labChangeLayout.TextUseParentText = true;
			this.labChangeLayout.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabel3
			// 
			this.transparentLabel3.DatabaseKey = "FormComboLayout.Rotate";
			this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel3.ForeColor = System.Drawing.Color.White;
			this.transparentLabel3.Location = new System.Drawing.Point(731, 576);
			this.transparentLabel3.Name = "transparentLabel3";
			this.transparentLabel3.Size = new System.Drawing.Size(72, 32);
			this.transparentLabel3.TabIndex = 50;
			this.transparentLabel3.Text = "transparentLabel3";
			this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel3.TextAlignLocked = false;
			this.transparentLabel3.TextColorKey = null;
			this.transparentLabel3.TextDatabaseKey = "FormComboLayout.Rotate";
			this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel3.TextMargin = 0;
			this.transparentLabel3.TextOpacity = ((System.Byte)(255));
			this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel3.TextUseParentText = true;
			this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabel4
			// 
			this.transparentLabel4.DatabaseKey = "FormComboLayout.Edits";
			this.transparentLabel4.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel4.ForeColor = System.Drawing.Color.White;
			this.transparentLabel4.Location = new System.Drawing.Point(824, 576);
			this.transparentLabel4.Name = "transparentLabel4";
			this.transparentLabel4.Size = new System.Drawing.Size(88, 40);
			this.transparentLabel4.TabIndex = 51;
			this.transparentLabel4.Text = "transparentLabel4";
			this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel4.TextAlignLocked = false;
			this.transparentLabel4.TextColorKey = null;
			this.transparentLabel4.TextDatabaseKey = "FormComboLayout.Edits";
			this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel4.TextMargin = 0;
			this.transparentLabel4.TextOpacity = ((System.Byte)(255));
			this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel4.TextUseParentText = true;
			this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabel5
			// 
			this.transparentLabel5.DatabaseKey = "FormComboLayout.RestoreOriginalImage";
			this.transparentLabel5.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel5.ForeColor = System.Drawing.Color.White;
			this.transparentLabel5.Location = new System.Drawing.Point(925, 576);
			this.transparentLabel5.Name = "transparentLabel5";
			this.transparentLabel5.Size = new System.Drawing.Size(88, 48);
			this.transparentLabel5.TabIndex = 52;
			this.transparentLabel5.Text = "transparentLabel5";
			this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel5.TextAlignLocked = false;
			this.transparentLabel5.TextColorKey = null;
			this.transparentLabel5.TextDatabaseKey = "FormComboLayout.RestoreOriginalImage";
			this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel5.TextMargin = 0;
			this.transparentLabel5.TextOpacity = ((System.Byte)(255));
			this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel5.TextUseParentText = true;
			this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// fillHoles
			// 
			this.fillHoles.DatabaseKey = "FormComboLayout.fillHoles";
			this.fillHoles.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.fillHoles.Hilighted = false;
			this.fillHoles.Location = new System.Drawing.Point(400, 621);
			this.fillHoles.Name = "fillHoles";
			this.fillHoles.Size = new System.Drawing.Size(79, 79);
			this.fillHoles.TabIndex = 53;
			this.fillHoles.Text = "imageButton2";
			this.fillHoles.TextAlignLocked = false;
			this.fillHoles.TextColorKey = null;
			this.fillHoles.TextDatabaseKey = null;
			this.fillHoles.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.fillHoles.TextMargin = 0;
			this.fillHoles.TextOpacity = ((System.Byte)(255));
			this.fillHoles.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fillHoles.TextUseParentText = false;
			this.fillHoles.Trimming = System.Drawing.StringTrimming.Word;
			this.fillHoles.Click += new System.EventHandler(this.fillHoles_Click);
			// 
			// transparentLabel6
			// 
			this.transparentLabel6.DatabaseKey = "FormComboLayout.FillHoles";
			this.transparentLabel6.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel6.ForeColor = System.Drawing.Color.White;
			this.transparentLabel6.Location = new System.Drawing.Point(371, 704);
			this.transparentLabel6.Name = "transparentLabel6";
			this.transparentLabel6.Size = new System.Drawing.Size(136, 35);
			this.transparentLabel6.TabIndex = 54;
			this.transparentLabel6.Text = "transparentLabel6";
			this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel6.TextAlignLocked = false;
			this.transparentLabel6.TextColorKey = null;
			this.transparentLabel6.TextDatabaseKey = "FormComboLayout.FillHoles";
			this.transparentLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.transparentLabel6.TextMargin = 0;
			this.transparentLabel6.TextOpacity = ((System.Byte)(255));
			this.transparentLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel6.TextUseParentText = true;
			this.transparentLabel6.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormComboLayout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.transparentLabel6);
			this.Controls.Add(this.fillHoles);
			this.Controls.Add(this.transparentLabel5);
			this.Controls.Add(this.transparentLabel4);
			this.Controls.Add(this.transparentLabel3);
			this.Controls.Add(this.labChangeLayout);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.labelOrderTotal);
			this.Controls.Add(this.fieldOrderTotal);
			this.Controls.Add(this.qty);
			this.Controls.Add(this.upArrow);
			this.Controls.Add(this.downArrow);
			this.Controls.Add(this.removePic);
			this.Controls.Add(this.changeLayout);
			this.Controls.Add(this.axImxViewLayout);
			this.Controls.Add(this.imageBox3);
			this.Controls.Add(this.restoreOrig);
			this.Controls.Add(this.moreEdits);
			this.Controls.Add(this.rotatePic);
			this.Controls.Add(this.nextArrow);
			this.Controls.Add(this.preArrow);
			this.Controls.Add(this.axImxViewPre);
			this.Controls.Add(this.imageBox2);
			this.Controls.Add(this.imageBox1);
			this.MessageTextKey = "FormComboLayout.Message";
			this.Name = "FormComboLayout";
			this.ShowInTaskbar = false;
			this.Text = "FormComboLayout";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.axImxViewPre, 0);
			this.Controls.SetChildIndex(this.preArrow, 0);
			this.Controls.SetChildIndex(this.nextArrow, 0);
			this.Controls.SetChildIndex(this.rotatePic, 0);
			this.Controls.SetChildIndex(this.moreEdits, 0);
			this.Controls.SetChildIndex(this.restoreOrig, 0);
			this.Controls.SetChildIndex(this.imageBox3, 0);
			this.Controls.SetChildIndex(this.axImxViewLayout, 0);
			this.Controls.SetChildIndex(this.changeLayout, 0);
			this.Controls.SetChildIndex(this.removePic, 0);
			this.Controls.SetChildIndex(this.downArrow, 0);
			this.Controls.SetChildIndex(this.upArrow, 0);
			this.Controls.SetChildIndex(this.qty, 0);
			this.Controls.SetChildIndex(this.fieldOrderTotal, 0);
			this.Controls.SetChildIndex(this.labelOrderTotal, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.Controls.SetChildIndex(this.labChangeLayout, 0);
			this.Controls.SetChildIndex(this.transparentLabel3, 0);
			this.Controls.SetChildIndex(this.transparentLabel4, 0);
			this.Controls.SetChildIndex(this.transparentLabel5, 0);
			this.Controls.SetChildIndex(this.fillHoles, 0);
			this.Controls.SetChildIndex(this.transparentLabel6, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Event Handler

		public override void HandleAction()
		{
			// Done is refused while any hole is empty. The user gets an OK-only notice and stays
			// on this form with its subscriptions intact.
			if (!this.MyController.IsAllHoleFilled())
			{
				KioskMessageBox kmb = new KioskMessageBox();
				kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
				kmb.LabelDatabaseKeys = "Common.OK";
				kmb.MessageDatabaseKey = "FormComboLayout.RemainEmptyHole";
				kmb.BackgroundDatabaseKey = "Dialog.Background.Info";

				kmb.Owner = this;
				kmb.ShowDialog();
			}
			else
			{
				// Unsubscribes and closes the wait dialog before the base navigation, so a late
				// image callback does not reach a form that is leaving.
				PrepareToNavigate();
				base.HandleAction();
			}
		}

		public override void HandlePrevious()
		{
			// warning dialog box
			KioskMessageBox kmb = new KioskMessageBox();
			kmb.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
			kmb.LabelDatabaseKeys = "FormComboLayout.BackupYes,FormComboLayout.BackupNo";
			kmb.MessageDatabaseKey = "FormComboLayout.PreviousLoseChangesWarning";
			kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";

			kmb.Owner = this;
			kmb.ShowDialog();

			// Index 1 is the second button, Cancel, so the form stays. Any other result, such as
			// Continue, cleans up and goes back.
			if (kmb.ButtonPressed == 1)
				return;

			PrepareToNavigate();
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			// Cleanup runs only when the base start-over proceeds. A false result keeps the form,
			// the handlers and the dialog as they are.
			if (base.HandleStartOver() == true)
			{
				PrepareToNavigate();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Both timeout paths leave the form, so each calls PrepareToNavigate before the base
		/// handling.
		/// </summary>
		public override void TimeoutDialogTimedOut()
		{
			PrepareToNavigate();
			base.TimeoutDialogTimedOut();
		}

		public override void TimeoutDialogStartOver()
		{
			PrepareToNavigate();
			base.TimeoutDialogStartOver();
		}

		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// KioskViewActivated
		/// </summary>
		public void KioskViewActivated()
		{
			// EnteringForm runs before any controller state is read, so the visibility, quantity
			// and selection values below reflect the entry.
			MyController.EnteringForm();
			labChangeLayout.Visible = changeLayout.Visible = this.MyController.IsChangeLayoutVisible;
			_qty = this.MyController.ProductQty;
			// These subscriptions are removed only in PrepareToNavigate, so every exit must call
			// it before the form is activated again.
			this.MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
			this.MyController.ProductReady += new ProductReadyHandler(MyController_ProductReady);


			// A SelectedPic of 0 or 1 disables both preview arrows, and any value of 2 or more
			// enables both. For example, the dummy returns 2, so both are enabled.
			if (this.MyController.SelectedPic <= 1)
			{
				this.preArrow.Enabled = false;
				this.nextArrow.Enabled = false;
			}
			else
			{
				this.preArrow.Enabled = true;
				this.nextArrow.Enabled = true;
			}
			// Each request sets ViewBusy, and the matching ready handler clears it.
			ShowPreviewImage();
			ShowProductImage();

			labelOrderTotal.Visible = this.MyController.ShowPricing;
			fieldOrderTotal.Visible = this.MyController.ShowPricing;
			UpdateFields();
			PlayAudio();
		}

		private void button1_Click(object sender, EventArgs e)
		{

		}

		private void preArrow_Click(object sender, EventArgs e)
		{
			this.MyController.preArrowClicked();
			ShowPreviewImage();
		}

		private void nextArrow_Click(object sender, EventArgs e)
		{
			this.MyController.nextArrowClicked();
			ShowPreviewImage();
		}

		/// <summary>
		/// The controller call leaves this form, so handlers and the wait dialog are cleared first.
		/// </summary>
		private void moreEdits_Click(object sender, EventArgs e)
		{
			PrepareToNavigate();
			this.MyController.moreEditsClicked();
		}

		/// <summary>
		/// Rotate, restore, and the preview arrows change only the selected picture, so they
		/// refresh only the preview viewer.
		/// </summary>
		private void restoreOrig_Click(object sender, EventArgs e)
		{
			this.MyController.restoreOrigClicked();
			ShowPreviewImage();
		}

		private void rotatePic_Click(object sender, EventArgs e)
		{
			this.MyController.rotatePicClicked();
			ShowPreviewImage();
		}

		private void ShowPreviewImage()
		{
			try
			{
				ViewBusy = true;

				// Passes the larger side of the preview viewer. At the designed 183 by 183 the
				// request is 183, so the controller renders with its greatest side at 183 and
				// keeps the aspect ratio.
				int dim = axImxViewPre.Width > axImxViewPre.Height ? axImxViewPre.Width : axImxViewPre.Height;
				this.MyController.NeedPreviewImage(dim);
			}
			catch (Exception ex)
			{
				_logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayout.ShowPreviewImage() : {0}.", ex.Message);
			}
		}

		private void MyController_PreviewReady(System.Drawing.Image img)
		{
			// The controller may raise the event on another thread. Invoke reruns this handler
			// synchronously on the UI thread, and the return stops the body from running twice.
			if (InvokeRequired)
			{
				Invoke(new PreviewReadyHandler(MyController_PreviewReady), new object[] { img });
				return;
			}
			axImxViewPre.PreRenderedImageSource = img;
			axImxViewPre.Show();
			ViewBusy = false;
		}

		private void MyController_ProductReady(System.Drawing.Image img)
		{
			if (InvokeRequired)
			{
				Invoke(new ProductReadyHandler(MyController_ProductReady), new object[] { img });
				return;
			}
			axImxViewLayout.PreRenderedImageSource = img;
			axImxViewLayout.Show();
			// Only the product path opens the wait dialog, so only this path closes it, after the
			// timer delay rather than at once.
			StopPleaseWaitDialog();
			ViewBusy = false;
		}

		private void ShowProductImage()
		{
			try
			{
				// Opens the wait dialog with the "Dialog.PleaseWait" text before the request. If
				// the dialog already exists, it is reused.
				MyPleaseWaitDialog = "Dialog.PleaseWait";
				ViewBusy = true;

				this.MyController.NeedProductImage(axImxViewLayout.Width, axImxViewLayout.Height);
			}
			catch (Exception ex)
			{
				_logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayout.ShowProductImage() : {0}.", ex.Message);
			}
		}

		private void upArrow_Click(object sender, EventArgs e)
		{
			// At the limit the value stays unchanged but is still written back and redrawn. With a
			// limit of 10, a _qty of 10 stays 10 and the up arrow remains disabled.
			if (this._qty < this.MyController.GetMaxCopyLimit())
			{
				this._qty += 1;
			}
			this.MyController.ProductQty = this._qty;
			UpdateFields();
		}

		private void downArrow_Click(object sender, EventArgs e)
		{
			// The floor is 1, so a _qty of 1 stays 1.
			if (this._qty > 1)
			{
				this._qty -= 1;
			}
			this.MyController.ProductQty = this._qty;
			UpdateFields();
		}

		private void UpdateFields()
		{
			UpdateQuantityControl();
			// The total is read after ProductQty has been written, so it comes from the
			// controller's state after the quantity change.
			fieldOrderTotal.Text = this.MyController.OrderTotalPrice;
		}

		private void UpdateQuantityControl()
		{
			qty.Text = this._qty.ToString();
			// The >= and <= tests disable each arrow at its bound. With a limit of 10 and a _qty
			// of 1, down is disabled and up is enabled. With a _qty of 10, the reverse applies.
			if (this._qty >= this.MyController.GetMaxCopyLimit())
			{
				upArrow.Enabled = false;
			}
			else
			{
				upArrow.Enabled = true;
			}
			if (this._qty <= 1)
			{
				downArrow.Enabled = false;
			}
			else
			{
				downArrow.Enabled = true;
			}


		}

        private void changeLayout_Click(object sender, EventArgs e)
        {           
            // Confirmation is asked only when at least one hole holds a picture. An all-empty
            // layout changes with no prompt.
            if (!MyController.IsAllHoleEmpty())
            {
                KioskMessageBox msgBox = new KioskMessageBox();

                //
                // Set the messages
                //
                msgBox.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
                msgBox.LabelDatabaseKeys = "Common.Yes,Common.No";
                // After 30 seconds the box presses index 1, No, so an unattended kiosk keeps the
                // current layout.
                msgBox.AutoDismissSeconds = 30;
                msgBox.AutoDismissButtonIndex = 1;
                msgBox.MessageDatabaseKey = "FormComboLayout.LoseChangesWarning";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

                //
                // Show the dialog box
                //
                msgBox.Owner = this;
                msgBox.ShowDialog();
                if (msgBox.ButtonPressed == 1)                
                    return;
                            
            }

			// Changing layout leaves this form, so cleanup comes before the controller call.
			PrepareToNavigate();
			this.MyController.changeLayout();
		}

		private void removePic_Click(object sender, EventArgs e)
		{
			// Removing or filling affects the layout, so only the product image is requested
			// again.
			this.MyController.removePic();
			ShowProductImage();
		}

		private void button2_Click(object sender, EventArgs e)
		{

		}

		private void axImxViewLayout_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_processingMouseUp)
				return;
			_processingMouseUp = true;
			// Show the wait cursor while the click is processed
			Cursor oldCursor = Cursor.Current;
			Cursor = Cursors.WaitCursor;

			// The product image is requested again only when the controller returns true for the
			// click at (e.X, e.Y) within a view of the given size.
			if(this.MyController.ClickImxView(axImxViewLayout.Width, axImxViewLayout.Height, e.X, e.Y))
			{
				ShowProductImage();
			}

			// Restores the cursor saved before the call and clears the guard so the next click is
			// handled.
			Cursor = oldCursor;
			_processingMouseUp = false;

		}
		private void btnFillAll_Click(object sender, EventArgs e)
		{
			this.MyController.fillEmptyHoles();
			ShowProductImage();
		}

		private void fillHoles_Click(object sender, EventArgs e)
		{
			this.MyController.fillEmptyHoles();
			ShowProductImage();
		}

		#endregion

		#region PleaseWaitBox

		/// <summary>
		/// MyPleaseWaitDialog - Set the display text key to show the please wait dialog.
		/// Set to null to hide the dialog.
		/// </summary>
		private string MyPleaseWaitDialog
		{
			set
			{
				// A non-null key shows the dialog, creating it only on first use. Update paints it
				// at once, before the request that follows. Null hides and disposes the dialog,
				// and does nothing if none exists.
				if (value != null)
				{
					if (_pleaseWaitBox == null)
						_pleaseWaitBox = new PleaseWaitDialog();
					_pleaseWaitBox.SetLabelText(value);
					_pleaseWaitBox.SetLabelFontCategory(TextCategory.Visible);
					_pleaseWaitBox.Visible = true;
					_pleaseWaitBox.Update();
				}
				else
				{
					if (_pleaseWaitBox != null)
					{
						_pleaseWaitBox.Visible = false;
						_pleaseWaitBox.Dispose();
						_pleaseWaitBox = null;
					}

				}
			}
		}

		private void StopPleaseWaitDialog()
		{
			// The timer is created and hooked only once. Stop before setting the interval restarts
			// the 600 ms countdown, so repeated calls push the close back. The tick then runs the
			// full cleanup, which also disposes this timer.
			if (_pleaseWaitTimer == null)
			{
				_pleaseWaitTimer = new Timer();
				_pleaseWaitTimer.Tick += new EventHandler(StopThePleaseWaitDialog);
			}
			_pleaseWaitTimer.Stop();
			_pleaseWaitTimer.Interval = 600;
			_pleaseWaitTimer.Start();
		}

		private void StopThePleaseWaitDialog(object sender, EventArgs e)
		{
			CleanUpPleaseWaitDialog();
		}
		#endregion  PleaseWaitBox

		#region Utilities
		/// <summary>
		/// Prepare the view to navigate to the next/previous form.
		/// </summary>
		private void PrepareToNavigate()
		{
			// A new delegate for the same method and target compares equal to the one added in
			// KioskViewActivated, so these lines remove that subscription.
			this.MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
			this.MyController.ProductReady -= new ProductReadyHandler(MyController_ProductReady);
			CleanUpPleaseWaitDialog();
		}

		private void CleanUpPleaseWaitDialog()
		{
			try
			{
				// The timer is unhooked and disposed before the dialog, so a pending tick cannot
				// run cleanup again. Exceptions from either step are logged and not rethrown, so
				// navigation continues.
				if (_pleaseWaitTimer != null)
				{
					_pleaseWaitTimer.Tick -= new EventHandler(StopThePleaseWaitDialog);
					_pleaseWaitTimer.Stop();
					_pleaseWaitTimer.Dispose();
					_pleaseWaitTimer = null;
				}
				MyPleaseWaitDialog = null;
			}
			catch (Exception ex)
			{
				_logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Exception occurred in FormComboLayout.CleanUpPleaseWaitDialog() : {0}.", ex.Message);
			}
		}
		#endregion

		#region IKioskActionSettings 成员

		/// <summary>
		/// The action button is always visible and shows the Done graphic and text keys.
		/// HandleAction decides whether pressing it leaves the form.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Done";
			}
		}

		#endregion
	}
}
