using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.OrderSummary;
using Velneto.PM.Views.Preview;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's screens (start-up, input select, picture selection and preview), started from the kiosk's
    // start over a copy of its shipped system base, each test in a fresh AppDomain (SetupTests.InFreshDomain).
    [Collection("SystemBase")]
    public class KioskScreensTests
    {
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

        internal static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // From the kiosk's start to the main menu.
        static Velneto.PM.Views.MainScreen.FormKioskMainMenuController MainMenu()
        {
            Application.DoEvents();
            Velneto.PM.Kiosk.Program.Start();
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            Pump(() =>
            {
                if (ActiveView().ViewName == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                    Click((Control)ActiveView());
                return ActiveView().ViewName == "mainMenu";
            });
            return (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
        }

        // From the kiosk's start to the Prints item's thumbnail screen, with two pictures in the input folder.
        static FormBatchSelectTN6Controller ThumbnailsOfTwoPictures()
        {
            Application.DoEvents();
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            foreach (var name in new[] { "beach", "garden" })
                using (var picture = new System.Drawing.Bitmap(60, 40))
                    picture.Save(Path.Combine(input, name + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            var menu = MainMenu();
            menu.MenuButtonPressed(menu.ButtonTag(0));
            var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            Pump(() => ActiveView().ViewName != "printsCheckForImages");
            return (FormBatchSelectTN6Controller)ActiveView().Controller;
        }

        // From the kiosk's start to the Prints item's order summary, with two pictures in the input folder, both selected.
        static FormOrderSummaryController OrderSummaryOfTwoPrints()
        {
            var thumbnails = ThumbnailsOfTwoPictures();
            thumbnails.SelectAll();
            thumbnails.HandleAction();
            Pump(() => ActiveView().ViewName != "printsSelectTN6");
            return Assert.IsType<FormOrderSummaryController>(ActiveView().Controller);
        }

        // The order summary's Review Items button leads to the review screen (FormReviewOrderItems), which lists the
        // order's prints; a changed quantity there is the order's when its Continue leads back to the order summary.
        static void ReviewItemsChangesTheOrdersQuantities()
        {
            OrderSummaryOfTwoPrints();

            Click(((Control)ActiveView()).Controls.Find("reviewOrderBtn", true)[0]);

            Pump(() => ActiveView().ViewName != "orderSummary");
            Assert.Equal("orderSummaryReviewItems", ActiveView().ViewName);
            Assert.IsType<FormReviewOrderItems>(ActiveView());
            var review = Assert.IsType<FormReviewOrderItemsController>(ActiveView().Controller);
            Assert.Equal(2, review.NumberOfThumbnails);
            review.SetThumbnailQuantity(0, 3);

            review.HandleAction();

            Pump(() => ActiveView().ViewName != "orderSummaryReviewItems");
            Assert.Equal("orderSummary", ActiveView().ViewName);
            var summary = Assert.IsType<FormOrderSummaryController>(ActiveView().Controller);
            Assert.Equal(4, summary.GetLineItemQuantity(0));
        }

        [Fact]
        public void ReviewItemsLeadsToTheReviewScreenWhoseQuantitiesTheOrderSummaryShows()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ReviewItemsChangesTheOrdersQuantities));
        }

        // The thumbnail screen's video button (ExtractVideoThumbnailClicked: "extractVideo") leads to the video frames
        // screen (FormVideoExtraction), whose Previous goes back to the thumbnail screen. No video here: the navigate
        // value is given to the screen's navigator as the button gives it.
        static void ExtractVideoLeadsToTheVideoFramesAndBack()
        {
            var thumbnails = ThumbnailsOfTwoPictures();

            thumbnails.Navigator.Navigate("extractVideo");

            Assert.Equal("printsVideoExtraction", ActiveView().ViewName);
            Assert.IsType<Velneto.PM.Views.Selection.FormVideoExtraction>(ActiveView());
            var frames = Assert.IsType<Velneto.PM.Views.Selection.FormVideoExtractionController>(ActiveView().Controller);
            frames.HandlePrevious();
            Pump(() => ActiveView().ViewName != "printsVideoExtraction");
            Assert.Equal("printsSelectTN6", ActiveView().ViewName);
        }

        [Fact]
        public void ExtractVideoLeadsToTheVideoFramesScreenWhosePreviousGoesBackToTheThumbnails()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ExtractVideoLeadsToTheVideoFramesAndBack));
        }

        // The main menu's language button (its left button, shown with UM_LANGUAGE_SCREEN_ENABLED though no second
        // language is set: LanguageSelectionClicked, "languageSelection") leads to the language screen (FormChooseLanguage);
        // a language chosen there leads back.
        static void LanguageSelectionLeadsToTheLanguageScreenAndBack()
        {
            MainMenu();
            Velneto.RetailPlatform.Config.Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_LANGUAGE_SCREEN_ENABLED", true);
            var menu = (KioskFormBase)ActiveView();
            Assert.True(menu.PreviousVisible);

            menu.HandlePrevious();

            Assert.Equal("languageSelection", ActiveView().ViewName);
            Assert.IsType<Velneto.PM.Views.MainScreen.FormChooseLanguage>(ActiveView());
            var names = ((Control)ActiveView()).Controls.OfType<Velneto.RetailPlatform.Gui.WinForm.TransparentLabel>()
                .Select(label => Velneto.RetailPlatform.Gui.WinForm.GuiUtils.GetDrawText(label, label));
            Assert.Contains("English - US", names);    // each language's button is named
            var languages = Assert.IsType<Velneto.PM.Views.MainScreen.FormChooseLanguageController>(ActiveView().Controller);
            languages.LanguageSelected(Velneto.RetailPlatform.Media.Languages.Primary);
            Pump(() => ActiveView().ViewName != "languageSelection");
            Assert.Equal("mainMenu", ActiveView().ViewName);
        }

        [Fact]
        public void LanguageSelectionLeadsToTheLanguageScreenWhoseChoiceGoesBackToTheMainMenu()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(LanguageSelectionLeadsToTheLanguageScreenAndBack));
        }

        // Setup's language screen offers the languages whose texts the text database holds: its last secondary language
        // saved, the main menu's language button (LanguageClicked) switches to it and the menu shows no raw key.
        static void SecondaryLanguageSwitchesTheMainMenusTexts()
        {
            var menu = MainMenu();
            Velneto.PM.TaskEndManagement.TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var setup = Assert.IsType<Velneto.PM.Views.Setup.FormSetupMain>(ActiveView());
            ((ILaunchUIP)setup.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupLanguageButton").Controller).LaunchUIP();
            var screen = Assert.IsType<Velneto.PM.Views.Setup.FormSetupLanguageXL>(ActiveView());
            var secondary = ((Velneto.PM.Views.Setup.FormSetupLanguageController)screen.Controller).GetSecondaryLanguageList().Last().LanguageID;
            var down = screen.Controls.Find("secondaryDown", true).Single();
            while (down.Enabled)
                Click(down);
            screen.HandleAction();
            ((IKioskStartOverHandler)ActiveView().Controller).HandleStartOver();
            Pump(() => ActiveView().ViewName == "mainMenu");
            Assert.Equal(secondary, Velneto.RetailPlatform.Media.Languages.Secondary);

            menu.LanguageClicked();

            Assert.Equal(secondary, Velneto.RetailPlatform.Media.Languages.Current);
            GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
        }

        [Fact]
        public void SecondaryLanguageOfSetupsLanguageScreenSwitchesTheMainMenusTextsWithNoRawKey()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(SecondaryLanguageSwitchesTheMainMenusTexts));
        }

        // The custom selection's enlargement upsell ("upsell", its picture in State image-to-upsell, as its Continue gives
        // it) leads to the upsell screen (FormEnlargementsDialog), whose Continue goes on to the thumbnail screen.
        static void UpsellLeadsToTheEnlargementsDialogAndOn()
        {
            ThumbnailsOfTwoPictures().EditThumbnailClicked(0);
            Pump(() => ActiveView().ViewName != "printsSelectTN6");
            var custom = Assert.IsType<Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller>(ActiveView().Controller);
            custom.State["image-to-upsell"] = ((IBatchInformation)custom.State["context-batch-info"]).GetProductItem(0, 0).ItemDataSupplier;

            custom.Navigator.Navigate("upsell");

            Assert.Equal("printsEnlargementsUpsell", ActiveView().ViewName);
            Assert.IsType<FormEnlargementsDialog>(ActiveView());
            Assert.IsType<FormEnlargementsDialogController>(ActiveView().Controller);
            Click(((Control)ActiveView()).Controls.Find("continueButton", true)[0]);
            Pump(() => ActiveView().ViewName != "printsEnlargementsUpsell");
            Assert.Equal("printsSelectTN6", ActiveView().ViewName);
        }

        [Fact]
        public void UpsellLeadsToTheEnlargementsDialogWhoseContinueGoesOnToTheThumbnails()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(UpsellLeadsToTheEnlargementsDialogAndOn));
        }

        // The scanner input screen's image error, reported from the scanner's thread, hides the current picture's
        // please wait label (and stops its timer) on the screen's own thread.
        static void ScannerImageErrorStopsThePleaseWaitOnTheScreensThread()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<view name=\"scannerInput\" type=\"Velneto.PM.Views.Instructions.FormBatchScannerInput\" />");
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var type = typeof(Velneto.PM.Views.Instructions.FormBatchScannerInput);
            using (var screen = new Velneto.PM.Views.Instructions.FormBatchScannerInput(new ViewSettings(doc.DocumentElement)))
            {
                var label = (Control)type.GetField("currentImagePleaseWaitLabel", flags).GetValue(screen);
                Assert.NotEqual(IntPtr.Zero, screen.Handle);
                type.GetMethod("StartPleaseWaitMessage", flags).Invoke(screen, null);
                var threads = new System.Collections.Generic.List<int>();
                label.VisibleChanged += (s, e) => threads.Add(System.Threading.Thread.CurrentThread.ManagedThreadId);
                var scanner = new System.Threading.Thread(() => type.GetMethod("image_Error", flags).Invoke(screen, new object[] { 0 }));
                scanner.Start();
                while (scanner.IsAlive)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.Null(type.GetField("_pleaseWaitTimer", flags).GetValue(screen));
                Assert.Equal(new[] { System.Threading.Thread.CurrentThread.ManagedThreadId }, threads);
            }
        }

        [Fact]
        public void ScannerImageErrorStopsThePleaseWaitOnTheScreensOwnThread()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ScannerImageErrorStopsThePleaseWaitOnTheScreensThread));
        }
    }
}
