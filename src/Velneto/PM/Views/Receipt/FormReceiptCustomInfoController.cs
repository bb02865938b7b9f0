using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Receipt
{
	/// <summary>
	/// The controller for FormReceiptCustomInfo
	/// </summary>
	public class FormReceiptCustomInfoController : SetupKioskFormController, FormReceiptCustomInfo.IController
	{ 
		#region Member Variable Definitions
		protected	LoggingHelper	_logger;
        protected   bool            hasDataChanged;
        protected   string          CustomInfoValue1 = "";
        protected   string          CustomInfoValue2 = "";
        protected   string          CustomInfoValue3 = "";
        protected   string          CustomInfoValue4 = "";
        protected   string          CustomInfoValue5 = "";

		#endregion Member Variable Definitions
		
		#region Constructors and Destructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="navigator">
		/// Navigator passed by the form using controller
		/// </param>
		public FormReceiptCustomInfoController(Navigator navigator) : base(navigator) 
		{  
			_logger = new LoggingHelper("FormReceiptCustomInfoController"); 
		}
		#endregion Constructors and Destructors

		#region Methods and Event Handlers
        /// <summary>
        /// Called when the form is entered.
        /// </summary>
        public virtual void EnteringForm()
        {
            CustomInfoValue1 = Custom1;
            CustomInfoValue2 = Custom2;
            CustomInfoValue3 = Custom3;
            CustomInfoValue4 = Custom4;
            CustomInfoValue5 = Custom5;
            hasDataChanged = false;
        }
        /// <summary>
        /// Update the Custom Info section on the Custom Info Receipt Customize 
        /// Screen.
        /// </summary>
        /// <returns>Always true</returns>
        public virtual bool SaveAllSettings()
        {
            hasDataChanged = false;
            Custom1 = CustomInfoValue1;
            Custom2 = CustomInfoValue2;
            Custom3 = CustomInfoValue3;
            Custom4 = CustomInfoValue4;
            Custom5 = CustomInfoValue5;
            
            return true;
        }

        /// <summary>
        /// This property indicates to the form whether changes were made.
        /// </summary>
        public bool ChangesMade
         {
             get {return hasDataChanged;}
         }

        /// <summary>
        /// This method gets the CustomInfoValue1 from the controller.
        /// </summary>
        /// <returns>CustomInfoValue1</returns>
        public string getCustomInfoValue1()
        { return CustomInfoValue1; }
        /// <summary>
        /// This method gets the CustomInfoValue2 from the controller.
        /// </summary>
        /// <returns>CustomInfoValue2</returns>
        public string getCustomInfoValue2()
        { return CustomInfoValue2; }
        /// <summary>
        /// This method gets the CustomInfoValue3 from the controller.
        /// </summary>
        /// <returns>CustomInfoValue3</returns>
        public string getCustomInfoValue3()
        { return CustomInfoValue3; }
        /// <summary>
        /// This method gets the CustomInfoValue4 from the controller.
        /// </summary>
        /// <returns>CustomInfoValue4</returns>
        public string getCustomInfoValue4()
        { return CustomInfoValue4; }
        /// <summary>
        /// This method gets the CustomInfoValue5 from the controller.
        /// </summary>
        /// <returns>CustomInfoValue5</returns>
        public string getCustomInfoValue5()
        { return CustomInfoValue5; }

        /// <summary>
        /// This method sets the CustomInfoValue1 from the form.
        /// </summary>
        public void setCustomInfoValue1(string val)
        { CustomInfoValue1 = val; }
        /// <summary>
        /// This method sets the CustomInfoValue2 from the form.
        /// </summary>
        public void setCustomInfoValue2(string val)
        { CustomInfoValue2 = val; }
        /// <summary>
        /// This method sets the CustomInfoValue3 from the form.
        /// </summary>
        public void setCustomInfoValue3(string val)
        { CustomInfoValue3 = val; }
        /// <summary>
        /// This method sets the CustomInfoValue4 from the form.
        /// </summary>
        public void setCustomInfoValue4(string val)
        { CustomInfoValue4 = val; }
        /// <summary>
        /// This method sets the CustomInfoValue5 from the form.
        /// </summary>
        public void setCustomInfoValue5(string val)
        { CustomInfoValue5 = val; }

        /// <summary>
        /// This method returns the number of text characters allowed for the
        /// receipt info custom entries.
        /// </summary>
        /// <returns>The string length</returns>
        public int getMaxCustomInfoLength()
        {
            string curLang = Velneto.RetailPlatform.Media.Languages.Primary;
            if ((curLang.Equals("Greek")) || (curLang.Equals("Arabic")) ||
                (curLang.Equals("Korean")) || (curLang.Equals("Japanese")) || 
                (curLang.Equals("Chinese - Simplified")) || 
                (curLang.Equals("Chinese - Traditional")))
            {
                return 24;
            }
            else
            {
                return 48;
            }
        }

        /// <summary>
        /// This method computs whether changes were made.
        /// </summary>
        public virtual void ChangesMadeVerify()
        {
            string tempCustom1 = Custom1;
            string tempCustom2 = Custom2;
            string tempCustom3 = Custom3;
            string tempCustom4 = Custom4;
            string tempCustom5 = Custom5;

            if ((tempCustom1.Equals(CustomInfoValue1)) &&
                (tempCustom2.Equals(CustomInfoValue2)) &&
                (tempCustom3.Equals(CustomInfoValue3)) &&
                (tempCustom4.Equals(CustomInfoValue4)) &&
                (tempCustom5.Equals(CustomInfoValue5)))
            {
                hasDataChanged = false;
            }
            else
            {
               hasDataChanged = true;
            }
        }

        /// <summary>
        /// Determine if the Custom 2 line should be shown.
        /// </summary>
        public virtual bool ShowCustomInfoValue2
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Determine if the Custom 3 line should be shown.
        /// </summary>
        public virtual bool ShowCustomInfoValue3
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Determine if the Custom 4 line should be shown.
        /// </summary>
        public virtual bool ShowCustomInfoValue4
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Determine if the Custom 5 line should be shown.
        /// </summary>
        public virtual bool ShowCustomInfoValue5
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This property returns the first of the custom entry items.
        /// </summary>
        protected virtual string Custom1
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoItem1;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoItem1 = value;
            }
        }
        /// <summary>
        /// This property returns the second of the custom entry items.
        /// </summary>
        protected virtual string Custom2
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoItem2;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoItem2 = value;
            }
        }
        /// <summary>
        /// This property returns the third of the custom entry items.
        /// </summary>
        protected virtual string Custom3
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoItem3;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoItem3 = value;
            }
        }
        /// <summary>
        /// This property returns the fourth of the custom entry items.
        /// </summary>
        protected virtual string Custom4
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoItem4;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoItem4 = value;
            }
        }
        /// <summary>
        /// This property returns the fifth of the custom entry items.
        /// </summary>
        protected virtual string Custom5
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoItem5;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoItem5 = value;
            }
        }

        /// <summary>
		/// Override for Action button behavior for this screen
		/// </summary>
		public override void HandleAction()
		{
            base.HandleAction();
		}

		/// <summary>
		/// Override for Previous button behavior for this screen
		/// </summary>
		public override void HandlePrevious()
		{
			base.HandlePrevious();
		}

		/// <summary>
		/// Override for Start Over button behavior for this screen
		/// </summary>
		public override bool HandleStartOver() 
		{
			return base.HandleStartOver();
		}
		#endregion Methods and Event Handlers
	}

   /// <summary>
	/// The controller for FormReceiptCustomInfo Offsite
	/// </summary>
	public class FormReceiptCustomInfoOffsiteConroller : FormReceiptCustomInfoController
	{ 
		#region Constructors and Destructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="navigator">
		/// Navigator passed by the form using controller
		/// </param>
		public FormReceiptCustomInfoOffsiteConroller(Navigator navigator) : base(navigator) 
		{  }
		#endregion Constructors and Destructors

        #region Member Variable Definitions

        /// <summary>
        /// This property returns the first of the custom entry items.
        /// </summary>
        protected override string Custom1
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoOffsiteItem1;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoOffsiteItem1 = value;
            }
        }
        /// <summary>
        /// This property returns the second of the custom entry items.
        /// </summary>
        protected override string Custom2
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoOffsiteItem2;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoOffsiteItem2 = value;
            }
        }
        /// <summary>
        /// This property returns the third of the custom entry items.
        /// </summary>
        protected override string Custom3
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoOffsiteItem3;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoOffsiteItem3 = value;
            }
        }
        /// <summary>
        /// This property returns the fourth of the custom entry items.
        /// </summary>
        protected override string Custom4
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoOffsiteItem4;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoOffsiteItem4 = value;
            }
        }
        /// <summary>
        /// This property returns the fifth of the custom entry items.
        /// </summary>
        protected override string Custom5
        {
            get
            {
                return ReceiptSettingHelper.CustomInfoOffsiteItem5;
            }
            set
            {
                ReceiptSettingHelper.CustomInfoOffsiteItem5 = value;
            }
        }

        #endregion Member Variable Definitions
    }
}
