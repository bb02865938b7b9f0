using System;

using System.ComponentModel;
using System.Drawing;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    [CLSCompliant(false)]
    public class ImageToggleButton : ImageButton
    {
        #region Mouse Handling
        public ImageToggleButton() {}

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            Point mouseUpLoc = new Point( e.X, e.Y );
            if (this.ClientRectangle.Contains( mouseUpLoc ))
            {
                Checked = !Checked;
            }
            base.OnMouseUp (e);
        }

        protected void BaseClassOnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp (e);
        }

        #endregion  //  end Mouse Handling  =========================================================

        #region Public Methods and Properties

        public bool Checked
        {
            get
            {
                return Hilighted;
            }

            set                                     // Lets the app set and clear the checkmark,
            {                                       // to control when the toggle can be clicked.
                Hilighted = value;

                string toggleChange = (Hilighted ? "_True" : "_False");

                // For Buttons created statically in a Designer, key on the control name.
                if (_staticContentButtonType)
                {
                    // BUTTONID_ToggleMode will override the platform control name as the button ID.
                    if (_identifierForButton != null && _identifierForButton.Length > 0)
                    {
                        SetButtonIDValue(_identifierForButton + toggleChange);
                    }
                    else
                    {
                        SetButtonIDValue(this.Name + toggleChange);
                    }
                }
                // For Runtime-Loaded buttons, key on the Database Key.
                else                                                    // Runtime loaded button
                {
                    // BUTTONID_ToggleMode will override the database name as the button ID.
                    if (_identifierForButton != null && _identifierForButton.Length > 0)
                    {
                        SetButtonIDValue(_identifierForButton + toggleChange);
                    }
                    else
                    {
                        SetButtonIDValue(this.DatabaseKey + toggleChange);
                    }
                }
            }

        }

        #endregion  //  end Public Methods and Properties  =======================================

    }
}
