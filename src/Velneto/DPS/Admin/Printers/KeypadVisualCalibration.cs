using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CalibrationInterface;
using Velneto.PM.CalibrationValue;
using Velneto.PM.Views.Keyboards;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// Numeric keypad for entering the visual calibration patch number.
	/// </summary>
	public class KeypadVisualCalibration : NumericKeyboard
	{
		/// <summary>
		/// The input patch number
		/// </summary>
	    private int _patchNumber;
	    private DuplexCalibrationInterfaceObject.PageSide _pageSide= DuplexCalibrationInterfaceObject.PageSide.SideSingle;

		/// <summary>
		/// The input patch number
		/// </summary>
	    public int PatchNumber
		{
			get { return _patchNumber; }
			set { _patchNumber = value; }
		}
        public DuplexCalibrationInterfaceObject.PageSide PageSide
        {
            get { return _pageSide; }
            set { _pageSide = value; }
        }

	    #region Constructors
		/// <summary>
		/// Initial constructor
		/// </summary>
	    public KeypadVisualCalibration()
		{
		}
		#endregion

		#region Virtual Methods
		/// <summary>
		/// Init the title
		/// </summary>
        /// <returns>The title message key</returns>
        public override string InitTitle()
        {
            if (_pageSide == DuplexCalibrationInterfaceObject.PageSide.SideA)
                return "FormVisualCalibration.EnterPatchNumberSideA";
            else if (_pageSide == DuplexCalibrationInterfaceObject.PageSide.SideB)
                return "FormVisualCalibration.EnterPatchNumberSideB";
            else 
                return "FormVisualCalibration.EnterPatchNumber";
        }

		/// <summary>
		/// Change the input text
		/// </summary>
		/// <param name="originText">origin text</param>
		/// <param name="key">the key id been pressed</param>
		/// <returns></returns>
		public override string ChangeText(string originText, KEY_ID key)
		{
			//Limit to 3 digits
			if (key != KEY_ID.BACK && originText.Length >= 3)
				return originText;

			return base.ChangeText (originText, key);
		}

		
		/// <summary>
		/// Do the final validate 
		/// </summary>
		/// <param name="text">input text</param>
		/// <returns>True - validation succeed. False - validation failed</returns>
		public override bool FinalValidate(string text)
		{
			ICalibrationInterface calibrateInterface=new CalibrationInterfaceObject();
			calibrateInterface.prepareCalibration();

			bool validNumber=false;
			int iPatchNumber=0;
            if (text.Equals("") || text.Equals(string.Empty))
            {
                validNumber = false;
            }
            else
			{	
				iPatchNumber=(int)System.Convert.ChangeType(text, typeof(int));	
				validNumber = calibrateInterface.checkPatchNumber(iPatchNumber);
			}

			if (validNumber == false)
			{
				KioskMessageBox mb = new KioskMessageBox();
				mb.TextColor = Color.White;
				mb.LabelDatabaseKeys = "Common.OK";
				mb.ButtonDatabaseKeys = "Dialog.Button.OK";
				mb.BackgroundDatabaseKey = "Dialog.Background.Alert";                
				mb.MessageDatabaseKey = "PrinterSetup.MessageInvalidNumber";
				mb.TopMost = true;
				mb.ShowDialog();
			}
			else
			{
				PatchNumber = iPatchNumber;
			}
			
			return validNumber;
		}

		#endregion
		private void InitializeComponent()
		{
			// 
			// KeypadVisualCalibration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(570, 567);
			this.Name = "KeypadVisualCalibration";
		}
    }
}
