/*
 * Models an edit button as a content item carrying image and text keys, an EditOptions code, a
 * command and rules for whether it shows. Visibility combines an optional IEditButton helper's
 * availability with a check of the button's user mode against UserModeSettings. IsEnabled is
 * stored separately and is not consulted by IsVisible. Create wraps the full constructor and
 * swallows any exception.
 */
using System;

namespace Velneto.PM.WPF.Models
{
    public class ContentItem_EditButton : ContentItem
    {
        /// <summary>
        /// With no helper and no user mode, IsVisible is always true for a button built this way.
        /// </summary>
        public ContentItem_EditButton()
        {
            this.Code = EditOptions.None;
            this.ImageKey = "";
            this.ButtonNameTextKey = "";
            this.IsEnabled = true;
        }

        public static ContentItem_EditButton Create(string imageTag, string textTag, 
            EditOptions code, System.Windows.Input.ICommand cmd, string userMode, bool updatePerProduct, 
            IEditButton helper, bool enabled)
        {
            // Stays null if construction throws, so callers receive null instead of an exception.
            ContentItem_EditButton ret = null;
            try
            {
                ret = new ContentItem_EditButton(imageTag, textTag, code, cmd, userMode, updatePerProduct, helper,enabled);

                return ret;
            }
            catch (Exception)
            {
                return ret;
            }
        }

        public ContentItem_EditButton(string imageKey, string textKey, 
            EditOptions code, System.Windows.Input.ICommand cmd, string userMode, 
            bool UpdatePerProduct, IEditButton helper, bool enabled)
        {
            this.Code = code;
            this.ImageKey = imageKey;
            this.ButtonNameTextKey = textKey;
            this.Command = cmd;
            this.UserModeName = userMode;
            this.ReconfigurePerSelectedProduct = UpdatePerProduct;
            this.EditButtonHelper = helper;
            this.IsEnabled = enabled;
        }

        public bool ReconfigurePerSelectedProduct { get; set; }

        public string UserModeName { get; set; }
        /// <summary>
        /// A null, empty or whitespace-only mode name means no restriction; otherwise the result is
        /// whatever UserModeSettings.IsEnabled reports for that name.
        /// </summary>
        public bool IsAvailablePerUserMode()
        {
            if (string.IsNullOrWhiteSpace(this.UserModeName))
                return true;

            if (Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled(this.UserModeName))
                return true;

            return false;
        }

        public bool IsVisible
        {
            get
            {
                if (EditButtonHelper != null)
                {
                    // Both checks must pass. Because && short-circuits, the user-mode lookup runs
                    // only when the helper reports available.
                    return (EditButtonHelper.IsAvailable() && IsAvailablePerUserMode());
                }
                else
                {
                    return IsAvailablePerUserMode();
                }
            }
        }

        public bool IsEnabled { get; set; }

        public IEditButton EditButtonHelper { get; set; }

        public string ImageKey { get; set; }
        public string ButtonNameTextKey { get; set; }
        public EditOptions Code { get; set; }
    }
}
