/*
 * Builds a kiosk screen that offers a row of phone choices read from the view's navigator
 * attributes and records the chosen one on the controller. When the view is activated, the
 * controller is told first, then the buttons are rebuilt and audio plays. Each choice becomes a
 * PhoneWidgets panel, and the widgets are spaced evenly across a panel 1024 pixels wide. A click
 * writes the button's tag into the controller's PhoneModel. The controller comes from casting the
 * base Controller to IController, so it is null if the controller lacks that interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    public class FormSelectPhoneMake : KioskFormBase, IKioskViewTransition
    {
        public interface IController
        {
            void EnteringForm();

            string PhoneModel { set; }

            string WirelessMode { get; set; }

            int PowerLevel { get; set; }

            string Security { get; set; }

            bool CanSetChannel { get; }

            bool CanSetPower { get; }
        }

        private ViewSettings _viewSettings;	
        private Container components;
        private TransparentPanel panel;
        private LoggingHelper _logger;

        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        public FormSelectPhoneMake(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormSelectPhoneMake");
            // The "Instructions" attribute supplies the message text key, with an empty string as
            // the default when it is absent.
            this.MessageTextKey = viewSettings.Navigator.GetAttribute("Instructions", "");
            _viewSettings = viewSettings;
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

        #region Designer Generated Code
        private void InitializeComponent()
        {
            this.panel = new TransparentPanel();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BorderColor = System.Drawing.Color.Yellow;
            this.panel.BorderRoundedPercent = 0;
            this.panel.BorderVisible = false;
            this.panel.BorderWidth = 3;
            this.panel.IdentifierForControl = null;
            this.panel.LocalizedCoordsLanguage = "";
            this.panel.Location = new System.Drawing.Point(0, 243);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1024, 500);
            this.panel.StaticContentControl = true;
            this.panel.TabIndex = 8;
            // 
            // FormSelectPhoneMake
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.panel);
            this.Name = "FormSelectPhoneMake";
            this.ShowInTaskbar = false;
            this.Text = "FormSelectPhoneMake";
            this.Controls.SetChildIndex(this.panel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            SpreadButtons(_viewSettings);
            PlayAudio();
        }
        #endregion

        /// <summary>
        /// Old widgets are removed and disposed first, so that activating the view again does not
        /// stack duplicates. Attributes are then read as Button1, Name1, Specs1, Tag1, Button2 and
        /// so on. Reading stops at the first empty Button key, so a gap in the numbering hides
        /// every entry after it.
        /// </summary>
        public void SpreadButtons(ViewSettings settings)
        {
            int i = 1;

            IList<Control> list_old_controls = new List<Control>();
            foreach (Control c in panel.Controls)
            {
                list_old_controls.Add(c);
            }
            foreach (Control c in list_old_controls)
            {
                panel.Controls.Remove(c);
                c.Dispose();
            }

            string buttonkey;

            do
            {
                buttonkey = settings.Navigator.GetAttribute("Button" + i, "");
                if (buttonkey == string.Empty)
                    break;

                string namekey = settings.Navigator.GetAttribute("Name" + i, "");
                string specskey = settings.Navigator.GetAttribute("Specs" + i, "");
                string tag = settings.Navigator.GetAttribute("Tag" + i, "");

                PhoneWidgets widgets = new PhoneWidgets(buttonkey, namekey, specskey, tag);
                widgets.button.Click += new EventHandler(ButtonClick);
                panel.Controls.Add(widgets);

                i++;
            } while (true);

            // The loop leaves i one past the last key it found, so after the decrement i holds the
            // widget count. If there are no widgets, the spacing equals the panel width and both
            // loops are skipped.
            i--;

            int extra_pixels = panel.Width;
            for (int j = 0; j < i; j++)
            {
                PhoneWidgets widgets;
                // Indexing by j works because the panel now holds only the widgets added above, in
                // the order they were added.
                widgets = panel.Controls[j] as PhoneWidgets;
                if (null != widgets)
                {
                    extra_pixels -= widgets.Width;
                }
            }
            // Example: three 250-pixel widgets on the 1024-pixel panel leave 274 spare pixels, and
            // 274/4 gives a spacing of 68. The widgets go at 68, 386 and 704, and the integer
            // remainder leaves a 70-pixel gap on the right. If the widgets together are wider than
            // the panel, the spacing goes negative and they overlap.
            int spacing = extra_pixels / (i + 1);
            int left = spacing;
            for (int j = 0; j < i; j++)
            {
                PhoneWidgets widgets;
                widgets = panel.Controls[j] as PhoneWidgets;
                if (null != widgets)
                {
                    widgets.Left = left;
                    left += widgets.Width;
                }
                left += spacing;
            }

            panel.BringToFront();
        }

        void ButtonClick(object sender, EventArgs e)
        {
            // The sender is the ImageButton that PhoneWidgets created, and its Tag holds the "Tag"
            // attribute for that choice.
            MyController.PhoneModel = (string)((ImageButton)sender).Tag;
        }
    }
}
