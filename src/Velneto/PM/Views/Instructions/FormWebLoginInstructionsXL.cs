using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using WebControlEventArgs = Velneto.RetailPlatform.Gui.Web.WebControlEventArgs;


namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Summary description for FormWebLoginInstructions.
    /// </summary>
    /// <remarks>
    /// This is a regular form that displays the web login page.
    /// </remarks>
    public class FormWebLoginInstructionsXL : FormWebBrowserXL, IKioskViewTransition3
    {
        // UI
        private IContainer components;

        private TransparentLabel MoreInfo_Label;

        private int _pageLoadedId;
        private ViewSettings _viewSettings;

        private readonly ILoggingHelper _log = new LoggingHelper("FormWebLoginInstructions");
        private readonly IMediaSupport _mm = MediaSupport.Instance;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MoreInfo_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // _scrollTop
            // 
            this._scrollTop.Location = new System.Drawing.Point(1725, 440);
            // 
            // _zoomLabel
            // 
            this._zoomLabel.Size = new System.Drawing.Size(258, 53);
            // 
            // MoreInfo_Label
            // 
            this.MoreInfo_Label.DatabaseKey = "MoreInfo";
            this.MoreInfo_Label.Font = new System.Drawing.Font("Arial", 10F);
            this.MoreInfo_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AwaitingNextPrompt;
            this.MoreInfo_Label.ForeColor = System.Drawing.Color.White;
            this.MoreInfo_Label.IdentifierForControl = null;
            this.MoreInfo_Label.Location = new System.Drawing.Point(1658, 625);
            this.MoreInfo_Label.Name = "MoreInfo_Label";
            this.MoreInfo_Label.Size = new System.Drawing.Size(204, 150);
            this.MoreInfo_Label.StaticContentControl = true;
            this.MoreInfo_Label.TabIndex = 82;
            this.MoreInfo_Label.Text = "label";
            this.MoreInfo_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.MoreInfo_Label.TextAlignLocked = false;
            this.MoreInfo_Label.TextColorKey = null;
            this.MoreInfo_Label.TextDatabaseKey = "MoreInfo";
            this.MoreInfo_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AwaitingNextPrompt;
            this.MoreInfo_Label.TextMargin = 0;
            this.MoreInfo_Label.TextOpacity = 255;
            this.MoreInfo_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreInfo_Label.TextUseParentText = true;
            this.MoreInfo_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormWebLoginInstructions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.MoreInfo_Label);
            this.Name = "FormWebLoginInstructionsXL";
            this.Text = "FormWebLoginInstructionsXL";
            this.Controls.SetChildIndex(this.MoreInfo_Label, 0);
            this.ResumeLayout(false);

        }

        #endregion

        public FormWebLoginInstructionsXL()
        {
        }

        public FormWebLoginInstructionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _viewSettings = viewSettings;

            InitializeComponent();
            _keyboard.SecureLogging = true;
        }

        #region Private variables

        /// <summary>
        /// Gets the browser cast as an <see cref="IWebControl2"/>.
        /// </summary>
        private IWebControl2 WebLogin
        {
            get { return (IWebControl2)Browser; }
        }

        #endregion

        private void PreAuthenticate(object notUsed)
        {
            this.MyController.PreAuthentication();

            this.DoWebLogin();
        }

        private void DoWebLogin()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(this.DoWebLogin));
                return;
            }

            // The parameter passed to BeginShow is used internally by the WebLogin control, and is only
            // used for testing purposes.  It is the contents of the scripting variable browserLoginUrl 
            // that will be used during the login attempt, as set by the web page.
            WebLogin.BeginShow(WebBrowserController.Url.ToString());
        }

        /// <summary>
        /// Stop the web login when we're done with it.
        /// </summary>
        private void EndWebLogin()
        {
            if (_browser != null)
                Browser.EndShow();
            MyController.LoginEnd -= this.MyController_LoginEnd;
        }

        private void PostAuthentication(object notUsed)
        {
            this.MyController.PostAuthentication();
            this.LoginDone();
        }

        private void LoginDone()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(this.LoginDone));
                return;
            }

            // Once we have returned from login, remove the pleaseWaitForm, so the user can't touch anything while we are navigating.
            this.RemovePleaseWait();

            AuthenticationStatus authenticationFailureReason = this.MyController.CurrentAuthenticationStatus;
            switch (authenticationFailureReason)
            {
                case AuthenticationStatus.Succeeded:
                    this.MyController.NavigateSuccess();
                    break;
                case AuthenticationStatus.Cancelled:
                    this.MyController.NavigatePrevious();
                    break;
                default:
                    this.Log.LogWarn("FormWebLoginInstructionsXL.LoginDone - login failed with status: ",
                                     authenticationFailureReason);
                    //Give feedback to customer about authentication failure.
                    Form msg = CreateKioskMessageBox("Dialog.Button.Cancel", "Common.Cancel",
                                                     "FormFileInputIPRInstructions.AuthenticationError");
                    this.ShowKioskMessageBox(msg);
                    this.MyController.NavigatePrevious();
                    break;
            }
        }

        private void MyController_LoginEnd(object sender, EventArgs e)
        {
            StackTrace st = new StackTrace(true);
            StringBuilder msg = new StringBuilder();

            msg.AppendLine("MyController_LoginEnd - before any required BeginInvokes.");
            msg.Append(st.ToString());

            this.Log.LogDebug(msg.ToString());

            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<EventArgs>(this.MyController_LoginEnd), sender, e);
                return;
            }

            this.EndWebLogin();
            System.Threading.ThreadPool.QueueUserWorkItem(this.PostAuthentication);
        }

        /// <summary>
        /// Gets the controller member.
        /// </summary>
        protected FormWebLoginInstructions.IController MyController
        {
            get { return (FormWebLoginInstructions.IController)this.Controller; }
        }

        /// <summary>
        /// Specifies the UIP navigation value for the Cancel button.
        /// </summary>
        protected override string CancelUipNavigationValue
        {
            get { return "previous"; }
        }

        /// <summary>
        /// Start the pre-authentication on a non GUI thread.
        /// </summary>
        protected override void StartBrowsing()
        {
            MyController.LoginEnd -= this.MyController_LoginEnd;
            MyController.LoginEnd += this.MyController_LoginEnd;

            this.CreatePleaseWaitDialog(_mm.GetTextString("Dialog.PleaseWait"));
            System.Threading.ThreadPool.QueueUserWorkItem(this.PreAuthenticate);
            this.ShowPleaseWaitDialog();
        }

        /// <summary>
        /// Reset the page scale when navigating away from a loaded page.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Web control event arguments.</param>
        protected override void Browser_ControlNavigating(object sender, WebControlEventArgs e)
        {
            if (this._isPageLoaded)
            {
                this.WebLogin.ScalePage(1.0F);
            }

            base.Browser_ControlNavigating(sender, e);
        }

        /// <summary>
        /// When the document is complete, do some HTML modifications.
        /// </summary>
        protected override void MyController_PageLoaded()
        {
            Log.LogInfo("MyController_PageLoaded called");

            ++_pageLoadedId;
            base.MyController_PageLoaded();

            BeginInvoke(new Action<int>((int pageLoadedId) =>
            {
                if (_pageLoadedId != pageLoadedId)
                {
                    return;
                }

                var elementReplacements = WebBrowserController.NamesOfHtmlElementsToReplace;
                if (elementReplacements != null && 0 < elementReplacements.Count)
                {
                    Array.ForEach(elementReplacements.ToArray(), (pair) =>
                    {
                        try
                        {
                            WebLogin.ReplaceElementsByTagName(pair.Key, pair.Value);
                        }
                        catch (Exception ex)
                        {
                            Log.LogErr("Exception replacing elements in a web page." + Environment.NewLine + ex.ToString());
                        }
                    });
                }


                string focusElementSectionName = string.Format(@"IPRPrivate\{0}\focus_element", MyController.WebLoginDeviceName);
                if (Cfg.KeyExists(focusElementSectionName))
                {
                    bool mustExistElementsValidated = true;
                    string mustExistSectionName = string.Format(@"{0}\element_ids_must_exist", focusElementSectionName);
                    if (Cfg.KeyExists(mustExistSectionName))
                    {
                        foreach (string elementName in Cfg.GetValueNames(mustExistSectionName))
                        {
                            mustExistElementsValidated = mustExistElementsValidated && WebLogin.HTMLElementExists(elementName);
                        }
                    }

                    if (mustExistElementsValidated && WebLogin.HTMLElementExists(Cfg.GetString(focusElementSectionName, "element_id_to_focus", string.Empty)))
                    {
                        WebLogin.FocusHtmlElement(Cfg.GetString(focusElementSectionName, "element_id_to_focus"));
                    }
                }

                ((Control)Browser).Focus();
            }), _pageLoadedId);
        }

        /// <summary>
        /// Initialize the view; skips the browser when the user is already logged in.
        /// </summary>
        /// <returns></returns>
        public override ViewChange InitializeKioskFormView()
        {
            ViewChange viewChange = ViewChange.NoView;
            MyController.Initialize();

            if (!MyController.IsWebLoginDevice)
            {
                throw new InvalidOperationException("The capture device is not an IWebLogin device.");
            }

            // If the user is already logged in, we don't need to go to the browser.
            // If possible, the controller will automatically log the user in as
            // opposed to requiring user input at the web page.
            if (MyController.IsPreviouslyLoggedIn)
            {
                viewChange = ViewChange.Exit;
                this.MyController.NavigateSuccess();
            }
            else
            {
                ((IWebControlHistory)Browser).ClearCookies();
            }

            if (viewChange == ViewChange.NoView)
            {
                this.MyController.BeforeLoginStart();
            }

            return viewChange;
        }

        private delegate void DisplaySecurityWarningDelegate(string msg);

        /// <summary>
        /// Show security warning to user.
        /// </summary>
        /// <param name="msg"></param>
        private void DisplaySecurityWarning(string msg)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DisplaySecurityWarningDelegate(this.DisplaySecurityWarning), new object[] { msg });
                return;
            }

            Form msgBox = CreateKioskMessageBox("Dialog.Button.Continue", "Common.OK", msg);
            this.ShowKioskMessageBox(msgBox);

        }

        /// <summary>
        /// Tear down the view.
        /// </summary>
        public override void KioskViewRemoved()
        {
            this.EndWebLogin();
            base.KioskViewRemoved();
        }
    }
}
