/*
 * Wraps an opt-in checkbox and a terms button in one strip. The checkbox state is read and set
 * through the button's highlight, and a click on the terms button is passed on as
 * TermsButtonClicked, with this control as sender.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Keyboards
{
    public partial class EmailOptInAndTermsUserControl : UserControl
    {
        public event EventHandler TermsButtonClicked;   // raiseTermsButtonClicked

        #region Constructor

        public EmailOptInAndTermsUserControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Uses Hilighted, not Checked; the designer sets ButtonClickTogglesHighlight, so each
        /// click on the checkbox flips the value this returns.
        /// </summary>
        public Boolean IsOptInChecked
        {
            get
            {
                return this.optInCheckbox.Hilighted;
            }
            set
            {
                this.optInCheckbox.Hilighted = value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the TermsButtonClicked event
        /// </summary>
        private void RaiseTermsBttonClicked()
        {
            // With no subscribers the click is dropped; subscribers receive null event arguments,
            // not EventArgs.Empty.
            if (TermsButtonClicked != null)
                TermsButtonClicked(this, null);
        }
        #endregion

        #region Event Handlers
        private void termsButton_Click(object sender, EventArgs e)
        {
            this.RaiseTermsBttonClicked();
        }

        #endregion

        //run-time settings for the control to observe
        #region "Run-time settings"
        public string OptInCheckboxTextKey
        {
            get
            {
                return optInCheckbox.TextDatabaseKey;
            }
            set
            {
                // Takes a text database key, like the designer's default, rather than literal
                // display text.
                optInCheckbox.TextDatabaseKey = value;
            }
        }

        public Boolean TermsButtonVisible
        {
            get
            {
                return termsButton.Visible;
            }
            set
            {
                termsButton.Visible = value;
            }
        }
        #endregion

        #region Controls NON-run-time settings

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    // Unhooks the designer's Click handler before the container is disposed, and
                    // only when a container exists.
                    termsButton.Click -= new EventHandler(termsButton_Click);
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
