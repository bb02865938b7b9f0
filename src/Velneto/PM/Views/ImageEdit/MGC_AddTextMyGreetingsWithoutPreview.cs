/*
 * Drives text entry for a greeting screen without a preview, keeping the caption in the shared
 * State under the "textWritables" key. Whether a new edit starts is derived from whether that key
 * exists yet, and justification is always centered.
 */
using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.PM.AppObjects;
using System.Windows.Forms;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Config;
namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormEditAddTextMyGreetingsWithoutPreviewController.
	/// </summary>
	public class FormEditAddTextMyGreetingsWithoutPreviewController : FormEditAddTextController, FormEditAddTextMyGreetingsWithoutPreview.IController
	{
        #region member variables

        private LoggingHelper _logger;
        private bool _startNewTextEdit;
        #endregion

        #region constructor
        public FormEditAddTextMyGreetingsWithoutPreviewController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormEditAddTextMyGreetingsWithoutPreviewController");
        }
        #endregion

        #region properties
        public override string Caption
        {
            get
            {
                try
                {
                    // The "as" cast yields null, not an exception, when the stored value is
                    // missing or not a string; only a failing State lookup reaches the catch and
                    // gives an empty string.
                    return State["textWritables"] as string;
                }
                catch (Exception e)
                {
                    _logger.LogErr("Error getting the caption from the state, setting to an empty string" + e.ToString());
                    return "";
                }
            }
            set
            {
                // A null value never clears or overwrites a stored caption; only a non-null value
                // replaces it.
                if (value == null)
                {
                    if (State.Contains("textWritables") == true)
                    {
                        return;
                    }
                }
                else
                {
                    State["textWritables"] = value;
                }
            }
        }

        public override bool StartNewTextEdit
        {
            get
            {
                // The getter recomputes the flag from State on every read, so a value passed to
                // the setter holds only until the next get.
                if (State.Contains("textWritables") == true)
                {
                    _startNewTextEdit = false;
                } 
                else
               {
                    // With no caption stored yet, the inherited selection start is reset to 0 so
                    // typing begins at the start of the text.
                    textBoxSelectionStart = 0;
                    _startNewTextEdit = true;
                }

                return _startNewTextEdit;
            }
            set
            {
                _startNewTextEdit = value;
            }
        }

        public override IEditParameter Justification
        {
            get 
            {
                // A new centered justification is built on each read, and the setter discards its
                // value.
                IEditParameter p = new TextJustification(TextBoxTextHorizontalAlignment.Center.ToString());
                return p;
            }
            set { }
        }

        #endregion

        #region methods
        /// <summary>
        /// Overrides with no body, so neither begin nor end (with or without commit) calls into the
        /// base class here.
        /// </summary>
        public override void BeginEditing()
        {
        }

        public override void EndEditing(bool commit)
        {
        }

        #endregion

    }
}
