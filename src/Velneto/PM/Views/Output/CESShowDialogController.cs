/*
 * Controller for a dialog that ends the current order's movie creation job.
 * InitializeKioskFormView reads an optional movie creator from the task state and the current
 * order's id from the session. ThinkAndNavigate then ends that job and navigates via "continue".
 * InitializeKioskFormView must run first, because it sets both fields.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.RpMovieCreator;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Controller for a dialog that ends the current movie creation job when dismissed.
	/// </summary>
    public class CESShowDialogController : KioskFormController, FormDialog.IController
    {

        private IRpMovieCreator _movieCreator;
        private string _orderID;
		public CESShowDialogController(Navigator navigator) : base(navigator)
		{
		}

        public ViewChange InitializeKioskFormView()
        {
            try
            {
                // If the lookup throws, or the value is not an IRpMovieCreator, the field stays
                // null and ThinkAndNavigate skips EndJob.
                _movieCreator = State["movie-creator"] as IRpMovieCreator;
            }
            catch (Exception)
            {
            }

            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");
            // The id is cast to int and turned into a string (for example 42 becomes "42"). That
            // string is the key EndJob receives.
            int id = (int)orderAccessor.Order.Id;
            _orderID = id.ToString();

            return ViewChange.None;
        }

        public string[] GetMessageArgs()
        {
            return null;
        }

        /// <summary>
        /// The button index is ignored, so every button ends the job and continues.
        /// </summary>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if (_movieCreator != null)
            {
                _movieCreator.EndJob(_orderID);
            }
            Navigate("continue");
        }
    }
}
