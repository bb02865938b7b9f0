using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// The reasons an operator picks from when cancelling a Net2Retail order (the options of OrderCancelReason:
    /// 1 completed anyway, 2 out of media, 3 printer error, 4 customer request, 5 other), and the text typed for
    /// "other"; placed under the message of the cancel reason dialogs.
    /// </summary>
    public class CancelReasonOptions : Panel
    {
        public const int OptionCount = 5;
        public const int OtherOption = 5;
        private const int RowHeight = 36;

        private readonly RadioButton[] _options = new RadioButton[OptionCount];
        private readonly TextBox _otherText = new TextBox();
        private readonly List<Control> _moved = new List<Control>();

        public CancelReasonOptions()
        {
            BackColor = Color.Transparent;
            for (int i = 0; i < OptionCount; i++)
            {
                RadioButton option = new RadioButton();
                option.Name = "reason" + (i + 1);
                option.Text = MediaSupport.Instance.GetTextStringDef("FormManageOrders.CancelReason" + (i + 1), "Reason " + (i + 1));
                option.Location = new Point(0, i * RowHeight);
                option.Size = new Size(300, RowHeight);
                option.CheckedChanged += delegate { _otherText.Enabled = _options[OtherOption - 1].Checked; };
                _options[i] = option;
                Controls.Add(option);
            }
            _otherText.Name = "otherReason";
            _otherText.Location = new Point(0, OptionCount * RowHeight);
            _otherText.Size = new Size(300, RowHeight);
            _otherText.Enabled = false;
            Controls.Add(_otherText);
            _options[0].Checked = true;
            Size = new Size(300, (OptionCount + 1) * RowHeight);
        }

        /// <summary>The option picked (1..5).</summary>
        public int ReasonCode
        {
            get
            {
                for (int i = 0; i < OptionCount; i++)
                {
                    if (_options[i].Checked)
                        return i + 1;
                }
                return OtherOption;
            }
        }

        /// <summary>The text typed for "other", else the text of the option picked.</summary>
        public string ReasonText
        {
            get { return ReasonCode == OtherOption ? _otherText.Text : _options[ReasonCode - 1].Text; }
        }

        /// <summary>
        /// Puts the options under the dialog's message and moves what lies below them (the dialog's buttons) further
        /// down, once each, however often the dialog lays itself out.
        /// </summary>
        public void PlaceIn(Form dialog, Control message)
        {
            if (Parent != dialog)
            {
                dialog.Controls.Add(this);
                dialog.Height += Height;
            }
            Location = new Point(message.Left, message.Bottom + 8);
            Width = message.Width;
            foreach (Control control in dialog.Controls)
            {
                if (control != this && control != message && control.Top >= Top && !_moved.Contains(control))
                {
                    control.Top += Height;
                    _moved.Add(control);
                }
            }
            BringToFront();
        }
    }

    /// <summary>
    /// The message box that confirms the cancellation of Net2Retail orders and asks for the reason (KBD: "other"
    /// is typed in).
    /// </summary>
    public class DialogSelectCancelReasonKBD : KioskMessageBox
    {
        private readonly CancelReasonOptions _reasons = new CancelReasonOptions();

        protected override void SetupButtonsAndCoordinates()
        {
            base.SetupButtonsAndCoordinates();
            _reasons.PlaceIn(this, messageLabel);
        }

        public int GetReasonCode()
        {
            return _reasons.ReasonCode;
        }

        public string GetReasonText()
        {
            return _reasons.ReasonText;
        }
    }
}
