using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    public class EditConfigHelper
    {
        #region Constructor
        /// <summary>
        /// Constructor for the EditConfigHelper, need to pass in attribute to set 
        /// configRoot
        /// </summary>
        /// <param name="configRoot">reg key for the image attribute we are modifying</param>
        public EditConfigHelper(string configRoot)
        {
            // Create the helper object for logging information
            mLog = new LoggingHelper("EditConfigHelper");
            if (!ReadConfigData(configRoot))
            {
                throw new ArgumentException("Problem encountered while reading config data for the specified parameter = " + configRoot, "configRoot");
            }
        }
        #endregion

        #region Private member functions
        /// <summary>
        /// Read config data, parameters and buttons, into class structures for easy lookup
        /// </summary>
        /// <param name="configRoot">the root full reg key name for the item - param or button are under this</param>
        /// <returns>true if successful</returns>
        private bool ReadConfigData(string configRoot)
        {
            bool parseSuccess = false;
            mConfigRoot = configRoot;
            string[] paramNamesList = null;
            string[] paramNames = null;

            //PARAMS
            mParams.Clear();
            mButtons.Clear();
            try
            {
                //First, the params:
                string paramsReg = mConfigRoot + @"\" + "Params";
                paramNamesList = Cfg.GetValueNames(paramsReg);
                foreach (string paramName in paramNamesList)
                {
                    string value = Cfg.GetString(paramsReg, paramName);
                    mParams[paramName] = value;
                }

            }
            catch (Exception err)
            {
                mLog.LogErr("Caught Exception when reading param Config data. {0}", err.ToString());
            }
            try
            {
                //IMX Plugin Name
                if (Cfg.ValueExists(mConfigRoot, "Name"))
                {
                    mIMXName = Cfg.GetString(mConfigRoot, "Name");
                }
                else
                {
                    mLog.LogErr("Name(IMXName) setting does not exist for {0}", mConfigRoot);
                }

                //NOW, THE BUTTONS:
                string buttonsReg = mConfigRoot + @"\" + "Buttons";
                paramNames = Cfg.GetSubKeyNames(buttonsReg);
                foreach (string paramName in paramNames)
                {
                    // Read in config data for this button
                    Button btn = new Button();
                    string buttonReg = buttonsReg + @"\" + paramName;

                    // StartingValue
                    if (Cfg.ValueExists(buttonReg, "StartingValue"))
                    {
                        btn.StartingValue= Cfg.GetInt(buttonReg, "StartingValue") ;
                    }
                    else
                    {
                        mLog.LogErr("StartingValue setting does not exist for {0}", buttonReg);
                    }

                    // MaxValue
                    if (Cfg.ValueExists(buttonReg, "MaxValue"))
                    {
                        btn.MaxValue = Cfg.GetInt(buttonReg, "MaxValue");
                    }
                    else
                    {
                        mLog.LogErr("MaxValue setting does not exist for {0}", buttonReg);
                    }

                    // MinValue
                    if (Cfg.ValueExists(buttonReg, "MinValue"))
                    {
                        btn.MinValue = Cfg.GetInt(buttonReg, "MinValue");
                    }
                    else
                    {
                        mLog.LogErr("MinValue setting does not exist for {0}", buttonReg);
                    }

                    string stepsReg = buttonReg + @"\" + "Steps";
                    string[] stepNames = Cfg.GetSubKeyNames(stepsReg);
                    Int32 stepCnt = stepNames.Length;

                    Step[] steps = new Step[stepCnt];
                    Int32 step = 0;
                    foreach (string sName in stepNames)
                    {
                        // Read in config data for this step
                        Step st = new Step();
                        string stepReg = stepsReg + @"\" + sName;

                        // ButtonValue
                        if (Cfg.ValueExists(stepReg, "ButtonVal"))
                        {
                            st.ButtonVal = Cfg.GetInt(stepReg, "ButtonVal");
                        }
                        else
                        {
                            mLog.LogErr("ButtonVal setting does not exist for {0}", stepReg);
                        }

                        // ParamValue
                        if (Cfg.ValueExists(stepReg, "ParmVal"))
                        {
                            st.ParmVal = (float)Cfg.GetFloat(stepReg, "ParmVal");
                        }
                        else
                        {
                            mLog.LogErr("ParmVal setting does not exist for {0}", stepReg);
                        }
                        steps[step] = st;
                        step++;
                    }
                    btn.Steps = steps;

                    mButtons[paramName] = btn;
                }


            }
            catch (Exception err)
            {
                mLog.LogErr("Caught Exception when reading buttons Config data. {0}", err.ToString());
            }

            if (((paramNamesList != null && paramNamesList.Length > 0) ||
                 (paramNames != null && paramNames.Length > 0)) ||
                 (mIMXName!= null))
                parseSuccess = true;
            return parseSuccess;
        }
        #endregion

        #region Public member functions
        /// <summary>
        /// Find a parameter specified by name
        /// </summary>
        /// <param name="paramName">the name of the parameter being sought</param>
        /// <returns>the parameter value as a string or a NULL if the parameter is not found</returns>
        public string FindByParmName(string paramName)
        {
            string value = null;

            if (paramName != null)
            {
                if (mParams.ContainsKey(paramName))
                {
                    value = mParams[paramName];
                }
            }

            return value;
        }

        /// <summary>
        /// Find a button specified by name
        /// </summary>
        /// <param name="btnName">the name of the button being sought</param>
        /// <returns>the complete button object or a NULL if the button is not found</returns>
        public Button FindByButtonName(string btnName)
        {
            Button button = null;

            if (btnName != null)
            {
                if (mButtons.ContainsKey(btnName))
                {
                    button = mButtons[btnName];
                }
            }

            return button;
        }

        #endregion

        #region Public Properties
        public string IMXName
        {
            get { return mIMXName; }
            set { mIMXName = value; }
        }
        #endregion

        public class Button
        {
            public Button() { }
            private int mStartingValue;
            public int StartingValue
            {
                get { return mStartingValue; }
                set { mStartingValue = value; }
            }
            private int mMaxValue;
            public int MaxValue
            {
                get { return mMaxValue; }
                set { mMaxValue = value; }
            }
            private int mMinValue;
            public int MinValue
            {
                get { return mMinValue; }
                set { mMinValue = value; }
            }
            private Step[] mSteps;
            public Step[] Steps
            {
                get { return mSteps; }
                set { mSteps = value; }
            }
        }
        public class Step
        {
            public Int32 ButtonVal;
            public float ParmVal;

            public Step() { 
                ButtonVal=0;
                ParmVal=0;
            }
        }
        #region Private members
        /// <summary>
        /// the configuration reg key string where the parameter data is located.
        /// </summary>
        private string mConfigRoot = null;

        /// <summary>
        /// Parameters hashed to their reg key
        /// </summary>
        private Dictionary<string, string> mParams = new Dictionary<string, string>();

        /// <summary>
        /// Buttons hashed to their reg key
        /// </summary>
        private Dictionary<string, Button> mButtons = new Dictionary<string, Button>();

        /// <summary>
        /// Helper to log information
        /// </summary>
        private LoggingHelper mLog = null;

        /// <summary>
        /// the IMX plugin name
        /// </summary>
        private string mIMXName = null;

        #endregion

    }
}
