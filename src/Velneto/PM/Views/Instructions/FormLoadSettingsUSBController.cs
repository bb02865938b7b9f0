using Velneto.RetailPlatform.Config;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Resources;
using System.Xml.XPath;
using Velneto.PM.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.ProductSupport;
#if !DESKTOP_CONFIG
#endif
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.DataHelper;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.Views.Instructions
{
    public class FormLoadSettingsUSBController : FormLoadSettingsCDController
    {
        private IDataHelper5 mDataHelper;

        public FormLoadSettingsUSBController(Navigator navigator)
            : base(navigator)
        {
        }
        public bool CheckUSBDrive()
        {
            mDataHelper = new DataUSBHelper();
            String driveLetter = mDataHelper.GetDriveLetter();
            if (String.IsNullOrEmpty(driveLetter))
                return true;
            else
                return false;             
        }
        public override bool DisplayForm
        {
            get { return true; }
        }     
        public override void NavigateToNextView()
        {
            Navigator.Navigate("loadsettings");
        }
        public override bool ValidateInputDevice() 
        {
            return true;
        }
        public override bool HandleStartOver()
        {
            System.Collections.Stack stack;

            // Clear the history stack
            stack = State["history"] as System.Collections.Stack;
            if (stack != null)
                stack.Clear();

            Navigate("goto-setupmain");

            return true;
        }
    }

    public delegate void no_imagesHandler();
}
