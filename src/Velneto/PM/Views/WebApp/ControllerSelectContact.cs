/*
 * Web app variant of the contact selection controller that marks in the task state, under
 * StateUserSelectedKey, that a selection was made. ViewActivated clears the mark and then selects
 * the customer's own photos at once, which sets it again; HandlePrevious clears it before going
 * back.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using static Velneto.PM.Views.Selection.FormSelectContact;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.WebApp;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.WebApp
{
    public class ControllerSelectContact : Velneto.PM.Views.Selection.ControllerSelectContact, IControllerSelectContact
    {
        public const string StateUserSelectedKey = "Velneto.PM.Views.WebApp.ControllerSelectContact:UserSelected";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="navigator">Navigator serving this controller.</param>
        public ControllerSelectContact(Navigator navigator) : base(navigator)
        {
        }

        public void ViewActivated()
        {
            if (this.State.Contains(StateUserSelectedKey))
                this.State.Remove(StateUserSelectedKey);

            this.UseMyPhotos();
        }

        public void UseMyPhotos()
        {
            this.UseContactsPhotos(null);
        }

        /// <summary>
        /// Null is what UseMyPhotos passes; the mark is set before the base call, so it stays set
        /// even if the base call throws.
        /// </summary>
        public void UseContactsPhotos(IContact selectedContact)
        {
            // We've already been here once.
            this.State[StateUserSelectedKey] = true;

            // Have the base do its work.
            base.UseContactsPhotos(selectedContact);
        }

        public override void HandlePrevious()
        {
            if (this.State.Contains(StateUserSelectedKey))
                this.State.Remove(StateUserSelectedKey);
            
            base.HandlePrevious();
        }
    }
}
