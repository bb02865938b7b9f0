using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.OrderSummary;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's checkout over a copy of its shipped system base, each test in a fresh AppDomain
    // (SetupTests.InFreshDomain).
    [Collection("SystemBase")]
    public class CheckoutTests
    {
        // A print of a picture file of an input media, as the kiosk puts one in the customer's cart.
        static ProductInfo Print(string product, int copies)
        {
            var path = Path.Combine(Path.GetTempPath(), "checkout-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new System.Drawing.Bitmap(60, 40))
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            var source = new FileImageSource(path);
            source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
            var print = new ProductInfo(product, "Local");
            print.NumberOfCopies = copies;
            Assert.True(print.AddInput(new ProductEdits(new ImageEdits(source))));
            return print;
        }

        // The order summary of a customer's task lists the prints in the cart that the kiosk's customer session holds,
        // a line each with its copies and its price from the shipped prices (the cart's pricing helper).
        static void OrderSummaryListsTheCartsPrints()
        {
            // WinForms starts on this thread before the customer session (its MIKE) exists (see KioskStartTests)
            System.Windows.Forms.Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.True(cart.AddProduct(Print("4x6", 2)));
            Assert.True(cart.AddProduct(Print("5x7", 1)));
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;

            var controller = new FormOrderSummaryController(navigator);
            controller.EnteringForm();

            Assert.Equal(2, controller.LineItemCount);
            Assert.Equal("4x6 Print", controller.GetLineItemName(0));
            Assert.Equal(2, controller.GetLineItemQuantity(0));
            Assert.Contains("0.78", controller.GetLineItemAmountFormatted(0));
            Assert.Equal("5x7 Print", controller.GetLineItemName(1));
            Assert.Equal(1, controller.GetLineItemQuantity(1));
            Assert.Contains("1.99", controller.GetLineItemAmountFormatted(1));
        }

        [Fact]
        public void OrderSummaryListsTheCartsPrintsWithTheirPrices()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(OrderSummaryListsTheCartsPrints));
        }

        // The order summary's checkout (Place Order) of a cart of two prints: the session's order in the kiosk's database
        // gets both prints with their copies and, from MIKE's conversion, their revenue; CURRENTORDERID names it, the receipt
        // printer (its port: a file here) prints the receipt of both lines and the number of items, and the checkout reaches
        // the thanks screen.
        static void CheckoutMakesTheOrderOfTheCartAndShowsTheThanks()
        {
            System.Windows.Forms.Application.DoEvents();
            DeviceManager.Instance.InitDevices();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.True(cart.AddProduct(Print("4x6", 2)));
            Assert.True(cart.AddProduct(Print("5x7", 1)));
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;
            state.CurrentView = "orderSummary";
            var summary = new FormOrderSummaryController(navigator);
            summary.EnteringForm();

            summary.HandleAction();

            var sessionState = (Hashtable)session.GetBusinessObject("session-state");
            int orderId = (int)sessionState["CURRENTORDERID"];
            Assert.Equal((int)((IOrderAccessor)session.GetBusinessObject("order-accessor")).Order.Id, orderId);
            var products = ((IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId)).GetChild("ProductCollection")).FindRows("", "productId");
            Assert.Equal(new[] { "4x6", "5x7" }, products.Select(p => (string)p["productIdentifier"]));
            Assert.Equal(new[] { 2, 1 }, products.Select(p => (int)p["numberOfCopies"]));
            Assert.Equal(new[] { 0.78m, 1.99m }, products.Select(p => p["revenue"] is DBNull ? -1m : Convert.ToDecimal(p["revenue"])));
            var deadline = DateTime.Now.AddSeconds(60);
            while (state.CurrentView != "checkoutThanks" && DateTime.Now < deadline)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("checkoutThanks", state.CurrentView);
            var receipt = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(
                Directory.GetFiles(PathAccessor.Qualify("{device-output}"), "commport*.bin").Single()));
            Assert.Contains("4x6 Print", receipt);
            Assert.Contains("5x7 Print", receipt);
            Assert.Contains("Number of items: 3", receipt);
        }

        [Fact]
        public void CheckoutMakesTheOrderOfTheCartAndShowsTheThanksScreen()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CheckoutMakesTheOrderOfTheCartAndShowsTheThanks));
        }

        // The order summary's Enter Code, offered while a discount of ShoppingCart\Discounts waits for a code, leads to
        // the code screen: a code no discount knows and one that does not validate are refused with their texts; the
        // discount's own code goes into the cart and leads back to the order summary, which offers Enter Code no more.
        static void EnterCodePutsTheDiscountIntoTheCart()
        {
            System.Windows.Forms.Application.DoEvents();
            Cfg.SetString(@"ShoppingCart\Discounts", "Spring", "<Configuration><Value Name=\"Prefix\">SPRING</Value>" +
                "<Value Name=\"CodeOverride\">10</Value><Value Name=\"RequiresPromoCode\">true</Value></Configuration>");
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var cart = (Velneto.RetailPlatform.ShoppingCart.ShoppingCart)session.GetBusinessObject("shopping-cart");
            Assert.True(cart.AddProduct(Print("4x6", 2)));
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;
            state.CurrentView = "orderSummary";
            var summary = new FormOrderSummaryController(navigator);
            summary.EnteringForm();
            Assert.True(summary.IsPromoCodeEnabled);

            summary.DiscountCodePressed();

            Assert.Equal("orderSummaryDiscountCode", state.CurrentView);
            var form = Assert.IsType<Velneto.PM.Views.Keyboards.FormEnterDiscountCode>(ActiveView());
            Func<string, string> enter = code =>
            {
                form.Controls["discountCode"].Text = code;
                form.HandleAction();
                return form.Controls["message"].Text;
            };
            Assert.Equal("This code is not valid.", enter("WINTER10"));
            Assert.Equal("This code cannot be used with this order.", enter("SPRING99"));
            Assert.Equal(0, cart.NumberOfDiscounts);
            Assert.Equal("orderSummaryDiscountCode", state.CurrentView);
            enter("SPRING10");
            Assert.Equal(1, cart.NumberOfDiscounts);
            Assert.Equal("orderSummary", state.CurrentView);
            var back = Assert.IsType<FormOrderSummaryController>(ActiveView().Controller);
            Assert.False(back.IsPromoCodeEnabled);
        }

        [Fact]
        public void EnterCodePutsTheCodesDiscountIntoTheCartAndGoesBackToTheOrderSummary()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(EnterCodePutsTheDiscountIntoTheCart));
        }

        // Shows the views of the navigate values it is given to pass on; records the others.
        class StoppingNavigator : Navigator
        {
            readonly string _passOn;
            public string Last;
            public StoppingNavigator(string graph, string passOn) : base(graph) { _passOn = passOn; }
            public override void Navigate(string navigateValue)
            {
                Last = navigateValue;
                if (navigateValue == _passOn)
                    base.Navigate(navigateValue);
            }
        }

        // The customer information's privacy notice button ("PrivacyNotice") leads to the privacy notice
        // (FormPrivacyNotice); its Accept records the answer in the session's state (AcceptPrivacyNotice) and leads
        // back to the customer information.
        static void PrivacyNoticeAcceptedIsRecorded()
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var navigator = new StoppingNavigator("Prints", "PrivacyNotice");
            navigator.CurrentState = state;
            state.CurrentView = "checkoutCustomerInfo";
            // a notice with a word longer than a line (a web address): the form lays it into lines and shows
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "data", "AppText.mdb")))
            {
                db.Open();
                var text = db.CreateCommand();
                text.CommandText = "UPDATE Messages SET [English - US]='Read it at https://www.example.com/customer-privacy-notice.html or ask us.' " +
                    "WHERE [Message Description]='FormPrivacyNotice.Text'";
                Assert.Equal(1, text.ExecuteNonQuery());
            }

            navigator.Navigate("PrivacyNotice");

            Assert.Equal("checkoutPrivacyNotice", state.CurrentView);
            Assert.IsType<Velneto.PM.Views.Misc.FormPrivacyNotice>(ActiveView());
            var notice = Assert.IsType<Velneto.PM.Views.Misc.FormPrivacyNoticeController>(ActiveView().Controller);
            notice.AcceptPrivacyNotice();
            Assert.Equal(true, ((Hashtable)session.GetBusinessObject("session-state"))["AcceptPrivacyNotice"]);
            Assert.Equal("checkoutCustomerInfo",
                UIPConfiguration.Config.GetNavigationGraphSettings("Prints").GetNode("checkoutPrivacyNotice").GetNavigateToView(navigator.Last));
        }

        [Fact]
        public void PrivacyNoticeAcceptRecordsTheAnswerAndLeadsBackToTheCustomerInfo()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PrivacyNoticeAcceptedIsRecorded));
        }

        // The start of the order with its recipe (StartFulfillingOrderWithRecipeController) that fails (the session names
        // no current order) goes on ("continue") telling the output progress screen that the order did not start
        // (ORDERCONVERSIONRESULT false), as the start without a recipe does.
        static void OrderWithRecipeThatDoesNotStart()
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var navigator = new StoppingNavigator("Prints", "none");
            navigator.CurrentState = state;

            new Velneto.PM.Views.Checkout.StartFulfillingOrderWithRecipeController(navigator).ShouldShowView();

            Assert.Equal("continue", navigator.Last);
            Assert.Equal(false, ((Hashtable)session.GetBusinessObject("session-state"))["ORDERCONVERSIONRESULT"]);
        }

        [Fact]
        public void OrderWithRecipeThatDoesNotStartIsReportedToTheOutputProgress()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(OrderWithRecipeThatDoesNotStart));
        }

        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        // runs the message loop until the condition holds (at most 60 s)
        internal static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveView().ViewName);
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // The kiosk's own start (Program.Start) on to its main menu (the attract loop touched).
        internal static void StartTheKioskToTheMainMenu()
        {
            Application.DoEvents();
            Velneto.PM.Kiosk.Program.Start();
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            TouchTheAttractLoop();
        }

        // the attract loop touched once its process runs (a test's domain does not unload while it runs): the main menu
        static void TouchTheAttractLoop()
        {
            Pump(() =>
            {
                if (ActiveView().ViewName == "attractLoop" && AttractLoopMonitor.AttractLoopRunning)
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(ActiveView(), new object[] { EventArgs.Empty });
                return ActiveView().ViewName == "mainMenu";
            });
        }

        // The kiosk started with two pictures in its input folder: the Prints item's thumbnail screen of a print of each
        // (atPrintsInput: run on the Prints task's session at its input select screen).
        internal static Velneto.PM.Views.Preview.FormBatchSelectTN6Controller PrintsThumbnailsOfTwoPictures(Action<ISession> atPrintsInput = null)
        {
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            foreach (var name in new[] { "beach", "garden" })
                using (var picture = new System.Drawing.Bitmap(60, 40))
                    picture.Save(Path.Combine(input, name + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            StartTheKioskToTheMainMenu();
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            menu.MenuButtonPressed(menu.ButtonTag(0));
            var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            atPrintsInput?.Invoke(SessionManager.Instance.GetTaskSession(inputs.State.TaskId));
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            Pump(() => ActiveView().ViewName != "printsCheckForImages");
            return (Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)ActiveView().Controller;
        }

        // The kiosk started with two pictures in its input folder: the Prints item's order summary of a print of each
        // (atPrintsInput: run on the Prints task's session at its input select screen).
        static FormOrderSummaryController PrintsOrderSummaryOfTwoPictures(Action<ISession> atPrintsInput = null)
        {
            var thumbnails = PrintsThumbnailsOfTwoPictures(atPrintsInput);
            thumbnails.SelectAll();
            thumbnails.HandleAction();
            Pump(() => ActiveView().ViewName != "printsSelectTN6");
            return Assert.IsType<FormOrderSummaryController>(ActiveView().Controller);
        }

        // The order summary's Start Over (confirmed) abandons the customer's session (EndAbandon): the kiosk goes back to the
        // attract loop (touched: the main menu), the order cancelled and the pictures copied into its folder deleted.
        static void StartOverCancelsTheOrder()
        {
            var summary = PrintsOrderSummaryOfTwoPictures();
            var session = SessionManager.Instance.GetTaskSession(summary.State.TaskId);
            int orderId = (int)((IOrderAccessor)session.GetBusinessObject("order-accessor")).Order.Id;
            var folder = Path.Combine(PathAccessor.Qualify("{customer-assets-root}"), "Order_" + orderId);
            Pump(() => Directory.Exists(folder) && Directory.GetFiles(folder).Length == 2);

            summary.HandleStartOver();

            Pump(() => ActiveView().ViewName == "attractLoop");
            TouchTheAttractLoop();
            Assert.Equal((int)OrderStatus.CANCELLED, Convert.ToInt32(((IRow)new BOFactory().GetBO("Order", orderId))["status"]));
            Assert.True(!Directory.Exists(folder) || Directory.GetFiles(folder).Length == 0);
        }

        [Fact]
        public void StartOverAtTheOrderSummaryCancelsTheOrderBackToTheAttractLoop()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(StartOverCancelsTheOrder));
        }

        // Started from the kiosk's start with two pictures in its input folder, the Prints item's order summary's More
        // Shopping goes back to the main menu keeping the customer's cart: the Prints item started again has both prints.
        static void MoreShoppingKeepsTheCart()
        {
            var summary = PrintsOrderSummaryOfTwoPictures();

            summary.MoreShoppingPressed();

            Pump(() => ActiveView().ViewName == "mainMenu");
            Pump(() => ((Control)ActiveView()).Controls.Find("currentOrderIndicator", true)[0].Visible);   // shown again once the task ended
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());   // its "Your order" of the cart
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            menu.MenuButtonPressed(menu.ButtonTag(0));
            ISession session = SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            Assert.Equal(2, ((IShoppingCart)session.GetBusinessObject("shopping-cart")).NumberOfProducts);
        }

        [Fact]
        public void MoreShoppingGoesBackToTheMainMenuKeepingTheCart()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MoreShoppingKeepsTheCart));
        }

        // Checkout of two prints whose pictures the background copy has not copied (stopped before the pictures are
        // found): the copy progress screen (checkoutCopyProgress) copies both into the order's folder before the order
        // is made, then the thanks follow.
        static void CheckoutCopiesThePicturesNotCopiedYet()
        {
            Velneto.PM.MIKEObjects.MIKE mike = null;
            var summary = PrintsOrderSummaryOfTwoPictures(session =>
            {
                mike = (Velneto.PM.MIKEObjects.MIKE)session.GetBusinessObject("mike");
                mike.TerminateBackgroundCopyOperations();
            });
            Assert.Equal(2, mike.NumberOfFilesToCopy(false));
            var views = new System.Collections.Generic.List<string>();

            summary.HandleAction();

            Pump(() =>
            {
                views.Add(ActiveView().ViewName);
                return ActiveView().ViewName == "checkoutThanks";
            });
            Assert.Contains("checkoutCopyProgress", views);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
            var sources = mike.GetSources("source-collection0");
            Assert.Equal(2, sources.Length);
            Assert.All(sources, source => Assert.True(File.Exists(source.Source.CopiedFileName)));
            Assert.Equal(0, mike.NumberOfFilesToCopy(false));
        }

        [Fact]
        public void CheckoutCopiesThePicturesNotCopiedYetBeforeTheOrder()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CheckoutCopiesThePicturesNotCopiedYet));
        }

        // The thanks screen's Previous, once the order is placed, ends the task as its action does: back to the main
        // menu, the customer's session completed (the order is not cancelled). Every graph of uip.xml with the thanks screen leads its Previous where its action goes.
        static void ThanksPreviousEndsTheTask()
        {
            var summary = PrintsOrderSummaryOfTwoPictures();
            summary.HandleAction();
            Pump(() => ActiveView().ViewName == "checkoutThanks");
            var session = SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            int orderId = (int)((Hashtable)session.GetBusinessObject("session-state"))["CURRENTORDERID"];

            ((KioskFormBase)ActiveView()).HandlePrevious();

            Pump(() => ActiveView().ViewName == "mainMenu");
            Assert.NotEqual((int)OrderStatus.CANCELLED, Convert.ToInt32(((IRow)new BOFactory().GetBO("Order", orderId))["status"]));
            var uip = new System.Xml.XmlDocument();
            uip.Load(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var graphs = uip.SelectNodes("//navigationGraph[node/@view='checkoutThanks']/@name").Cast<System.Xml.XmlNode>().Select(n => n.Value).ToArray();
            Assert.Contains("MakeCD", graphs);
            foreach (var name in graphs)
            {
                var thanks = UIPConfiguration.Config.GetNavigationGraphSettings(name).GetNode("checkoutThanks");
                Assert.Equal(thanks.GetNavigateToView("action"), thanks.GetNavigateToView("previous"));
            }
        }

        [Fact]
        public void ThanksScreensPreviousEndsTheTaskAsItsActionDoes()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ThanksPreviousEndsTheTask));
        }

        // The order placed at the kiosk reaches fulfilment: checkout's start (StartFulfillingOrderController) starts it on the
        // kiosk's flow controller (permanent service "Flow Controller") with the kiosk's recipe (EnablerManager DestinationRecipe),
        // whose misc setup worker numbers the order (the last four digits of its id) before its print; the order completes and
        // order management (OmOrderMonitor) lists it with the completed orders. The thanks screen's Start Over then ends the
        // customer's session keeping the order complete and its pictures in its folder (customer/Order_N).
        static void PlacedOrderRunsOnTheFlowAndKeepsItsPictures()
        {
            var summary = PrintsOrderSummaryOfTwoPictures();
            summary.HandleAction();
            Pump(() => ActiveView().ViewName == "checkoutThanks");
            var thanks = ActiveView().Controller;
            var session = SessionManager.Instance.GetTaskSession(thanks.State.TaskId);
            int orderId = (int)((Hashtable)session.GetBusinessObject("session-state"))["CURRENTORDERID"];
            Func<IRow> order = () => (IRow)new BOFactory().GetBO("Order", orderId);
            Pump(() => Convert.ToInt32(order()["status"]) == (int)OrderStatus.COMPLETE);
            var id = orderId.ToString();
            Assert.EndsWith(id.Length < 4 ? id.PadLeft(4, '0') : id.Substring(id.Length - 4), (string)order()["orderNumber"]);
            Pump(() =>
            {
                Velneto.PM.OrderManagementSupport.OmOrderMonitor.Instance.LoadCachedCompletedOrders();
                return Velneto.PM.OrderManagementSupport.OmOrderMonitor.Instance.CompletedOrders.Contains(orderId);
            });

            ((IKioskStartOverHandler)thanks).HandleStartOver();

            Pump(() => ActiveView().ViewName != "checkoutThanks");
            Assert.Equal((int)OrderStatus.COMPLETE, Convert.ToInt32(order()["status"]));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(PathAccessor.Qualify("{customer-assets-root}"), "Order_" + orderId)).Length);
        }

        [Fact]
        public void PlacedOrderRunsOnTheFlowToItsEndAndTheThanksStartOverKeepsItAndItsPictures()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PlacedOrderRunsOnTheFlowAndKeepsItsPictures));
        }

        // A customer who gives an e-mail address at checkout is told by e-mail when the order is done: where the order's
        // destination asks for the customer (DLX FulfilledLocation of Local, its MediaType and its ServiceLevel's
        // NeedsCustomerInfo, set here) the customer information screen follows the order's making with its lines over its
        // background; its Done, where the store tells the customer by e-mail (CustomerInfo Email notify and
        // UM_SEND_STATUS_TO_CUSTOMER_ENABLED, set here), writes the customer, notificationFieldName email, into the
        // order, where OMS reads it.
        static void CustomerInfoEmailReachesTheOrder()
        {
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(PathAccessor.Qualify("{sql-server-data}"), "DLX.db")))
            {
                db.Open();
                using (var command = db.CreateCommand())
                {
                    command.CommandText = "INSERT INTO [FulfilledLocation]([destination],[serviceLevel],[slotWhereFulfilled]) VALUES ('Local',0,1);" +
                        "INSERT INTO [ProductDestinationProperty]([Destination],[PropertyName],[PropertyValue]) VALUES ('Local','MediaType','thermal');" +
                        "INSERT INTO [ServiceLevel]([ServiceLevel],[Destination],[UIName],[NeedsCustomerInfo]) VALUES ('0','Local','Instant',1);";
                    command.ExecuteNonQuery();
                }
            }
            Cfg.SetBool(@"CustomerInfoValues\CustomerInfo\Email", "notify", true);
            new UserModeSettings.UserModeSetting("UM_SEND_STATUS_TO_CUSTOMER_ENABLED").SetEnabled(UserModeSettings.Setup.GetCurrentUserMode(), true);

            PrintsOrderSummaryOfTwoPictures().HandleAction();
            Pump(() => ActiveView().ViewName == "checkoutCustomerInfo");
            var view = (Control)ActiveView();
            var fields = view.Controls.OfType<TextBox>().OrderBy(f => f.Top).ToArray();
            Assert.Equal(4, fields.Length);
            foreach (var field in fields)
                Assert.All(view.Controls.Cast<Control>().Where(c => c != field && c.Bounds.Contains(field.Bounds)),
                    cover => Assert.True(view.Controls.GetChildIndex(field) < view.Controls.GetChildIndex(cover)));
            fields[0].Text = "Ann";
            fields[1].Text = "Lee";
            fields[2].Text = "5551234567";
            fields[3].Text = "ann.lee@example.com";
            int orderId = (int)((Hashtable)SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId).GetBusinessObject("session-state"))["CURRENTORDERID"];
            ((KioskFormBase)view).HandleAction();

            Pump(() => ActiveView().ViewName == "checkoutThanks");
            var customer = (IRow)((IRow)new BOFactory().GetBO("Order", orderId)).GetChild("Customer");
            Assert.Equal("email", customer["notificationFieldName"]);
            Assert.Equal("ann.lee@example.com", ((string)customer["email"]).ToLowerInvariant());
        }

        [Fact]
        public void CustomerInfoEmailAtCheckoutReachesTheOrderForItsCompletionEmail()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CustomerInfoEmailReachesTheOrder));
        }

        // An empty order is refused: the thumbnail screen's Continue with no print selected shows the no-pictures warning
        // (its shipped text) and, once it is closed, stays at the thumbnail screen with nothing in the customer's cart.
        static void ContinueWithNothingSelectedIsRefused()
        {
            var thumbnails = PrintsThumbnailsOfTwoPictures();
            Assert.Equal("printsSelectTN6", ActiveView().ViewName);
            Assert.Equal(0, thumbnails.PrintsOrdered);
            string warning = null;
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                    {
                        var message = box.Controls.Find("messageLabel", true).OfType<Velneto.RetailPlatform.Gui.WinForm.TransparentLabel>().Single();
                        warning = box.MessageDatabaseKey + "=" + Velneto.RetailPlatform.Gui.WinForm.GuiUtils.GetDrawText(message, message);
                        box.Close();
                    }
                };
                answerer.Start();
                ((Velneto.PM.Views.Preview.FormBatchSelectTN6)ActiveView()).HandleAction();
            }

            Assert.Equal("FormBatchSelectTN.NoPicturesWarning=No pictures are selected. Touch a picture to select it.", warning);
            Assert.Equal("printsSelectTN6", ActiveView().ViewName);
            ISession session = SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            Assert.Equal(0, ((IShoppingCart)session.GetBusinessObject("shopping-cart")).NumberOfProducts);
        }

        [Fact]
        public void ContinueAtTheThumbnailScreenWithNothingSelectedIsRefused()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ContinueWithNothingSelectedIsRefused));
        }

        // The thumbnail screen's Continue with a package of prints not filled (prints remaining shown): the warning's
        // Undo (its second button) discards the prints chosen there and goes back, as the previous button's discard
        // does, and does not go on to the order summary.
        static void BundleWarningUndoDiscardsThePrints()
        {
            var thumbnails = PrintsThumbnailsOfTwoPictures();
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(((Control)ActiveView()).Controls.Find("buttonSelectAll", true)[0], new object[] { EventArgs.Empty });
            Assert.Equal(2, thumbnails.PrintsOrdered);
            thumbnails.State["FormBatchSelect.ShowPrintsRemaining"] = true;
            var shown = new System.Collections.Generic.List<string>();
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                    {
                        shown.Add(box.MessageDatabaseKey);
                        box.ButtonPressed = 1;
                        box.Close();
                    }
                };
                answerer.Start();
                ((Velneto.PM.Views.Preview.FormBatchSelectTN6)ActiveView()).HandleAction();
                Assert.Equal("FormBatchSelectTN.BundleWarning", string.Join(",", shown));
                Pump(() => new[] { "mainMenu", "attractLoop", "orderSummary" }.Contains(ActiveView().ViewName));
            }

            Assert.NotEqual("orderSummary", ActiveView().ViewName);
            TouchTheAttractLoop();
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            menu.MenuButtonPressed(menu.ButtonTag(0));
            ISession session = SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            Assert.Equal(0, ((IShoppingCart)session.GetBusinessObject("shopping-cart")).NumberOfProducts);
        }

        [Fact]
        public void UndoInTheBundleWarningDiscardsThePrintsInsteadOfGoingOn()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(BundleWarningUndoDiscardsThePrints));
        }
    }
}
