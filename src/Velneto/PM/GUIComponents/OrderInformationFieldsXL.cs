/*
 * Shows order figures as pairs of localized labels and text fields laid over a background panel
 * that fills the control. InitializeComponent creates and places every child control. Each string
 * property keeps its value in a backing field and copies it into the matching text field. Each
 * visibility property shows or hides its label and field together. The prints-remaining and
 * max-selectable pairs start hidden and share screen positions with the total-pictures and
 * prints-ordered pairs, so turning either one on moves the pair it would cover. The background is
 * added to Controls last, which puts it behind the other controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Default order information panel.
	/// </summary>
	public class OrderInformationFieldsXL : KioskUserControlBase
	{
		/// <summary>
		/// Starts false to match the designer, which hides fieldPrintsRemaining and
		/// labelPrintsRemaining.
		/// </summary>
		private bool _printsRemainingVisible = false;
		/// <summary>
		/// Starts false to match the hidden fieldMaxSelectable and labelMaxSelectable.
		/// </summary>
		private bool _maxSelectableVisible = false;

		/// <summary>
		/// Nothing in this class assigns it, so Dispose only releases it when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;



		#region Contructors

		/// <summary>
		/// Constructor of the form.
		/// </summary>
        public OrderInformationFieldsXL()
		{
			// Must run before any property setter is used, because every setter dereferences the
			// child controls created here.
			InitializeComponent();			
		}

		#endregion

		#region Methods

		/// <summary>
		/// Releases the resources being used by the form.
		/// </summary>
		/// <param name="disposing"> to dispose or not. </param>
		protected override void Dispose( bool disposing )
		{
			// Managed members are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if( components != null)
                {
                    components.Dispose();
                }
			}
			// The base Control.Dispose also disposes the child controls added to Controls.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.fieldOrderTotal = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.fieldPrintsOrdered = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.fieldTotalPictures = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.fieldPrintsRemaining = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelPrintsOrdered = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelOrderTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelTotalPictures = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrintsRemaining = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.background = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.labelMaxSelectable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fieldMaxSelectable = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // fieldOrderTotal
            // 
            this.fieldOrderTotal.CaretBackgroundColor = System.Drawing.Color.White;
            this.fieldOrderTotal.CaretColor = System.Drawing.Color.Black;
            this.fieldOrderTotal.CaretHeight = 20;
            this.fieldOrderTotal.CaretPosition = 0;
            this.fieldOrderTotal.CaretWidth = 2;
            this.fieldOrderTotal.DatabaseKey = "Common.OrderBoxLarge";
            this.fieldOrderTotal.ForeColor = System.Drawing.Color.White;
            this.fieldOrderTotal.Location = new System.Drawing.Point(247, 51);
            this.fieldOrderTotal.Name = "fieldOrderTotal";
            this.fieldOrderTotal.Size = new System.Drawing.Size(134, 27);
            this.fieldOrderTotal.SpaceWidth = 6;
            this.fieldOrderTotal.TabIndex = 1;
            this.fieldOrderTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldOrderTotal.TextAlignLocked = false;
            this.fieldOrderTotal.TextColorKey = "Common.Color.Blue";
            this.fieldOrderTotal.TextDatabaseKey = null;
            this.fieldOrderTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.fieldOrderTotal.TextMargin = 5;
            this.fieldOrderTotal.TextOpacity = ((short)(255));
            this.fieldOrderTotal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldOrderTotal.TextUseParentText = true;
            // 
            // fieldPrintsOrdered
            // 
            this.fieldPrintsOrdered.CaretBackgroundColor = System.Drawing.Color.White;
            this.fieldPrintsOrdered.CaretColor = System.Drawing.Color.Black;
            this.fieldPrintsOrdered.CaretHeight = 20;
            this.fieldPrintsOrdered.CaretPosition = 0;
            this.fieldPrintsOrdered.CaretWidth = 2;
            this.fieldPrintsOrdered.DatabaseKey = "Common.OrderBoxLarge";
            this.fieldPrintsOrdered.ForeColor = System.Drawing.Color.White;
            this.fieldPrintsOrdered.Location = new System.Drawing.Point(31, 51);
            this.fieldPrintsOrdered.Name = "fieldPrintsOrdered";
            this.fieldPrintsOrdered.Size = new System.Drawing.Size(134, 27);
            this.fieldPrintsOrdered.SpaceWidth = 6;
            this.fieldPrintsOrdered.TabIndex = 2;
            this.fieldPrintsOrdered.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldPrintsOrdered.TextAlignLocked = false;
            this.fieldPrintsOrdered.TextColorKey = "Common.Color.Blue";
            this.fieldPrintsOrdered.TextDatabaseKey = null;
            this.fieldPrintsOrdered.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.fieldPrintsOrdered.TextMargin = 5;
            this.fieldPrintsOrdered.TextOpacity = ((short)(255));
            this.fieldPrintsOrdered.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldPrintsOrdered.TextUseParentText = true;
            // 
            // fieldTotalPictures
            // 
            this.fieldTotalPictures.CaretBackgroundColor = System.Drawing.Color.White;
            this.fieldTotalPictures.CaretColor = System.Drawing.Color.Black;
            this.fieldTotalPictures.CaretHeight = 20;
            this.fieldTotalPictures.CaretPosition = 0;
            this.fieldTotalPictures.CaretWidth = 2;
            this.fieldTotalPictures.DatabaseKey = "Common.OrderBoxLarge";
            this.fieldTotalPictures.ForeColor = System.Drawing.Color.White;
            this.fieldTotalPictures.Location = new System.Drawing.Point(31, 133);
            this.fieldTotalPictures.Name = "fieldTotalPictures";
            this.fieldTotalPictures.Size = new System.Drawing.Size(134, 27);
            this.fieldTotalPictures.SpaceWidth = 6;
            this.fieldTotalPictures.TabIndex = 3;
            this.fieldTotalPictures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldTotalPictures.TextAlignLocked = false;
            this.fieldTotalPictures.TextColorKey = "Common.Color.Blue";
            this.fieldTotalPictures.TextDatabaseKey = null;
            this.fieldTotalPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.fieldTotalPictures.TextMargin = 5;
            this.fieldTotalPictures.TextOpacity = ((short)(255));
            this.fieldTotalPictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldTotalPictures.TextUseParentText = true;
            // 
            // fieldPrintsRemaining
            // 
            this.fieldPrintsRemaining.CaretBackgroundColor = System.Drawing.Color.White;
            this.fieldPrintsRemaining.CaretColor = System.Drawing.Color.Black;
            this.fieldPrintsRemaining.CaretHeight = 20;
            this.fieldPrintsRemaining.CaretPosition = 0;
            this.fieldPrintsRemaining.CaretWidth = 2;
            this.fieldPrintsRemaining.DatabaseKey = "Common.OrderBoxLarge";
            this.fieldPrintsRemaining.ForeColor = System.Drawing.Color.White;
            this.fieldPrintsRemaining.Location = new System.Drawing.Point(31, 133);
            this.fieldPrintsRemaining.Name = "fieldPrintsRemaining";
            this.fieldPrintsRemaining.Size = new System.Drawing.Size(134, 27);
            this.fieldPrintsRemaining.SpaceWidth = 6;
            this.fieldPrintsRemaining.TabIndex = 3;
            this.fieldPrintsRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldPrintsRemaining.TextAlignLocked = false;
            this.fieldPrintsRemaining.TextColorKey = "Common.Color.Blue";
            this.fieldPrintsRemaining.TextDatabaseKey = null;
            this.fieldPrintsRemaining.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.fieldPrintsRemaining.TextMargin = 5;
            this.fieldPrintsRemaining.TextOpacity = ((short)(255));
            this.fieldPrintsRemaining.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldPrintsRemaining.TextUseParentText = true;
            this.fieldPrintsRemaining.Visible = false;
            // 
            // labelPrintsOrdered
            // 
            this.labelPrintsOrdered.DatabaseKey = "OrderInformation.PrintsOrdered";
            this.labelPrintsOrdered.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPrintsOrdered.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelPrintsOrdered.ForeColor = System.Drawing.Color.White;
            this.labelPrintsOrdered.IdentifierForControl = null;
            this.labelPrintsOrdered.Location = new System.Drawing.Point(6, 3);
            this.labelPrintsOrdered.Name = "labelPrintsOrdered";
            this.labelPrintsOrdered.Size = new System.Drawing.Size(185, 45);
            this.labelPrintsOrdered.StaticContentControl = true;
            this.labelPrintsOrdered.TabIndex = 4;
            this.labelPrintsOrdered.Text = "transparentLabel1";
            this.labelPrintsOrdered.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelPrintsOrdered.TextAlignLocked = false;
            this.labelPrintsOrdered.TextColorKey = "Dialog.ButtonText";
            this.labelPrintsOrdered.TextDatabaseKey = "OrderInformation.PrintsOrdered";
            this.labelPrintsOrdered.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelPrintsOrdered.TextMargin = 0;
            this.labelPrintsOrdered.TextOpacity = ((short)(255));
            this.labelPrintsOrdered.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintsOrdered.TextUseParentText = true;
            this.labelPrintsOrdered.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelOrderTotal
            // 
            this.labelOrderTotal.DatabaseKey = "OrderInformation.OrderTotal";
            this.labelOrderTotal.Font = new System.Drawing.Font("Arial", 10F);
            this.labelOrderTotal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelOrderTotal.ForeColor = System.Drawing.Color.White;
            this.labelOrderTotal.IdentifierForControl = null;
            this.labelOrderTotal.Location = new System.Drawing.Point(222, 3);
            this.labelOrderTotal.Name = "labelOrderTotal";
            this.labelOrderTotal.Size = new System.Drawing.Size(185, 45);
            this.labelOrderTotal.StaticContentControl = true;
            this.labelOrderTotal.TabIndex = 5;
            this.labelOrderTotal.Text = "transparentLabel1";
            this.labelOrderTotal.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelOrderTotal.TextAlignLocked = false;
            this.labelOrderTotal.TextColorKey = "Dialog.ButtonText";
            this.labelOrderTotal.TextDatabaseKey = "OrderInformation.OrderTotal";
            this.labelOrderTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelOrderTotal.TextMargin = 0;
            this.labelOrderTotal.TextOpacity = ((short)(255));
            this.labelOrderTotal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelOrderTotal.TextUseParentText = true;
            this.labelOrderTotal.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelTotalPictures
            // 
            this.labelTotalPictures.DatabaseKey = "OrderInformation.TotalPictures";
            this.labelTotalPictures.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTotalPictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelTotalPictures.ForeColor = System.Drawing.Color.White;
            this.labelTotalPictures.IdentifierForControl = null;
            this.labelTotalPictures.Location = new System.Drawing.Point(6, 85);
            this.labelTotalPictures.Name = "labelTotalPictures";
            this.labelTotalPictures.Size = new System.Drawing.Size(185, 45);
            this.labelTotalPictures.StaticContentControl = true;
            this.labelTotalPictures.TabIndex = 6;
            this.labelTotalPictures.Text = "transparentLabel1";
            this.labelTotalPictures.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelTotalPictures.TextAlignLocked = false;
            this.labelTotalPictures.TextColorKey = "Dialog.ButtonText";
            this.labelTotalPictures.TextDatabaseKey = "OrderInformation.TotalPictures";
            this.labelTotalPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelTotalPictures.TextMargin = 0;
            this.labelTotalPictures.TextOpacity = ((short)(255));
            this.labelTotalPictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelTotalPictures.TextUseParentText = true;
            this.labelTotalPictures.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPrintsRemaining
            // 
            this.labelPrintsRemaining.DatabaseKey = "OrderInformation.PrintsRemaining";
            this.labelPrintsRemaining.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPrintsRemaining.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelPrintsRemaining.ForeColor = System.Drawing.Color.White;
            this.labelPrintsRemaining.IdentifierForControl = null;
            this.labelPrintsRemaining.Location = new System.Drawing.Point(31, 85);
            this.labelPrintsRemaining.Name = "labelPrintsRemaining";
            this.labelPrintsRemaining.Size = new System.Drawing.Size(138, 45);
            this.labelPrintsRemaining.StaticContentControl = true;
            this.labelPrintsRemaining.TabIndex = 6;
            this.labelPrintsRemaining.Text = "transparentLabel1";
            this.labelPrintsRemaining.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelPrintsRemaining.TextAlignLocked = false;
            this.labelPrintsRemaining.TextColorKey = "Dialog.ButtonText";
            this.labelPrintsRemaining.TextDatabaseKey = "OrderInformation.PrintsRemaining";
            this.labelPrintsRemaining.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelPrintsRemaining.TextMargin = 0;
            this.labelPrintsRemaining.TextOpacity = ((short)(255));
            this.labelPrintsRemaining.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintsRemaining.TextUseParentText = true;
            this.labelPrintsRemaining.Trimming = System.Drawing.StringTrimming.Word;
            this.labelPrintsRemaining.Visible = false;
            // 
            // background
            // 
            this.background.BorderColor = System.Drawing.Color.Yellow;
            this.background.BorderRoundedPercent = 0;
            this.background.BorderVisible = false;
            this.background.BorderWidth = 3F;
            this.background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.background.IdentifierForControl = null;
            this.background.LocalizedCoordsLanguage = "";
            this.background.Location = new System.Drawing.Point(0, 0);
            this.background.MaximumSize = new System.Drawing.Size(500, 200);
            this.background.Name = "background";
            this.background.Size = new System.Drawing.Size(421, 175);
            this.background.StaticContentControl = true;
            this.background.TabIndex = 7;
            // 
            // labelMaxSelectable
            // 
            this.labelMaxSelectable.DatabaseKey = "OrderInformation.MaxSelectable";
            this.labelMaxSelectable.Font = new System.Drawing.Font("Arial", 10F);
            this.labelMaxSelectable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelMaxSelectable.ForeColor = System.Drawing.Color.White;
            this.labelMaxSelectable.IdentifierForControl = null;
            this.labelMaxSelectable.Location = new System.Drawing.Point(28, 4);
            this.labelMaxSelectable.Name = "labelMaxSelectable";
            this.labelMaxSelectable.Size = new System.Drawing.Size(138, 45);
            this.labelMaxSelectable.StaticContentControl = true;
            this.labelMaxSelectable.TabIndex = 9;
            this.labelMaxSelectable.Text = "transparentLabel1";
            this.labelMaxSelectable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelMaxSelectable.TextAlignLocked = false;
            this.labelMaxSelectable.TextColorKey = "Dialog.ButtonText";
            this.labelMaxSelectable.TextDatabaseKey = "OrderInformation.MaxSelectable";
            this.labelMaxSelectable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.labelMaxSelectable.TextMargin = 0;
            this.labelMaxSelectable.TextOpacity = ((short)(255));
            this.labelMaxSelectable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelMaxSelectable.TextUseParentText = true;
            this.labelMaxSelectable.Trimming = System.Drawing.StringTrimming.Word;
            this.labelMaxSelectable.Visible = false;
            // 
            // fieldMaxSelectable
            // 
            this.fieldMaxSelectable.CaretBackgroundColor = System.Drawing.Color.White;
            this.fieldMaxSelectable.CaretColor = System.Drawing.Color.Black;
            this.fieldMaxSelectable.CaretHeight = 20;
            this.fieldMaxSelectable.CaretPosition = 0;
            this.fieldMaxSelectable.CaretWidth = 2;
            this.fieldMaxSelectable.DatabaseKey = "Common.OrderBoxLarge";
            this.fieldMaxSelectable.ForeColor = System.Drawing.Color.White;
            this.fieldMaxSelectable.Location = new System.Drawing.Point(31, 51);
            this.fieldMaxSelectable.Name = "fieldMaxSelectable";
            this.fieldMaxSelectable.Size = new System.Drawing.Size(134, 27);
            this.fieldMaxSelectable.SpaceWidth = 6;
            this.fieldMaxSelectable.TabIndex = 8;
            this.fieldMaxSelectable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldMaxSelectable.TextAlignLocked = false;
            this.fieldMaxSelectable.TextColorKey = "Common.Color.Blue";
            this.fieldMaxSelectable.TextDatabaseKey = null;
            this.fieldMaxSelectable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.fieldMaxSelectable.TextMargin = 5;
            this.fieldMaxSelectable.TextOpacity = ((short)(255));
            this.fieldMaxSelectable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldMaxSelectable.TextUseParentText = true;
            this.fieldMaxSelectable.Visible = false;
            // 
            // OrderInformationFieldsXL
            // 
            this.Controls.Add(this.labelTotalPictures);
            this.Controls.Add(this.labelOrderTotal);
            this.Controls.Add(this.labelPrintsOrdered);
            this.Controls.Add(this.labelPrintsRemaining);
            this.Controls.Add(this.labelMaxSelectable);
            this.Controls.Add(this.fieldTotalPictures);
            this.Controls.Add(this.fieldPrintsOrdered);
            this.Controls.Add(this.fieldOrderTotal);
            this.Controls.Add(this.fieldPrintsRemaining);
            this.Controls.Add(this.fieldMaxSelectable);
            this.Controls.Add(this.background);
            this.Name = "OrderInformationFieldsXL";
            this.Size = new System.Drawing.Size(421, 175);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Get/set text in the Order Total field. Default is "".
		/// </summary>
		[Description("Text in the Total Pictures field.")]
		public string OrderTotal
		{
			get
			{
				// Returns the stored value, not fieldOrderTotal.Text, so text changed directly in
				// the field is not read back.
				return _orderTotal;
			}
			set
			{
				_orderTotal = value;
                fieldOrderTotal.Text = _orderTotal;
			}
		}

        /// <summary>
        /// Get/set visibility of the Order Total field. Default is true.
        /// </summary>
        [Description("Whether the Order Total field is visible or not.")]
        public bool OrderTotalVisible
        {
            get
            {
                return _orderTotalVisible;
            }
            set
            {
                _orderTotalVisible = value;
                // The field and its label always share one visibility flag.
                fieldOrderTotal.Visible = _orderTotalVisible;
                labelOrderTotal.Visible = _orderTotalVisible;
            }
        }

		/// <summary>
		/// Get/set text in the Total Pictures field. Default is "".
		/// </summary>
		[Description("Text to display in the Total Pictures field.")]
		public string TotalPictures
		{
			get
			{
				return _totalPictures;
			}
			set
			{
				_totalPictures = value;
                fieldTotalPictures.Text = _totalPictures;
			}
		}

        /// <summary>
        /// Get/set visibility of the Total Pictures field. Default is true.
        /// </summary>
        [Description("Whether the Total Pictures field is visible or not.")]
        public bool TotalPicturesVisible
        {
            get
            {
                return _totalPicturesVisible;
            }
            set
            {
                _totalPicturesVisible = value;
                fieldTotalPictures.Visible = _totalPicturesVisible;
                labelTotalPictures.Visible = _totalPicturesVisible;
            }
        }

		/// <summary>
		/// Get/set text in the Prints Ordered field. Default is "".
		/// </summary>
		[Description("Text to display in the Prints Ordered field.")]
		public string PrintsOrdered
		{
			get
			{
				return _printsOrdered;
			}
			set
			{
				_printsOrdered = value;
                fieldPrintsOrdered.Text = _printsOrdered;
			}
		}

        /// <summary>
        /// Get/set visibility of the Prints Ordered field. Default is true.
        /// </summary>
        [Description("Whether the Prints Ordered field is visible or not.")]
        public bool PrintsOrderedVisible
        {
            get
            {
                return _printsOrderedVisible;
            }
            set
            {
                _printsOrderedVisible = value;
                fieldPrintsOrdered.Visible = _printsOrderedVisible;
                labelPrintsOrdered.Visible = _printsOrderedVisible;
            }
        }

		/// <summary>
		/// Text set while the pair is hidden is kept and shows once PrintsRemainingVisible is set
		/// to true.
		/// </summary>
		public string PrintsRemaining
		{
			get
			{
				return _printsRemaining;
			}
			set
			{
				_printsRemaining = value;
				fieldPrintsRemaining.Text = _printsRemaining;
			}
		}

        public bool PrintsRemainingVisible
        {
            get
            {
                return _printsRemainingVisible;
            }
            set
            {
                _printsRemainingVisible = value;
                fieldPrintsRemaining.Visible = _printsRemainingVisible;
                labelPrintsRemaining.Visible = _printsRemainingVisible;

                // fieldPrintsRemaining sits at (31,133), the same point as fieldTotalPictures.
                // Turning it on moves the total-pictures field to (158,94) and its label to
                // (138,58). Setting it back to false does not move them back.
                if(_printsRemainingVisible)
                {
                    fieldTotalPictures.Location = new System.Drawing.Point(158, 94);
                    labelTotalPictures.Location = new System.Drawing.Point(138, 58);
                }
            }
         }

		public string MaxSelectable
		{
			get
			{
				return _maxSelectable;
			}
			set
			{
				_maxSelectable = value;
				fieldMaxSelectable.Text = _maxSelectable;
			}
		}

        /// <summary>
        /// Changes TextDatabaseKey, the key used for the label's text, while the setXxxLabel
        /// properties below change DatabaseKey.
        /// </summary>
        public string MaxSelectableLabelKey
        {
            get
            {
                return labelMaxSelectable.TextDatabaseKey;
            }
            set
            {
                labelMaxSelectable.TextDatabaseKey = value;
            }
        }

        public bool MaxSelectableVisible
        {
            get
            {
                return _maxSelectableVisible;
            }
            set
            {
                _maxSelectableVisible = value;
                fieldMaxSelectable.Visible = _maxSelectableVisible;
                labelMaxSelectable.Visible = _maxSelectableVisible;

                // fieldMaxSelectable sits at (31,51), where fieldPrintsOrdered is. Turning it on
                // moves the prints-ordered pair to the same (158,94)/(138,58) spots that
                // PrintsRemainingVisible uses for total pictures. With both flags on, the two
                // moved pairs share those coordinates.
                if(_maxSelectableVisible)
                {
                    fieldPrintsOrdered.Location = new System.Drawing.Point(158, 94);
                    labelPrintsOrdered.Location = new System.Drawing.Point(138, 58);
                }
            }
        }

        /// <summary>
        /// Sets only DatabaseKey. The designer gives labelPrintsOrdered the same value for
        /// DatabaseKey and TextDatabaseKey, and this leaves TextDatabaseKey unchanged.
        /// </summary>
        public string setPrintsOrderedLabel
        {
            get
            {
                return labelPrintsOrdered.DatabaseKey;
            }
            set
            {
                labelPrintsOrdered.DatabaseKey = value;
            }
        }

        /// <summary>
        /// Like setPrintsOrderedLabel, this writes only labelTotalPictures.DatabaseKey.
        /// </summary>
        public string setTotalPicturesLabel
        {
            get
            {
                return labelTotalPictures.DatabaseKey;
            }
            set
            {
                labelTotalPictures.DatabaseKey = value;
            }
        }

		#endregion

		#region Fields

        /// <summary>
        /// The backing strings start as "" so the getters return empty text, not null, until a
        /// caller assigns null.
        /// </summary>
        private string _orderTotal = "";
		private string _printsOrdered = "";
		private string _totalPictures = "";
        private string _printsRemaining = "";
		private string _maxSelectable = "";

        /// <summary>
        /// These start true to match the designer, which leaves these controls visible.
        /// </summary>
        private bool _orderTotalVisible = true;
		private bool _printsOrderedVisible = true;
        private bool _totalPicturesVisible = true;

        /// <summary>
        /// Created and positioned in InitializeComponent; the property setters write to them
        /// directly.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldOrderTotal;
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldPrintsOrdered;
		private Velneto.RetailPlatform.Gui.WinForm.TextField fieldTotalPictures;
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldPrintsRemaining;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrintsOrdered;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelOrderTotal;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelTotalPictures;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrintsRemaining;
        private TransparentPanel background;
        private TransparentLabel labelMaxSelectable;
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldMaxSelectable;

		#endregion
	}
}
