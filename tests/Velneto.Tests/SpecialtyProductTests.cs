using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using CTS = Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Xunit;

namespace Velneto.Tests
{
    // Specialty products (the photo book of the kiosk's MIKE): their pages' CTS files, over a copy of the
    // kiosk's shipped system base in a fresh AppDomain (the pages read their settings through Cfg).
    [Collection("SystemBase")]
    public class SpecialtyProductTests
    {
        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase"));
            var domain = AppDomain.CreateDomain("specialty-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        class NotCancelled : ICheckConversionCancellation
        {
            public void AboutToCheckForCancel(string boType, string identifyingInfo) { }
            public bool ConversionCancelled { get { return false; } }
        }

        // An interface's stand-in: a property keeps what is set on it, a member given an answer (by its name: get_X,
        // Method) gives that, any other the type's default.
        class Fake<T> : RealProxy
        {
            readonly Dictionary<string, Func<object[], object>> _answers = new Dictionary<string, Func<object[], object>>();
            readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
            public Fake() : base(typeof(T)) { }
            public Fake<T> On(string member, Func<object[], object> answer) { _answers[member] = answer; return this; }
            public T Object { get { return (T)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                object result;
                Func<object[], object> answer;
                if (_answers.TryGetValue(method.Name, out answer))
                    result = answer(call.Args);
                else if (method.Name.StartsWith("set_"))
                    result = _properties[method.Name.Substring(4)] = call.Args[0];
                else if (!_properties.TryGetValue(method.Name.Replace("get_", ""), out result) && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                    result = Activator.CreateInstance(method.ReturnType);
                return new ReturnMessage(method.ReturnType == typeof(void) ? null : result, null, 0, call.LogicalCallContext, call);
            }
        }

        // A photo book page holding one picture (in a hole of the whole page), in the given book.
        static IPhotoBookPage BookPage(IProductCompoundInput picture, IPhotoBook book = null)
        {
            var hole = new Fake<IProductInputHole>().On("get_Input", a => picture).On("get_ImageNormalizedRoi", a => new Roi(0, 0, 1, 1));
            return new Fake<IPhotoBookPage>().On("get_Holes", a => new List<IProductInputHole> { hole.Object }).On("get_MyBook", a => book).Object;
        }

        static IProductCompoundInput Picture(IProductInputImage image = null)
        {
            image = image ?? new Fake<IProductInputImage>().Object;
            return new Fake<IProductCompoundInput>().On("get_ProductInputImage", a => image).Object;
        }

        // The photo book composition's controller over the given pages (page 0 the current one), in a task state when given one.
        class BookController : FormPhotoBookCompositionController
        {
            public BookController(IPhotoBookPage[] pages, State state = null) : base(state == null ? null : NewNavigator(state))
            {
                _pbProdInstance = new Fake<IPhotoBookProductInstance>().On("GetPhotoBookPage", a => pages[a.Length == 0 ? 0 : (int)a[0]]).Object;
            }
            static Navigator NewNavigator(State state)
            {
                UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
                return new Navigator("Prints") { CurrentState = state };
            }
            protected override IProductItem CreateNewItem(int imageIndex) { return null; }
        }

        // A theme background's own layout region (its metadata's LayoutRegion, in the page size it names) is the region
        // a photo book page lays out in, normalized; a background whose metadata names none has none.
        [Fact]
        public void BackgroundLayoutRegionComesFromItsMetadata()
        {
            string metadata = Path.Combine(Path.GetTempPath(), "bg-meta-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(metadata, "<Backgrounds><Background id='default'/><Background id='leaves'>" +
                "<LayoutRegion PageWidth='8' PageHeight='4' X='2' Y='1' Width='4' Height='2'/></Background></Backgrounds>");
            try
            {
                double width, height;
                Roi region = new Background("en", "leaves", "Leaves", "leaves.jpg", metadata).GetLayoutRegion(out width, out height);
                Assert.Equal(new[] { 8d, 4d, 0.25, 0.25, 0.5, 0.5 }, new[] { width, height, region.XLoc, region.YLoc, region.Width, region.Height });
                Assert.Null(new Background("en", "plain", "Plain", "plain.jpg", metadata).GetLayoutRegion(out width, out height));
            }
            finally
            {
                File.Delete(metadata);
            }
        }

        // A photo book page laid out by a CTS file goes into an order as the CTS file of its layout, scaled to the page of
        // its product (the shipped catalog's 6x4 inch "4x6"), with the theme's background picture put under the layout's
        // picture and text layers.
        [Fact]
        public void CtsPageGoesIntoTheOrderWithItsLayoutAndTheThemeBackground()
        {
            InFreshDomain(() => Run(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "photobook-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    var writer = new SimpleCTSWriter(8.0, 6.0);
                    writer.Add(new SimpleCTSWriter.Image(0.5, 0.5, 4.0, 5.0));
                    writer.Add(new SimpleCTSWriter.Text("Summer", 5.0, 0.5, 2.5, 0.5, "Arial", 12));
                    string layout = Path.Combine(folder, "layout.xml");
                    writer.Write(layout);
                    string backgroundPicture = Path.Combine(folder, "leaves.jpg");

                    var productInfo = new ProductInfo("4x6");
                    productInfo.SetSpecFileName(layout, false);
                    var page = new PhotoBookCTSPage(productInfo, layout, 0, folder);
                    page.Background = new Background("en", "leaves", "Leaves", backgroundPicture);
                    ConversionErrorType err;
                    page.PrepareForConversion(null, new NotCancelled(), out err);

                    string pageCts = productInfo.GetAttribute("SpecFileName") as string;
                    Assert.NotEqual(layout, pageCts);
                    CTS.CTSFile written = CTS.CTSFile.ReadFile(pageCts);
                    Assert.Equal("6", written.Canvas[0].Width);
                    CTS.Layer[] layers = written.Canvas[0].Layer;
                    Assert.Equal(CTS.CTSFile.ReadFile(layout).Canvas[0].Layer.Length + 1, layers.Length);
                    var background = (CTS.Image)layers[0].Item;
                    Assert.Equal(backgroundPicture, ((CTS.ImageFile)background.ImageSource.Item).Pathname);
                    Assert.True(CTS.CTSExtensions.IsNonReferencingImageHole(written, layers[1]));
                }
                finally
                {
                    try { Directory.Delete(folder, true); } catch (IOException) { }
                }
            }));
        }

        // A photo book page laid out by a CTS file whose picture hole is still empty goes into the order as a page of
        // its layout's CTS file, its conversion without error.
        [Fact]
        public void CtsPageWithAnEmptyHoleConvertsToAnOrderPageOfItsLayout()
        {
            InFreshDomain(() => Run(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "photobook-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    var writer = new SimpleCTSWriter(8.0, 6.0);
                    writer.Add(new SimpleCTSWriter.Image(0.5, 0.5, 4.0, 5.0));
                    string layout = Path.Combine(folder, "layout.xml");
                    writer.Write(layout);

                    var productInfo = new ProductInfo("4x6");
                    productInfo.SetSpecFileName(layout, false);
                    var page = new PhotoBookCTSPage(productInfo, layout, 0, folder);
                    ConversionErrorType err;
                    var converted = (ROX.SpecialtyPage)page.ConvertToROXObject(new ROX.Order(), null, new ROX.SessionData(), new NotCancelled(), out err);

                    Assert.Equal(ConversionErrorType.NoError, err);
                    Assert.NotNull(converted);
                    Assert.Equal(layout, converted.CTSFileName);
                }
                finally
                {
                    try { Directory.Delete(folder, true); } catch (IOException) { }
                }
            }));
        }

        // A calendar page laid out by a CTS file whose layer is a calendar grid that takes pictures (230 CalendarCTSPage):
        // with its month on the grid, a picture put on a date gets a cell hole of its own at the date's cell; another
        // picture for the same date is refused with the one there (for the calendar to swap), and removing the picture
        // takes its cell hole away again.
        [Fact]
        public void CalendarCtsPagePutsAPictureOnTheCellOfADateOfItsGrid()
        {
            InFreshDomain(() => Run(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "calendar-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    var writer = new SimpleCTSWriter(8.0, 6.0);
                    writer.Add(new SimpleCTSWriter.Image(0.5, 0.5, 7.0, 5.0));
                    string layout = Path.Combine(folder, "month.xml");
                    writer.Write(layout);
                    CTS.CTSFile cts = CTS.CTSFile.ReadFile(layout);
                    cts.Canvas[0].Layer[0].Mask = new CTS.Mask
                    {
                        ImageSource = new CTS.ImageSource { MetaDatum = new[] { new CTS.MetaDatum { Tag = "CalendarAcceptsUserImages", Datum = "true" } } }
                    };
                    CTS.CTSFile.WriteFile(cts, layout);

                    var productInfo = new ProductInfo("4x6");
                    productInfo.SetSpecFileName(layout, false);
                    var page = new Velneto.RetailPlatform.Calendar.CalendarCTSPage(productInfo, layout, 0, folder, true, null, null);
                    int grid = page.Holes.FindIndex(h => h is Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputCalendarGridHole);
                    Assert.True(grid >= 0);
                    var month = new CalendarMonth { Year = 2027, Month = 3, FirstDayOfWeek = 0 };
                    Assert.True(page.AddInputs(new[] { grid }, month));

                    var first = new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits();
                    var second = new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits();
                    Velneto.RetailPlatform.Imaging.ImageObjects.IProductCompoundInput existing;
                    Assert.True(page.AddInputToCalendarGridDate(first, grid, 15, out existing));
                    var cells = page.GetCellHolesForGrid(grid);
                    Assert.Single(cells);
                    Assert.Same(first, cells[0].Input);
                    Assert.Equal(month.CellIndexForDay(15), ((Velneto.RetailPlatform.Imaging.ImageObjects.ICalendarGridCellHoleDescriptor)
                        ((Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputManualHole)cells[0]).HoleDescriptor).CellIndex);

                    Assert.False(page.AddInputToCalendarGridDate(second, grid, 15, out existing));
                    Assert.Same(first, existing);
                    Assert.False(page.AddInputToCalendarGridDate(second, grid, 32, out existing));

                    page.RemoveInput(first);
                    Assert.Empty(page.GetCellHolesForGrid(grid));
                }
                finally
                {
                    try { Directory.Delete(folder, true); } catch (IOException) { }
                }
            }));
        }

        // The thumbnail of a photo book page without a background gives it a picture of its own as one, while
        // another page is the current one.
        [Fact]
        public void PhotoBookPageWithoutBackgroundGetsItsOwnPictureAsBackground()
        {
            InFreshDomain(() => Run(() =>
            {
                IProductCompoundInput own = Picture();
                var pages = new[] { BookPage(Picture()), BookPage(own) };
                new BookController(pages).GetThumbnailPage(1);
                Assert.Same(own.ProductInputImage, pages[1].BackgroundUserImage);
                Assert.Null(pages[0].BackgroundUserImage);
            }));
        }

        // A design applied to a page that is not the current one takes the picture background off that page, and
        // leaves the current page's.
        [Fact]
        public void PhotoBookDesignAppliedToAPageReplacesThatPagesPictureBackground()
        {
            InFreshDomain(() => Run(() =>
            {
                var pages = new[] { BookPage(Picture()), BookPage(Picture()) };
                IProductInputImage current = pages[0].BackgroundUserImage = new Fake<IProductInputImage>().Object;
                pages[1].BackgroundUserImage = new Fake<IProductInputImage>().Object;
                var designs = new ProductSelectionList();
                designs.Add(new ProductSelectionItem { ProductID = "Blue", UIName = "Blue", SpecFileName = "blue.xml" });
                var state = new State();
                state["product-selection-list"] = designs;
                new BookController(pages, state).ApplyBackground(0, 1);
                Assert.Null(pages[1].BackgroundUserImage);
                Assert.Equal("Blue", pages[1].Background.Id);
                Assert.Same(current, pages[0].BackgroundUserImage);
            }));
        }

        // A picture moved to a page that refuses it stays in the book, on the page it came from.
        [Fact]
        public void PhotoBookPictureThatAnotherPageRefusesStaysOnItsPage()
        {
            InFreshDomain(() => Run(() =>
            {
                IProductCompoundInput picture = Picture();
                var placed = new List<int>();
                var book = new Fake<IPhotoBook>().On("InsertInput", a =>
                {
                    if ((int)a[0] == 1) throw new ArgumentException("input cannot go on this page", "input");
                    Assert.Same(picture, a[1]);
                    placed.Add((int)a[0]);
                    return null;
                }).Object;
                var pages = new[] { BookPage(picture, book), BookPage(Picture(), book) };
                new BookController(pages).MovePictureToPage(0, pages[0].Holes[0], 1);
                Assert.Equal(new[] { 0 }, placed);
            }));
        }

        // A picture background of the full colour theme has no black-and-white edit; one of the black-and-white
        // theme has it.
        [Fact]
        public void PhotoBookPictureBackgroundTakesTheColourOfTheChosenTheme()
        {
            InFreshDomain(() => Run(() =>
            {
                string file = Path.Combine(Path.GetTempPath(), "background-" + Guid.NewGuid().ToString("N") + ".png");
                using (var bitmap = new Bitmap(20, 10)) bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                foreach (MyPicturesThemeChoice choice in new[] { MyPicturesThemeChoice.FullColor, MyPicturesThemeChoice.BlackAndWhite })
                {
                    var background = new ProductEdits(new ImageEdits(new FileImageSource(file)));
                    var pages = new[] { BookPage(Picture()) };
                    pages[0].BackgroundUserImage = background;
                    var state = new State();
                    state["my-pictures-theme-choice"] = choice;
                    new BookController(pages, state).ApplyPictureToBackground(0, 0);
                    Assert.Equal(choice == MyPicturesThemeChoice.BlackAndWhite, background.EditIsInChain(EditNames.BWSepiaName));
                }
                File.Delete(file);
            }));
        }
    }

    // The kiosk's prints job: the main menu's Prints item, through its application controller and MIKE in the
    // customer's session, over a copy of the shipped system base in a fresh AppDomain.
    [Collection("SystemBase")]
    public class PrintsJobTests
    {
        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var systemBase = Path.Combine(Path.GetTempPath(), "prints-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(systemBase, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("prints-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        static string ActiveViewName()
        {
            IView view = ActiveView();
            return view == null ? null : view.ViewName;
        }

        // runs the message loop until the condition holds (at most 60 s)
        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveViewName());
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // From the kiosk's start, the main menu shows the Prints item of the shipped menu settings; it starts the Prints
        // task with its application controller in a customer session that holds MIKE, at the input select screen (menu
        // PrintsInput), whose Previous ends the task back at the main menu's top menu; its memory card/USB item leads to
        // the screen that looks for the pictures of the folder capture device, which has none and says so.
        [Fact]
        public void PrintsItemOfTheMainMenuStartsThePrintsTaskAtItsFirstScreen()
        {
            InFreshDomain(() => Run(() =>
            {
                Guid startupTask = Velneto.PM.Kiosk.Program.Start();
                Pump(() => ActiveViewName() != "startupServices"
                           || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
                if (ActiveViewName() == "startupServices")
                    ((KioskFormBase)ActiveView()).HandleStartOver();
                Pump(() =>
                {
                    if (ActiveViewName() == "attractLoop")
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(ActiveView(), new object[] { EventArgs.Empty });
                    return ActiveViewName() == "mainMenu";
                });

                var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                Assert.Equal(1, menu.TopMenuItemCount);
                var prints = Assert.IsType<Velneto.PM.KioskMenuManagement.KioskMenuItem>(menu.ButtonTag(0));
                Assert.Equal("Prints", prints.Name);
                Assert.IsType<Velneto.PM.ApplicationControllers.ApplicationControllerBase>(prints.Controller);
                menu.MenuButtonPressed(prints);
                Assert.Equal("printsInput", ActiveViewName());
                Assert.NotEqual(startupTask, ActiveView().Controller.State.TaskId);

                ((KioskFormBase)ActiveView()).HandlePrevious();
                Pump(() => ActiveViewName() == "mainMenu");
                Assert.Equal(startupTask, ActiveView().Controller.State.TaskId);
                Assert.Equal("Prints", ((Velneto.PM.KioskMenuManagement.KioskMenuItem)menu.ButtonTag(0)).Name);

                menu.MenuButtonPressed(menu.ButtonTag(0));
                Assert.Equal("printsInput", ActiveViewName());
                var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                var item = Assert.IsType<Velneto.PM.KioskMenuManagement.KioskMenuItem>(inputs.ButtonTag(0));
                Assert.Equal("PrintsCardUSB", item.Name);
                inputs.MenuButtonPressed(item);

                Assert.Equal("printsCheckForImages", ActiveViewName());
                Assert.IsType<Velneto.PM.Views.Selection.FormProgressCheckForImages>(ActiveView());
                Guid printsTask = ActiveView().Controller.State.TaskId;
                Assert.NotEqual(startupTask, printsTask);
                Assert.Equal("Prints", ActiveView().Controller.State["application-name"]);
                var session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(printsTask);
                Assert.IsType<Velneto.PM.MIKEObjects.MIKE>(session.GetBusinessObject("mike"));

                // the folder holds no pictures: the screen says so, its message and Check media button in their texts
                string shown = null;
                using (var answerer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    answerer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms)
                            if (box is KioskMessageBox && box.Visible && shown == null)
                            {
                                try { GuiControlsTests.AssertScreenKeysResolve(box); shown = "resolved"; }
                                catch (Exception x) { shown = x.Message; }
                                box.BeginInvoke(new MethodInvoker(box.Close));
                            }
                    };
                    answerer.Start();
                    Pump(() => shown != null);
                }
                Assert.True(shown == "resolved", shown);
            }));
        }
    }
}
