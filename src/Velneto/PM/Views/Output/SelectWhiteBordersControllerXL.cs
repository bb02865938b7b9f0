using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.ServicePrints;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// State Machine controller for the white border selection
    /// </summary>
    public class SelectThermalWhiteBordersControllerXL : KioskFormController, FormSelectWhiteBordersXL.IController
    {
        /// <summary>
        /// This session key indicates whether the customer wants a white border for thermal prints
        /// </summary>
        private const string _WHITE_BORDER_KEY = "global-white-border";


        protected List<string> _currentProductList;
        private string _whiteBorder;
        private string _btcDestination;
        private bool _allowsWhiteBorder;
        private bool _storeGlobalWhiteBorder;
        private bool _useWhiteBorder;
        private bool _askWhiteBorder;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger=null;
        private Hashtable _sessionState;

        /// <summary>
        /// This task state key indicates whether the app supports white borders
        /// </summary>
        private const string _APPLICATION_ALLOWS_WHITE_BORDER_KEY = "allows-white-border";

        public SelectThermalWhiteBordersControllerXL(Navigator navigator) : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("SelectThermalWhiteBordersControllerXL");

            ISession task = SessionManager.Instance.GetTaskSession(base.State.TaskId);
            _sessionState = task.GetBusinessObject("session-state") as Hashtable;

            string immediacy = null;

            if (base.State.Contains("media-type") && (string)base.State["media-type"] != null && ((string)base.State["media-type"]).ToLower() == "hub")
            {
                _whiteBorder = HubSettings.Instance.WhiteBorder;
                _storeGlobalWhiteBorder = (HubSettings.Instance.WhiteBorder != "No");
            }
            else
            {
                if (base.State.Contains("output-immediacy"))
                {
                    immediacy = (string)base.State["output-immediacy"];
                }
                else
                {
                    immediacy = "seconds";
                }

                if (immediacy.Equals("seconds"))
                {
                    _whiteBorder = ThermalSettings.Instance.WhiteBorder;
                }
                else
                {
                    Delivery delivery = Delivery.Default;
                    delivery = ServiceLevelHelper.TaskServiceLevel(base.State);
                    if ((Delivery.Default != delivery) && (Delivery.MultiDay != delivery))
                    {
                        _whiteBorder = BtcSettings.Instance.ThermalWhiteBorder;
                    }
                    else
                    {
                        _whiteBorder = ThermalSettings.Instance.WhiteBorder;
                    }
                }

                if (immediacy.Equals("btc") && base.State.Contains("btc-destination"))
                {
                    _btcDestination = (string)base.State["btc-destination"];
                }

                _storeGlobalWhiteBorder = (immediacy.Equals("seconds") || immediacy.Equals("btc-thermal") || (immediacy.Equals("btc") && _btcDestination != null && (_btcDestination.Equals("kiosk") || _btcDestination.Equals("btcThermal"))));
            }
        }

        /// <summary>
        /// Sets the applicable white border option and saves it to the session state.  The
        /// value is only saved to the session based on certain conditions.
        /// </summary>
        private void SetWhiteBorder()
        {
            if (_storeGlobalWhiteBorder && _allowsWhiteBorder)
            {
                // task-specific hack.
                if (!base.State.Contains("white-border-set-in-this-app"))
                {
                    base.State.Add("white-border-set-in-this-app", "true");
                }

                _sessionState[_WHITE_BORDER_KEY] = _useWhiteBorder;
            }
        }

        private bool AskWhiteBorder(Delivery delivery)
        {
            bool askWB = false;

            if (_whiteBorder.Equals("AskCustomer"))
            {
                askWB = true;
            }

            return askWB;
        }

        private void createButtonList()
        {
            _currentProductList = new List<string>();

            _currentProductList.Add("PrintFinish.NoBorder");
            _currentProductList.Add("PrintFinish.WhiteBorder");
        }

        #region IKioskViewTransition Members

        public virtual void EnteringForm()
        {

            createButtonList();
        }

        public virtual ViewChange ShouldShowForm()
        {
            bool showForm = true, isThermal = false, isHub = false;
            bool whiteBorderSetInSession = _sessionState.Contains(_WHITE_BORDER_KEY);


            string deliveryMediaType = null;
            if (base.State.Contains("media-type"))
            {
                deliveryMediaType = (string)base.State["media-type"];
            }
            Delivery delivery = Delivery.Default;
            // delivery immediacy
            // handle the case where we have been here before.
            VelnetoPMState kstate = base.Navigator.CurrentState as VelnetoPMState;
            if (kstate != null && kstate.SourceNavigateValue == "previous")
            {
                _logger.LogDebug("ShouldShowForm --> Reached via 'previous', show form");
                showForm = true;

                // The user may have selected a white border before, but now they are pressing "Back" or "Previous"
                // from the next view
                if (base.State.Contains("white-border-set-in-this-app") && (base.State["white-border-set-in-this-app"]).Equals("true"))
                {
                    whiteBorderSetInSession = false;
                    base.State.Remove("white-border-set-in-this-app");
                }
                
            }
            else
            {
                // do not show form if
                // this will never happen for bluetooth, since destination for bluetooth is always lab
                if (_btcDestination != null && _btcDestination.ToLower().Contains("lab"))
                {
                    showForm = false;
                }
                // this will never happen for bluetooth, since deliveery for bluetooth will be "seconds" and consumer never sees the form
                else if (deliveryMediaType != null && deliveryMediaType.ToLower().Contains("lab"))
                {
                    showForm = false;
                }
                //this will never happen for bluetooth
                else
                {
                    showForm = !whiteBorderSetInSession;
                }

                _logger.LogDebug("ShouldShowForm --> SessionState {0}={1} show={2} to start", _WHITE_BORDER_KEY, whiteBorderSetInSession, showForm);
            }

            // Wizard may need to skip this form if the application has been configured
            // correctly.
            if (base.State.Contains(_APPLICATION_ALLOWS_WHITE_BORDER_KEY) 
                && (base.State[_APPLICATION_ALLOWS_WHITE_BORDER_KEY] is string)
                && "true".Equals((string)base.State[_APPLICATION_ALLOWS_WHITE_BORDER_KEY]))
            {
                _logger.LogDebug("ShouldShowForm --> Application has been configured in MenuManager to allow white borders.");
                _allowsWhiteBorder = true;
            }

            delivery = ServiceLevelHelper.TaskServiceLevel(base.State);
            // Want to see if these are being made at a kiosk, if they are and product type
            // is Lab that the white border does not have an effect
            if (deliveryMediaType != null && deliveryMediaType.Contains("thermal"))
            {
                isThermal = true;
            }
            if (deliveryMediaType != null && deliveryMediaType.ToLower().Contains("hub"))
            {
                isHub = true;
            }

            string immediacy;
            if (base.State.Contains("output-immediacy"))
            {
                immediacy = (string)base.State["output-immediacy"];
            }


            if (showForm)
            {
                string currentProductID;
                if (base.State.Contains("CURRENTPRODUCTID"))
                {
                    currentProductID = (string)base.State["CURRENTPRODUCTID"];
                }
                else
                {
                    currentProductID = (string)base.State["default-product"];
                }

                
                _askWhiteBorder = this.AskWhiteBorder(delivery) && _allowsWhiteBorder && !whiteBorderSetInSession;
                showForm = _askWhiteBorder;
                
            }

            if (!whiteBorderSetInSession && (isThermal || isHub) && _whiteBorder != "AskCustomer")
            {
                _useWhiteBorder = (_whiteBorder == "Yes");
                SetWhiteBorder();
            }


            ViewChange change = ViewChange.None;
            // return the type
            if (!showForm)
            {
                this.Redirect("continue");
                change = ViewChange.Immediate;
            }
                        

            return change;
        }

        /// <summary>
        /// Process the item selected (change states as necessary) and indicate destination
        /// </summary>
        /// <param name="Index"></param>
        public virtual void ButtonSelected(int Index)
        {
            switch (_currentProductList[Index])
            {
                case "PrintFinish.NoBorder":
                    {
                        _useWhiteBorder = false;
                        SetWhiteBorder();
                        break;
                    }
                case "PrintFinish.WhiteBorder":
                    {
                        _useWhiteBorder = true;
                        SetWhiteBorder();
                        break;
                    }
                default:
                    {
                        _useWhiteBorder = false;
                        SetWhiteBorder();
                        break;
                    }
            }
        }

        /// <summary>
        /// Database key of the label to be displayed on the button
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string LabelDatabaseKey(int index)
        {
            if (index >= _currentProductList.Count)
            {
                return null;
            }
            else
            {
                return _currentProductList[index];
            }
        }

        /// <summary>
        /// DatabaseKey for the button Image state for one button
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string ButtonDatabaseKey(int index)
        {
            if (index >= _currentProductList.Count)
            {
                return null;
            }
            else
            {
                return _currentProductList[index];
            }
        }

        #endregion

        public virtual int ButtonCount
        {
            get { return _currentProductList.Count; }
        }
    }
}
