using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.Views.Products;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The greeting card in graph GreetingCards of the shipped uip.xml, with its menu item on
    // (UM_GREETING_CARDS_APP_ENABLED): the card designs come from the content service host (055, started as its own
    // program over the test's copy of the system base, at the address of the kiosk's ContentServiceClient setting), which
    // finds the shipped design of the 5x7 folded card (DLX.sql ContentInfo GC5x7FoldedBirthday, its assets under
    // content\Photo Greeting Card): its theme, then the theme's design, chosen on the designs screen, is the card of the
    // composition (MIKE's GreetingCardProductInstance built from the design's card content), still without a picture, its
    // one picture hole counted; its preview renders, and a picture dragged onto it from the more pictures panel goes into
    // the hole and shows there.
    [Collection("SystemBase")]
    public class GreetingCardTests
    {
        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        static void Pump(Func<bool> until)
        {
            Pump(until, () => "");
        }

        static void Pump(Func<bool> until, Func<string> diagnose)
        {
            DateTime end = DateTime.Now.AddSeconds(90);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveView().ViewName + " " + diagnose());
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // The host program beside a copy of its configuration whose addresses are this test's own ports (the host's
        // shipped ports are ContentServiceHostTests'); the kiosk's ContentServiceClient setting names the same address.
        static Process StartContentServiceHost(string systemBase)
        {
            var program = Path.Combine(systemBase, "contenthost");
            Directory.CreateDirectory(program);
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
            var config = Path.Combine(program, "ContentServiceHost.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("localhost:28780/", "localhost:28784/").Replace("localhost:28781/", "localhost:28785/"));
            Assert.True(Cfg.SetString("ContentServiceClient", "ContentServiceAddress", "http://localhost:28784/ContentService"));
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(program, "ContentServiceHost.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            var host = Process.Start(start);
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            return host;
        }

        static void DesignChosenFromTheContentServiceBecomesTheComposedCard()
        {
            Application.DoEvents();
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_GREETING_CARDS_APP_ENABLED", true);
            var systemBase = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Directory.CreateDirectory(Path.Combine(systemBase, "input"));
            using (var picture = new Bitmap(700, 1000))
            {
                using (var g = Graphics.FromImage(picture))
                    g.Clear(Color.Red);
                picture.Save(Path.Combine(systemBase, "input", "portrait.jpg"), ImageFormat.Jpeg);
            }
            var host = StartContentServiceHost(systemBase);
            try
            {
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
                var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                var labels = Enumerable.Range(0, menu.TopMenuItemCount).Select(i => menu.LabelDatabaseKey(i)).ToList();
                int item = labels.IndexOf("MainMenu.GreetingCards");
                Assert.True(item >= 0, string.Join(",", labels) + " " + Velneto.PM.KioskMenuManagement.KioskMenuManager.Mgr.GetMenuItemAvailability("GreetingCards"));
                menu.MenuButtonPressed(menu.ButtonTag(item));
                Pump(() => ActiveView().ViewName != "mainMenu");
                Assert.Equal("greetingCardInput", ActiveView().ViewName);
                var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                inputs.MenuButtonPressed(inputs.ButtonTag(0));
                Pump(() => ActiveView().ViewName != "greetingCardInput" && ActiveView().ViewName != "greetingCardCheckForImages");

                Assert.Equal("greetingCardDesigns", ActiveView().ViewName);
                var designs = Assert.IsType<FormCreativesGreetings>(ActiveView());
                var cell = (CreativeThumb)typeof(FormCreativesGreetings).GetField("imageCell1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(designs);
                var creatives = (FormCreativesGreetingsController)designs.Controller;
                Func<string> shown = () => creatives.GetCurrentState() + " " + creatives.NumberOfCreativesInTab(0) + " " + (creatives.NumberOfCreativesInTab(0) > 0 ? creatives.GetCreativeID(0, 0) : "") + " " + cell.Visible + " " + cell.PictureVisible;

                // the product's themes (groups of GROUP2), then the theme's designs
                Pump(() => creatives.GetCurrentState() == FormCreativesGreetingsController.GreetingsState.TAB_CONTENT && cell.PictureVisible, shown);
                Assert.Equal("Birthday", creatives.GetCreativeID(0, 0));
                GuiControlsTests.AssertScreenKeysResolve(designs);
                Click(cell);
                Pump(() => creatives.GetCurrentState() == FormCreativesGreetingsController.GreetingsState.DETAIL_CONTENT
                    && creatives.GetCreativeID(0, 0) == "Happy Birthday" && cell.PictureVisible, shown);
                Click(cell);
                Pump(() => ActiveView().ViewName != "greetingCardDesigns", shown);

                Assert.Equal("greetingCardComposition", ActiveView().ViewName);
                var composition = Assert.IsType<FormGreetingCardComposition>(ActiveView());
                var controller = (FormGreetingCardCompositionController)composition.Controller;
                var card = Assert.IsType<GreetingCardProductInstance>(controller.GetProductInstance());
                Assert.Equal("GC5x7FoldedBirthday", card.GreetingCard.CardContent.Id);
                Assert.Equal(0, card.NumberOfItemsInProduct);
                Assert.Equal(1, card.MaxItems);     // the design's one picture hole

                // the card's preview renders (else the screen says MyGreetings.CouldNotDisplayCard); the picture dropped
                // from the more pictures panel onto the preview goes into the card's hole, and the preview shows it there
                var editor = (Control)typeof(FormGreetingCardComposition).GetProperty("CompositionEditor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(composition);
                Func<int> redPixels = () =>
                {
                    using (var shown = new Bitmap(editor.Width, editor.Height))
                    {
                        editor.DrawToBitmap(shown, new Rectangle(0, 0, shown.Width, shown.Height));
                        int red = 0;
                        for (int y = 0; y < shown.Height; y += 4)
                            for (int x = 0; x < shown.Width; x += 4)
                            {
                                var c = shown.GetPixel(x, y);
                                red += c.R > 200 && c.G < 60 && c.B < 60 ? 1 : 0;
                            }
                        return red;
                    }
                };
                int messages = 0;
                string unresolved = null;
                var closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (o, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                    {
                        messages++;
                        try { GuiControlsTests.AssertScreenKeysResolve(box); } catch (Exception x) { unresolved = x.Message; }
                        box.Close();
                    }
                };
                closer.Start();
                Pump(() => Application.OpenForms.OfType<FormMorePicturesPanel>().Any(p => p.Visible) || messages > 0);
                Assert.Equal(0, messages);
                Assert.Equal(0, redPixels());
                // the panel is owned by the screen's window (the kiosk's container: owned by the child view, it lay under
                // the screen), and a press on its cell's picture drags it, let go on the preview
                var panel = Application.OpenForms.OfType<FormMorePicturesPanel>().Single(p => p.Visible);
                GuiControlsTests.AssertScreenKeysResolve(composition);
                GuiControlsTests.AssertScreenKeysResolve(panel);
                composition.HandleAction();   // Done with the hole empty: the photos needed message, its OK's graphic
                Assert.Equal(1, messages);
                Assert.Null(unresolved);
                messages = 0;
                Assert.Same(composition.TopLevelControl, panel.Owner);
                var thumb = (Velneto.PM.GUIComponents.TNScrollImageCellSimple)panel.Controls.Find("imageCell0", true).Single();
                var viewer = (Control)typeof(Velneto.PM.GUIComponents.TN32ImageCellXL).GetField("imaViewer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(thumb);
                Pump(() => thumb.Picture != null);
                Cursor.Position = viewer.PointToScreen(new Point(viewer.Width / 2, viewer.Height / 2));
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                var drag = Application.OpenForms.OfType<Velneto.PM.GUIComponents.DragWindow>().Single();
                Cursor.Position = editor.PointToScreen(new Point(editor.Width / 2, editor.Height / 2));
                typeof(Velneto.PM.GUIComponents.DragWindow).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(drag, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Assert.Equal(1, card.NumberOfItemsInProduct);
                Pump(() => redPixels() > 0 || messages > 0);
                Assert.Equal(0, messages);
                closer.Stop();

                // the hole's rectangle is centred on the preview: a preview 200 by 100 larger moves it by half of that
                controller.PreviewSize = new Size(1000, 1000);
                var hole = controller.GetHoleRectangle(0);
                controller.PreviewSize = new Size(1200, 1100);
                var moved = controller.GetHoleRectangle(0);
                Assert.Equal(new Point(hole.X + 100, hole.Y + 50), moved.Location);
            }
            finally
            {
                if (!host.HasExited)
                    host.Kill();
                host.WaitForExit(5000);
            }
        }

        [Fact]
        public void TheProductsDesignsComeFromTheContentServiceAndTheChosenOneIsTheCard()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(DesignChosenFromTheContentServiceBecomesTheComposedCard));
        }
    }
}
