using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.MainScreen;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's new (XL) main screen (198): its WPF pages are compiled, not run here (Mono has no WPF); its
    // controller, their data context, is driven in the kiosk started from its shipped system base (SetupTests.InFreshDomain).
    [Collection("SystemBase")]
    public class NewMainScreenTests
    {
        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveView().ViewName);
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // The kiosk's start up to its main menu; then the new main screen's controller on the start-up task's navigator
        // (its view, a WinForms form hosting the WPF pages, does not load under Mono).
        static FormKioskNewMainMenuController NewMainScreenAfterTheStart()
        {
            Application.DoEvents();
            Velneto.PM.Kiosk.Program.Start();
            Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            Pump(() =>
            {
                if (ActiveView().ViewName == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ActiveView(), new object[] { EventArgs.Empty });
                return ActiveView().ViewName == "mainMenu";
            });
            return new FormKioskNewMainMenuController(ActiveView().Controller.Navigator);
        }

        // The start menu of the new main screen's view (uip.xml newMainMenu, whose controller is this one).
        static string ShippedStartMenu()
        {
            ViewSettings view = UIPConfiguration.Config.GetViewSettings("newMainMenu");
            Assert.Equal(typeof(FormKioskNewMainMenuController).FullName, UIPConfiguration.Config.GetNamedControllerSettings(view.Controller).Type);
            return view.Navigator.GetAttribute("StartMenu", "");
        }

        // The start menu's items are the screen's categories: a category that is a menu (Photos here, with a slide show
        // graphic: a welcome slide) shows its menu's items; the prints input menu among them is a sub category, whose
        // items show when it is chosen (or, the category's only item, when the category's slide is tapped again once
        // the main menu shows). A category that is no menu (Prints) is launched as the main menu launches it: its task
        // starts at the prints input select screen.
        static void CategoriesShowTheirMenusAndAnApplicationCategoryLaunches()
        {
            Assert.True(Cfg.SetString(@"MenuManager\Menus", "root", "Photos,Prints"));
            Assert.True(Cfg.SetString(@"MenuManager\Menus", "Photos", "PrintsInput"));
            Assert.True(Cfg.SetString(@"MenuManager\MenuItems\Photos\GUI", "MenuPosition", "top"));
            Assert.True(Cfg.SetString(@"MenuManager\MenuItems\Photos\GUI", "SlideShowKey", "MainMenu.PhotosSlide"));
            var screen = NewMainScreenAfterTheStart();
            screen.EnteringForm(screen.OverrideRootMenu(ShippedStartMenu()), false);

            Assert.Equal(new[] { "Photos", "Prints" }, screen.Categories.Cast<MenuCategory>().Select(c => c.CategoryID));
            var slide = Assert.Single(screen.Slides);
            screen.SlideTappedCommand.Execute(slide);
            Assert.Same(screen.Categories[0], screen.SelectedCategory);
            var inputs = Assert.IsType<MenuCategoryContentItem>(Assert.Single(screen.CategoryItems));
            Assert.Equal("PrintsInput", inputs.CategoryItem.ItemName);
            Assert.True(inputs.IsCategory);
            Assert.True(screen.CheckForSubScreenSubCategoryContents);

            MenuCategoryContentItem autoSelected = null;
            screen.ShowSubCategoryItemsOnCategoryItemAutoSelection += item => autoSelected = item;
            screen.SlideTappedCommand.Execute(slide);
            Assert.Same(inputs, autoSelected);
            screen.CategoryContentItemSelectedCommand.Execute(inputs);
            Assert.Same(inputs, screen.SelectedSubCategory);
            Assert.Equal(new[] { "PrintsCardUSB", "PrintsWireless" },
                         screen.SubCategoryItems.Cast<MenuCategoryContentItem>().Select(i => i.CategoryItem.ItemName));
            Assert.Equal("mainMenu", ActiveView().ViewName);

            screen.SelectedCategory = screen.Categories[1];
            Assert.Equal(0, screen.CategoryItemCount);
            Pump(() => ActiveView().ViewName == "printsInput");
            Assert.True(screen.ActionHandled);
        }

        [Fact]
        public void CategoriesShowTheirMenusAndAnApplicationCategoryLaunchesItsTask()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CategoriesShowTheirMenusAndAnApplicationCategoryLaunches));
        }
    }
}
