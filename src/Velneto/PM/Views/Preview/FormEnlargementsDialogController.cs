/*
 * Supplies the enlargement-upsell dialog with data and acts on its buttons. The constructor takes
 * the task's shared session-state table. Each of the three press handlers records in that table
 * that the upsell was shown, so InitializeKioskFormView suppresses the dialog afterwards.
 * EnteringForm caches the enlargement media type. The enabled check and the favorite-size lookups
 * then pass that type to BatchConfigurationHelper with the optional output-immediacy and
 * destination values. Picking a favorite size adds an enlargement to the current batch and makes
 * it the edit target before navigating.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.OnlineHelp;
using kFactory = Velneto.RetailPlatform.BusinessObjects.BOFactory;
using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.Views.Preview
{
	public class FormEnlargementsDialogController : KioskFormController, FormEnlargementsDialog.IController
	{
    #region Constructors
		public FormEnlargementsDialogController(Navigator navigator)
			: base(navigator)
		{
            _logger = new LoggingHelper("FormBatchCustomSelect2Controller");
            _batchConfiguration = new BatchConfigurationHelper();
            // The session-state table belongs to the task session, so flags written here outlive
            // this controller and this form.
            var taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            this._sessionState = taskSession.GetBusinessObject("session-state") as Hashtable;
		}
	#endregion

	#region abstract members Implementation

        public ViewChange InitializeKioskFormView()
        {
            // If the upsell was already shown or enlargements are preset, suppress the view
            if (_sessionState.Contains("active-upsell-displayed") || State.Contains("SelectDefaultEnlargement") || State.Contains("FormBatchXX.OverrideEnlargements"))
            {
                return ViewChange.SuppressView;
            }
            return ViewChange.Normal;
        }


		/// <summary>
		/// Some Kiosk forms may have a configurable message to display
		/// </summary>
		public string[] GetMessageArgs()
		{
			// Null tells the form to keep the message key unchanged.
			return null;
		}

        public virtual void FavoriteSizePressed(String productID)
        {
            _sessionState["active-upsell-displayed"] = true;
            // Adds the enlargement before navigating, so the next view finds it already selected.
            AddEnlargement(productID);
            Navigate("sizePicked");
        }

		public virtual void ContinuePressed(ViewSettings settings)
		{			    
            _sessionState["active-upsell-displayed"] = true;
            // The destination comes from the view's ContinueButtonNavigation attribute; a missing
            // attribute yields the empty default.
            var continuePressedNav = settings.Navigator.GetAttribute("ContinueButtonNavigation", "");

            this.Navigate(continuePressedNav);
		}

		public virtual void ShowMePressed()
		{		
            _sessionState["active-upsell-displayed"] = true;

            Navigate("showMe");
		}

		public virtual Boolean EnlargementsEnabled
		{
			get 
			{
				String outputImmediacy = GetOutputImmediacy();
				String destination = GetDestination();
				// Uses _enlargementMediaType, which is null until EnteringForm has run.
				return _batchConfiguration.GetEnlargementsAreEnabled(_enlargementMediaType, outputImmediacy, destination);
			}
		}

		public virtual Boolean EnlargementsUpsellEnabled
		{
			get
			{
				return true;
			}
		}

        public virtual String FavoriteSize1
        {
            get
            {
                String outputImmediacy = GetOutputImmediacy();
                String destination = GetDestination();
                return _batchConfiguration.GetFavoriteSize1(_enlargementMediaType, outputImmediacy, destination);
            }
        }

        public virtual String FavoriteSize2
        {
            get
            {
                String outputImmediacy = GetOutputImmediacy();
                String destination = GetDestination();
                return _batchConfiguration.GetFavoriteSize2(_enlargementMediaType, outputImmediacy, destination);
            }
        }

        public virtual void EnteringForm()
        {
            // Set local variables to avoid repeated lookups.

            _mediaType = State["media-type"].ToString();

            // Maps the session's media type to the type used for enlargement lookups; State must
            // hold "media-type" here.
            _enlargementMediaType = _batchConfiguration.GetEnlargementsMediaType(_mediaType);
        }

		/// <summary>
		/// Returns an Image that is at most maxDimension in size.
		/// </summary>
        public virtual Image GetThumbnailImage(int maxDimension)
        {
            // The image comes from the "image-to-upsell" state value; a missing or non-renderable
            // value throws, and the form catches and logs it.
            IRenderable renderable = State["image-to-upsell"] as IRenderable;
            if (renderable == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }
            // MaxSide scales the image so its longer side equals maxDimension.
            RenderRequest request = new RenderRequest(
                "FormEnlargementsDialogController",
                renderable,
                null,
                (uint)maxDimension,
                ImageSize.MaxSide
             );

            Image renderedImage = null;
            // AddAndWait blocks until rendering ends. When it returns false, any image it set is
            // disposed and an exception is thrown, so a caller gets either an image or an
            // exception.
            bool success = !RenderThread.Queue.AddAndWait(request, out renderedImage);
            if (success)
            {
                if (renderedImage != null)
                {
                    renderedImage.Dispose();
                }
                renderedImage = null;
                throw new Exception("Error during synchronous render preview image.");
            }
            return renderedImage;
        }

        protected virtual void AddEnlargement(String productID)
        {
            BatchInformation batchInformation = State["context-batch-info"] as BatchInformation;

            // The enlargement is added relative to the currently selected item, and the returned
            // index becomes the new selection.
            Int32 index = batchInformation.AddEnlargement(batchInformation.SelectedIndex, productID);

            batchInformation.SelectedIndex = index;

            // The new entry's first product item, and its data supplier, become the item and image
            // for editing.
            State["image-to-edit"] = batchInformation[index].GetProductItems()[0].ItemDataSupplier;
            State["item-to-edit"] = batchInformation[index].GetProductItems()[0];
        }

        private String GetOutputImmediacy()
        {
            String outputImmediacy = null;
            // Returns null when the key is absent or the value is not a string; the destination
            // lookup below follows the same rule.
            if (State.Contains("output-immediacy"))
            {
                outputImmediacy = State["output-immediacy"] as String;
            }
            return outputImmediacy;
        }

        private String GetDestination()
        {
            String destination = null;
            if (State.Contains("btc-destination"))
            {
                destination = State["btc-destination"] as String;
            }
            return destination;
        }
		#endregion

		#region private data members
        #region Fields
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private BatchConfigurationHelper _batchConfiguration;
        private String _mediaType;
        /// <summary>
        /// Set by EnteringForm and read by every configuration lookup.
        /// </summary>
        private String _enlargementMediaType;
        private Hashtable _sessionState;        
        #endregion
		#endregion
	}
}
