/*
 * Numeric keypad dialog for entering a print limit. Typed text is capped at three characters. On
 * confirm, the value is checked against an inclusive minimum and maximum. A valid value is stored
 * in limitNumber; an invalid one is rejected with an alert naming the maximum.
 */
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
	public class DialogSetupPrintLimitEnterNumber : Velneto.PM.Views.Keyboards.NumericKeyboard
    {
        protected int _limitNumber; 
		BasicSettings helperClass;
		protected int minNumber;
		protected int maxNumber;

		IMediaSupport _mm = MediaSupport.Instance;

		public int limitNumber
		{
			get 
			{
				return _limitNumber;
			}
			set
			{
				_limitNumber = value;
			}
		}
        private LoggingHelper _logger;
        /// <summary>
        /// Takes both bounds from BasicSettings; the other constructor takes them as arguments and
        /// leaves helperClass unset.
        /// </summary>
        public DialogSetupPrintLimitEnterNumber()
        {
            _logger = new LoggingHelper("DialogSetupPrintLimitEnterNumber");
			helperClass = new BasicSettings();
			minNumber = helperClass.MinNumberPrintLimit;
			maxNumber = helperClass.MaxNumberPrintLimit;
        }

		public DialogSetupPrintLimitEnterNumber(int minPrintLimit, int maxPrintLimit)
		{
            _logger = new LoggingHelper("DialogSetupPrintLimitEnterNumber");
			minNumber = minPrintLimit;
			maxNumber = maxPrintLimit;
		}
		
		public override string InitText()
		{
			return base.InitText();
		}

		public override string InitTitle()
		{
			return "DialogPrintLimit.Title";
		}

		/// <summary>
		/// Any key but backspace is ignored once three characters are present, so "125" plus 7
		/// stays "125", while backspace still reaches the base keyboard.
		/// </summary>
		public override string ChangeText(string originText, KEY_ID key)
		{
			if (key != KEY_ID.BACKSPACE)
				if (originText.Length >= 3)
					return originText;

			return base.ChangeText(originText, key);
		}
		
		public override bool FinalValidate(string text) 
		 {
			bool ret = false;
			int num = 0;
			
			if (!text.Equals(""))
			{
				num = Convert.ToInt32(text);
				// Both bounds are inclusive: with bounds 1 and 50, "50" passes and "51" fails.
				if ((num >= minNumber) && (num <= maxNumber))
					ret = true;
			}
			
			if (!ret)
			{
				// show something
				string [] args = new string[1];
				args[0] = maxNumber.ToString();
				
				KioskMessageBox msg = new KioskMessageBox();
				msg.TextColor = Color.White;
				msg.LabelDatabaseKeys = "Common.Yes";
				msg.ButtonDatabaseKeys = "Dialog.Button.OK";
				msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msg.MessageDatabaseKey = _mm.GetTextStringSubst("PrintLimit.ConfirmLimitRange", args);
				
				msg.ShowDialog();
			}
			else
			{
			   // Set only on success, so a rejected entry leaves the previous value in place.
			   limitNumber = num;
			}
			return ret;
		}

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogSetupPrintLimitEnterNumber));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(600, 566);
            this.Name = "DialogSetupPrintLimitEnterNumber";
        }
    }
}
