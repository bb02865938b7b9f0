using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Xunit;

namespace Velneto.Tests
{
    // The edit screens' controls: the ID photo screens' drag markers.
    public class ImageEditTests
    {
        class DraggedButton : DragButton
        {
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Drag(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        // The chin marker of the ID photo screen moves only up and down (XLocked), stops at its lowest place (MaxY), and
        // tells the screen it was moved when it is let go; a touch without a move tells nothing.
        [Fact]
        public void LockedMarkerFollowsTheDragDownToItsLimitAndReportsTheMoveOnRelease()
        {
            using (var marker = new DraggedButton { Location = new Point(100, 50), Size = new Size(20, 20), XLocked = true, MinY = 0, MaxY = 120 })
            {
                int repositioned = 0;
                marker.Repositioned += (sender, e) => repositioned++;

                marker.Press(5, 5);
                marker.Release(5, 5);
                Assert.Equal(0, repositioned);

                marker.Press(5, 5);
                marker.Drag(45, 35);
                Assert.Equal(new Point(100, 80), marker.Location);
                marker.Drag(45, 200);
                Assert.Equal(new Point(100, 120), marker.Location);
                marker.Release(45, 200);

                Assert.Equal(1, repositioned);
            }
        }
    }

    // The picture edit job of the Prints task in the shipped uip.xml: the custom selection's "zoom-crop" leads to the
    // zoom & crop screen, whose controller (as the configuration names it) changes the picture's edits (State image-to-edit).
    // The screens themselves are not shown: their previews go through the render engine, a stand-in here that draws nothing.
    [Collection("SystemBase")]
    public class PictureEditJobTests
    {
        // Records the navigate values instead of showing the next screen.
        class RecordingNavigator : Navigator
        {
            public string Last;
            public RecordingNavigator(string graph) : base(graph) { }
            public override void Navigate(string navigateValue) { Last = navigateValue; }
        }

        // A picture of four colored quarters (top left red, top right green, bottom left blue, bottom right yellow).
        static string NewPicture()
        {
            var path = Path.Combine(Path.GetTempPath(), "edit-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(40, 20))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 20, 10);
                g.FillRectangle(Brushes.Lime, 20, 0, 20, 10);
                g.FillRectangle(Brushes.Blue, 0, 10, 20, 10);
                g.FillRectangle(Brushes.Yellow, 20, 10, 20, 10);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        // The zoom & crop controller of the graph's view, on a navigator of the Prints graph at that view.
        static FormEditZoomCropController ZoomCrop(RecordingNavigator navigator, ProductEdits picture)
        {
            string controller = UIPConfiguration.Config.GetViewSettings("editZoomCrop").Controller;
            var zoomCrop = (FormEditZoomCropController)GenericFactory.Create(
                UIPConfiguration.Config.GetNamedControllerSettings(controller), new object[] { navigator });
            navigator.CurrentState["image-to-edit"] = picture;
            Assert.False(zoomCrop.LoadEditParameters());
            return zoomCrop;
        }

        static void CropKeptOrDropped()
        {
            Application.DoEvents();   // WinForms' X11 driver starts on this thread, not on the render thread (KioskStartTests.InFreshDomain)
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var graph = UIPConfiguration.Config.GetNavigationGraphSettings("Prints");
            Assert.Equal("editZoomCrop", graph.GetNode("printsCustomSelect").GetNavigateToView("zoom-crop"));
            var picture = new ProductEdits(new ImageEdits(new FileImageSource(NewPicture())));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            navigator.CurrentState.CurrentView = "editZoomCrop";

            // Done keeps the right half: the picture renders as the green and yellow quarters
            var crop = ZoomCrop(navigator, picture);
            Assert.Equal(1.0, crop.RegionOfInterest.Width, 6);
            crop.RegionOfInterest = new Roi(0.5, 0.0, 0.5, 1.0);
            crop.HandleAction();
            Assert.Equal("printsCustomSelect", graph.GetNode("editZoomCrop").GetNavigateToView(navigator.Last));
            using (var rendered = (Bitmap)picture.GetGDIImage())
            {
                Assert.Equal(new Size(20, 20), rendered.Size);
                Assert.Equal(Color.Lime.ToArgb(), rendered.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), rendered.GetPixel(5, 15).ToArgb());
            }

            // Previous after another region leaves the picture as Done left it
            var cancel = ZoomCrop(navigator, picture);
            Assert.Equal(0.5, cancel.RegionOfInterest.XLoc, 6);
            cancel.RegionOfInterest = new Roi(0.0, 0.0, 0.5, 0.5);
            cancel.HandlePrevious();
            Assert.Equal("printsCustomSelect", graph.GetNode("editZoomCrop").GetNavigateToView(navigator.Last));
            using (var rendered = (Bitmap)picture.GetGDIImage())
            {
                Assert.Equal(new Size(20, 20), rendered.Size);
                Assert.Equal(Color.Lime.ToArgb(), rendered.GetPixel(5, 5).ToArgb());
            }
        }

        // The edit screen's colour button leads to the colour screen; its controller shifts the picture's red (the
        // ICE_COLORSHIFT edit, ColorShiftConfig's steps), Done keeps the shift and goes back to the edit screen, and
        // Previous after another shift leaves the picture's edit as Done left it.
        static void ColorShiftKeptOrDropped()
        {
            Application.DoEvents();   // WinForms' X11 driver starts on this thread, not on the render thread (KioskStartTests.InFreshDomain)
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var graph = UIPConfiguration.Config.GetNavigationGraphSettings("Prints");
            Assert.Equal("editColor", graph.GetNode("editScreen").GetNavigateToView("color"));
            var picture = new ProductEdits(new ImageEdits(new FileImageSource(NewPicture())));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            navigator.CurrentState.CurrentView = "editColor";
            navigator.CurrentState["image-to-edit"] = picture;
            string controller = UIPConfiguration.Config.GetViewSettings("editColor").Controller;
            Func<FormEditColorController> colorScreen = () => (FormEditColorController)GenericFactory.Create(
                UIPConfiguration.Config.GetNamedControllerSettings(controller), new object[] { navigator });

            var shift = colorScreen();
            shift.BeginEditing();
            Assert.Equal(0, shift.Red);
            Assert.Equal(5, shift.MaxRed);
            shift.Red = 3;
            shift.EndEditing(true);
            shift.HandleAction();
            Assert.Equal("editScreen", graph.GetNode("editColor").GetNavigateToView(navigator.Last));
            Assert.True(picture.EditIsInChain(EditNames.ColorShiftName));

            var cancel = colorScreen();
            cancel.BeginEditing();
            Assert.Equal(3, cancel.Red);
            cancel.Red = -2;
            cancel.HandlePrevious();
            Assert.Equal("editScreen", graph.GetNode("editColor").GetNavigateToView(navigator.Last));
            var saved = picture.BeginEdit(EditNames.ColorShiftName, false);
            Assert.Equal(3, saved.ReadNamedIntParameter(ParameterNames.Red));
            picture.EndEdit(false);
        }

        // A crop (the right half) and a colour change (five steps more blue) done on their screens show in the edit
        // screen's preview, which the render thread draws from the picture's chain (crop and colour nodes).
        static void PreviewShowsCropAndColour()
        {
            Application.DoEvents();   // WinForms' X11 driver starts on this thread, not on the render thread (KioskStartTests.InFreshDomain)
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var picture = new ProductEdits(new ImageEdits(new FileImageSource(NewPicture())));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            Func<string, object> screen = view => GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(
                UIPConfiguration.Config.GetViewSettings(view).Controller), new object[] { navigator });

            var crop = ZoomCrop(navigator, picture);
            crop.RegionOfInterest = new Roi(0.5, 0.0, 0.5, 1.0);
            crop.HandleAction();
            var color = (FormEditColorController)screen("editColor");
            color.BeginEditing();
            color.Blue = 5;
            color.EndEditing(true);
            color.HandleAction();

            var edit = (FormEditScreenController)screen("editScreen");
            edit.EnteringForm();
            using (var preview = (Bitmap)edit.GetPreviewImage(20))
            {
                Assert.Equal(new Size(20, 20), preview.Size);
                foreach (var point in new[] { new Point(5, 5), new Point(5, 15) })   // green and yellow, a quarter more blue
                {
                    Color pixel = preview.GetPixel(point.X, point.Y);
                    Assert.InRange(pixel.G, 245, 255);
                    Assert.InRange(pixel.B, 58, 70);
                }
                Assert.InRange(preview.GetPixel(5, 5).R, 0, 10);
                Assert.InRange(preview.GetPixel(5, 15).R, 245, 255);
            }
        }

        // The edit screen's add text button leads to the add text screen; its controller (as the configuration names it)
        // writes the typed caption on the picture (the ICE_TEXT edit): Done keeps it and goes back to the edit screen,
        // Previous after another caption leaves the picture's text as Done left it.
        static void CaptionKeptOrDropped()
        {
            Application.DoEvents();   // WinForms' X11 driver starts on this thread, not on the render thread (KioskStartTests.InFreshDomain)
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var graph = UIPConfiguration.Config.GetNavigationGraphSettings("Prints");
            Assert.Equal("editAddText", graph.GetNode("editScreen").GetNavigateToView("addText"));
            var picture = new ProductEdits(new ImageEdits(new FileImageSource(NewPicture())));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            navigator.CurrentState.CurrentView = "editAddText";
            navigator.CurrentState["image-to-edit"] = picture;
            string controller = UIPConfiguration.Config.GetViewSettings("editAddText").Controller;
            Func<FormEditAddTextController> textScreen = () => (FormEditAddTextController)GenericFactory.Create(
                UIPConfiguration.Config.GetNamedControllerSettings(controller), new object[] { navigator });

            var text = textScreen();
            text.EnteringForm();
            Assert.True(text.StartNewTextEdit);
            text.BeginEditing();
            // the caption size goes to either end of its range and back from there
            int size = text.CurrentSizeNum;
            text.CurrentSizeNum = text.MaxSizeNum;
            text.CurrentSizeNum = text.MinSizeNum;
            Assert.Equal(text.MinSizeNum, text.CurrentSizeNum);
            text.CurrentSizeNum = size;
            text.Caption = "Happy Birthday";
            text.HandleAction();
            Assert.Equal("editScreen", graph.GetNode("editAddText").GetNavigateToView(navigator.Last));
            Assert.True(picture.EditIsInChain(EditNames.TextName));

            var cancel = textScreen();
            cancel.EnteringForm();
            cancel.BeginEditing();
            cancel.Caption = "Good Bye";
            cancel.HandlePrevious();
            Assert.Equal("editScreen", graph.GetNode("editAddText").GetNavigateToView(navigator.Last));
            var saved = picture.BeginEdit(EditNames.TextName, false);
            Assert.Equal("Happy Birthday", saved.ReadNamedStringParameter(ParameterNames.Caption));
            picture.EndEdit(false);
        }

        [Fact]
        public void AddTextDoneKeepsTheCaptionOnThePictureAndPreviousLeavesItAsItWas()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CaptionKeptOrDropped));
        }

        [Fact]
        public void EditScreenPreviewShowsTheCropAndTheColourChange()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PreviewShowsCropAndColour));
        }

        [Fact]
        public void ColorDoneKeepsTheShiftInThePictureAndPreviousLeavesItAsItWas()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ColorShiftKeptOrDropped));
        }

        [Fact]
        public void ZoomCropDoneKeepsTheRegionInThePictureAndPreviousLeavesItAsItWas()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CropKeptOrDropped));
        }
    }

    // The picture edit job from the thumbnail screen, as the kiosk runs it from its start (the Prints item,
    // a picture of four coloured quarters in the input): the thumbnail's edit button opens the custom selection, its
    // "more edits" the edit screen, whose colour button opens the colour screen (five steps more blue, Done); zoom &
    // crop keeps the right half. The print in the cart (the thumbnail screen's batch) keeps both edits; a colour change
    // left by Previous (its dialog's Continue) leaves it as it was. (The rendered preview: PictureEditJobTests.)
    [Collection("SystemBase")]
    public class PictureEditFromThumbnailsTests
    {
        static IView ActiveView() { return KioskFormViewManager.FrontmostContainer.GetActiveView(); }

        static void Show(string view, Action press)
        {
            string from = ActiveView().ViewName;
            press();
            KioskScreensTests.Pump(() => ActiveView().ViewName != from);
            Assert.Equal(view, ActiveView().ViewName);
        }

        static void Click(string button)
        {
            KioskScreensTests.Click(((Control)ActiveView()).Controls.Find(button, true)[0]);
        }

        // Each shown cell of the thumbnail screen draws its picture.
        static bool EveryCellShowsItsPicture()
        {
            Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
            all = c => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
            var cells = all((Control)ActiveView()).OfType<Velneto.PM.GUIComponents.TN6ImageCell>().Where(c => c.Visible).ToList();
            return cells.Count > 0 && cells.All(c => c.PictureVisible);
        }

        // The kiosk started with the picture of four coloured quarters in its input: the Prints item's thumbnail screen.
        static Velneto.PM.Views.Preview.FormBatchSelectTN6Controller ThumbnailsOfTheQuarters()
        {
            Application.DoEvents();
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            using (var bitmap = new Bitmap(400, 200))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 200, 100);
                g.FillRectangle(Brushes.Lime, 200, 0, 200, 100);
                g.FillRectangle(Brushes.Blue, 0, 100, 200, 100);
                g.FillRectangle(Brushes.Yellow, 200, 100, 200, 100);
                bitmap.Save(Path.Combine(input, "quarters.jpg"), ImageFormat.Jpeg);
            }
            Velneto.PM.Kiosk.Program.Start();
            KioskScreensTests.Pump(() => ActiveView().ViewName != "startupServices" || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
            if (ActiveView().ViewName == "startupServices")
                ((KioskFormBase)ActiveView()).HandleStartOver();
            KioskScreensTests.Pump(() =>
            {
                if (ActiveView().ViewName == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                    KioskScreensTests.Click((Control)ActiveView());
                return ActiveView().ViewName == "mainMenu";
            });
            var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            menu.MenuButtonPressed(menu.ButtonTag(0));
            var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
            inputs.MenuButtonPressed(inputs.ButtonTag(0));
            KioskScreensTests.Pump(() => ActiveView().ViewName != "printsCheckForImages");
            Assert.Equal("printsSelectTN6", ActiveView().ViewName);
            return (Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)ActiveView().Controller;
        }

        static void EditFromThumbnails()
        {
            var thumbnails = ThumbnailsOfTheQuarters();

            Show("printsCustomSelect", () => thumbnails.EditThumbnailClicked(0));
            var custom = (Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller;
            Show("editZoomCrop", () => custom.ZoomCropButtonPressed(0));
            var crop = (FormEditZoomCropController)ActiveView().Controller;
            crop.RegionOfInterest = new Roi(0.5, 0.0, 0.5, 1.0);
            Show("printsCustomSelect", crop.HandleAction);
            custom = (Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller;
            Show("editScreen", () => custom.MoreEditsButtonPressed(0));
            var colorButton = ((Control)ActiveView()).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "editColorButton");
            Show("editColor", ((ILaunchUIP)colorButton.Controller).LaunchUIP);
            for (int step = 0; step < 5; step++)
                Click("moreBlue");
            Show("editScreen", () => Click("saveButton"));

            // Previous on the colour screen after more red leaves the print as Done left it
            colorButton = ((Control)ActiveView()).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "editColorButton");
            Show("editColor", ((ILaunchUIP)colorButton.Controller).LaunchUIP);
            Click("moreRed");
            using (var answerer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // Previous after a change asks whether to drop it (KioskEditFormBase): its Continue drops it
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                        KioskScreensTests.Click(box.Controls.Find("Dialog.Button.Continue", true)[0]);
                };
                answerer.Start();
                Show("editScreen", () => Click("previousButton"));
            }
            Show("printsCustomSelect", ((FormEditScreenController)ActiveView().Controller).HandlePrevious);
            Show("printsSelectTN6", ((Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller).HandlePrevious);
            var batch = (Velneto.PM.Views.Preview.BatchInformation)ActiveView().Controller.State["batch-information"];
            var saved = (IEditImage)batch.GetProductItem(0, 0).ItemDataSupplier;
            Roi region = saved.BeginEdit(EditNames.CropName, false).ReadNamedRoiParameter(ParameterNames.CropRegion);
            saved.EndEdit(false);
            Assert.Equal(0.5, region.XLoc, 6);
            Assert.Equal(0.5, region.Width, 6);
            var shift = saved.BeginEdit(EditNames.ColorShiftName, false);
            Assert.Equal(5, shift.ReadNamedIntParameter(ParameterNames.Blue));
            Assert.Equal(0, shift.ReadNamedIntParameter(ParameterNames.Red));
            saved.EndEdit(false);
        }

        [Fact]
        public void ACropAndAColourChangeFromTheThumbnailScreenShowInTheCartsPrintAndPreviousKeepsIt()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(EditFromThumbnails));
        }

        // With the edit user modes on (zoom & crop, sepia, brightness/contrast; vibrancy always), the edit
        // screen's sepia (sepia), brightness/contrast (three steps brighter) and vibrancy (two steps) screens each
        // open on the picture, cropped to its right half, and their Done keeps the change (their edit helpers:
        // sets/Edits.xml); the print, sepia-toned (the engine's tint node, sets/Transforms.xml SepiaConversion), shows
        // them; the placed order records each edit as the conversion writes edits: an EditOpsOnImage row
        // (Edits\<edit> EditOpTag) of the print's image node (the crop) or of its picture's rendition (the colour edits).
        static void EditScreensChangesReachThePlacedOrder()
        {
            foreach (var mode in new[] { "UM_EDIT_ZOOMCROP_ENABLED", "UM_EDIT_SEPIA_ENABLED", "UM_EDIT_BRITCONT_ENABLED", "UM_EDIT_TEXT_ENABLED" })
                Cfg.SetBool(@"UserModeRuntime\Settings\Standard", mode, true);
            var thumbnails = ThumbnailsOfTheQuarters();
            Show("printsCustomSelect", () => thumbnails.EditThumbnailClicked(0));
            var custom = (Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller;
            Show("editZoomCrop", () => custom.ZoomCropButtonPressed(0));
            ((FormEditZoomCropController)ActiveView().Controller).RegionOfInterest = new Roi(0.5, 0.0, 0.5, 1.0);
            Show("printsCustomSelect", ((KioskFormBase)ActiveView()).HandleAction);
            Show("editScreen", () => custom.MoreEditsButtonPressed(0));
            Action<string, string, Action> edit = (button, view, change) =>
            {
                var launcher = ((Control)ActiveView()).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == button);
                Show(view, ((ILaunchUIP)launcher.Controller).LaunchUIP);
                change();
                Show("editScreen", () => Click("saveButton"));
            };
            edit("editSepiaButton", "editSepia", () => ((FormEditSepia.IController2)ActiveView().Controller).CurrentEffectIndex = 2);
            edit("editBritContButton", "editBritCont", () => { for (int step = 0; step < 3; step++) Click("moreBright"); });
            edit("editVibrancyButton", "editVibrancy", () => { Click("moreCorrection"); Click("moreCorrection"); });
            Show("printsCustomSelect", ((FormEditScreenController)ActiveView().Controller).HandlePrevious);
            Show("printsSelectTN6", ((Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller).HandlePrevious);

            var batch = (Velneto.PM.Views.Preview.BatchInformation)ActiveView().Controller.State["batch-information"];
            Image rendered;
            Assert.True(RenderThread.Queue.AddAndWait(new RenderRequest("test", (IRenderable)batch.GetProductItem(0, 0).ItemDataSupplier, null, 40, ImageSize.eScreenRes, null), out rendered));
            using (var print = (Bitmap)rendered)
            {
                foreach (var point in new[] { new Point(print.Width / 4, print.Height / 4), new Point(print.Width * 3 / 4, print.Height * 3 / 4) })
                {
                    Color pixel = print.GetPixel(point.X, point.Y);   // sepia: brown, red over green over blue
                    Assert.True(pixel.R > pixel.G + 20 && pixel.G > pixel.B + 20, pixel.ToString());
                }
            }

            // add text: every key of the keyboard lies on the kiosk's 1024x768 screen; the letters and space typed show
            // in the text box and the caption, black, on the print, at the size its Larger button sets
            thumbnails = (Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)ActiveView().Controller;
            Show("printsCustomSelect", () => thumbnails.EditThumbnailClicked(0));
            Show("editScreen", () => ((Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller).MoreEditsButtonPressed(0));
            Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
            all = c => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
            edit("editAddTextButton", "editAddText", () =>
            {
                var keys = all((Control)ActiveView()).OfType<Velneto.PM.Views.Keyboards.KeyButton>().Where(key => key.Visible).ToArray();
                Assert.All(keys, key => Assert.True(new Rectangle(0, 0, 1024, 768).Contains(
                    key.TopLevelControl.RectangleToClient(key.RectangleToScreen(key.ClientRectangle))), key.Name));
                foreach (string letter in new[] { "h", "i", " ", "y", "o" })
                    KioskScreensTests.Click(letter == " " ? keys.Single(key => key.Name == "keySpaceBar") : keys.First(key => key.Glyph == letter));
                Assert.Equal("hi yo", all((Control)ActiveView()).OfType<Velneto.PM.Views.Keyboards.CompositionAwareTextBox>().Single().Text.TrimEnd());
            });
            // Larger twice (TextConfig's Text Sizes, 0.06 to 0.08 of the picture's longer side): a bigger caption on the print
            Func<int> captionPixels = () =>
            {
                Assert.True(RenderThread.Queue.AddAndWait(new RenderRequest("test", (IRenderable)batch.GetProductItem(0, 0).ItemDataSupplier, null, 400, ImageSize.eScreenRes, null), out rendered));
                using (var print = (Bitmap)rendered)
                    return Enumerable.Range(0, print.Width * print.Height).Count(i => print.GetPixel(i % print.Width, i / print.Width).GetBrightness() < 0.1f);
            };
            int caption = captionPixels();
            // at the largest size (the last of the Text Sizes) Larger is disabled
            edit("editAddTextButton", "editAddText", () =>
            {
                Click("mBtnLarger");
                Click("mBtnLarger");
                Assert.False(((Control)ActiveView()).Controls.Find("mBtnLarger", true)[0].Enabled);
            });
            Assert.True(caption > 50 && captionPixels() > caption * 3 / 2, caption.ToString());
            Show("printsCustomSelect", ((FormEditScreenController)ActiveView().Controller).HandlePrevious);
            Show("printsSelectTN6", ((Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller).HandlePrevious);

            thumbnails = (Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)ActiveView().Controller;
            thumbnails.SelectAll();
            thumbnails.HandleAction();
            KioskScreensTests.Pump(() => ActiveView().ViewName != "printsSelectTN6");
            Assert.IsType<Velneto.PM.Views.OrderSummary.FormOrderSummaryController>(ActiveView().Controller).HandleAction();
            KioskScreensTests.Pump(() => ActiveView().ViewName == "checkoutThanks");
            var session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            int orderId = (int)((System.Collections.Hashtable)session.GetBusinessObject("session-state"))["CURRENTORDERID"];
            Func<IRow[]> prints = () => ((IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId)).GetChild("ProductCollection")).FindRows("", "productId");
            KioskScreensTests.Pump(() => prints().Length > 0);
            IRow node = ((IRowCollection)Assert.Single(prints()).GetChild("ProductInputCollection")).FindRows("", "sequenceNumber").Single();
            Func<IRow, string[]> editOps = row => ((IRowCollection)row.GetChild("EditOpsOnImageCollection"))
                .FindRows("", "editOpsOnImageId").Select(op => (string)op["edittype"]).OrderBy(tag => tag).ToArray();
            Assert.Equal(new[] { "Crop", "Text" }, editOps(node));
            Assert.Equal(new[] { "BrightContrast", "ColorRestore", "Sepia" }, editOps((IRow)new BOFactory().GetBO("ImageRendition", node["InputBOId"], false)));
        }

        [Fact]
        public void EditScreensOpenOnThePictureAndThePlacedOrderCarriesTheirEditsWithTheCrop()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(EditScreensChangesReachThePlacedOrder));
        }

        // With the red eye user mode on, the edit screen's red eye screen opens on the picture; its reticle put on
        // the red quarter's middle, More takes the red out there (the AREAV2 edit of sets/Edits.xml, its red-eye node
        // AREAV2_RedEye of sets/Transforms.xml) on the screen and, after Done, on the print, whose red elsewhere stays;
        // the placed order records the edit (an EditOpsOnImage row RedEye of the picture's rendition).
        static void RedEyeTakesTheRedOutWhereTouched()
        {
            Cfg.SetBool(@"UserModeRuntime\Settings\Standard", "UM_EDIT_REDEYE_ENABLED", true);
            var thumbnails = ThumbnailsOfTheQuarters();
            Show("printsCustomSelect", () => thumbnails.EditThumbnailClicked(0));
            Show("editScreen", () => ((Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller).MoreEditsButtonPressed(0));
            var launcher = ((Control)ActiveView()).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "editRedEyeButton");
            Show("editRedEye", ((ILaunchUIP)launcher.Controller).LaunchUIP);
            var viewer = (ImaCropViewer)((Control)ActiveView()).Controls.Find("viewer", true)[0];
            viewer.CropXNoRedraw = 0.25 - viewer.CropWidth / 2;
            viewer.CropY = 0.25 - viewer.CropHeight / 2;
            Click("makeCorrectionBtn");
            using (var screen = new Bitmap(((FormEditRedEyeController)ActiveView().Controller).GetCachedImage()))
                foreach (var x in new[] { screen.Width / 4, screen.Width / 4 + screen.Width / 50 })
                    Assert.True(screen.GetPixel(x, screen.Height / 4).R < 128 && screen.GetPixel(x, screen.Height / 4).G < 100, screen.GetPixel(x, screen.Height / 4).ToString());
            Show("editScreen", () => Click("saveButton"));
            Show("printsCustomSelect", ((FormEditScreenController)ActiveView().Controller).HandlePrevious);
            Show("printsSelectTN6", ((Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller).HandlePrevious);
            var batch = (Velneto.PM.Views.Preview.BatchInformation)ActiveView().Controller.State["batch-information"];
            Image rendered;
            Assert.True(RenderThread.Queue.AddAndWait(new RenderRequest("test", (IRenderable)batch.GetProductItem(0, 0).ItemDataSupplier, null, 200, ImageSize.eScreenRes, null), out rendered));
            using (var print = (Bitmap)rendered)
            {
                Assert.True(print.GetPixel(print.Width / 4, print.Height / 4).R < 128, print.GetPixel(print.Width / 4, print.Height / 4).ToString());
                Assert.True(print.GetPixel(print.Width / 20, print.Height / 10).R > 200, print.GetPixel(print.Width / 20, print.Height / 10).ToString());
            }

            thumbnails = (Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)ActiveView().Controller;
            thumbnails.SelectAll();
            thumbnails.HandleAction();
            KioskScreensTests.Pump(() => ActiveView().ViewName != "printsSelectTN6");
            Assert.IsType<Velneto.PM.Views.OrderSummary.FormOrderSummaryController>(ActiveView().Controller).HandleAction();
            KioskScreensTests.Pump(() => ActiveView().ViewName == "checkoutThanks");
            var session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(ActiveView().Controller.State.TaskId);
            int orderId = (int)((System.Collections.Hashtable)session.GetBusinessObject("session-state"))["CURRENTORDERID"];
            Func<IRow[]> prints = () => ((IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId)).GetChild("ProductCollection")).FindRows("", "productId");
            KioskScreensTests.Pump(() => prints().Length > 0);
            IRow node = ((IRowCollection)Assert.Single(prints()).GetChild("ProductInputCollection")).FindRows("", "sequenceNumber").Single();
            var rendition = (IRow)new BOFactory().GetBO("ImageRendition", node["InputBOId"], false);
            Assert.Equal(new[] { "RedEye" }, ((IRowCollection)rendition.GetChild("EditOpsOnImageCollection")).FindRows("", "editOpsOnImageId").Select(op => (string)op["edittype"]));
        }

        [Fact]
        public void RedEyeTakesTheRedOutWhereTheReticleIsAndThePlacedOrderRecordsIt()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(RedEyeTakesTheRedOutWhereTouched));
        }

        // Zoom & crop and colour switched on (UserModeRuntime, as setup's user modes screen saves them): the custom
        // selection offers zoom & crop and more edits; the crop screen loads the picture and its steps (sets/CropConfig.xml),
        // its Zoom In is enabled and with Move Right crops the print; the edit screen offers only the edits switched on
        // (vibrancy has no user mode). Back at the thumbnails every cell shows its picture again (the other one's from the cache).
        static void CropByTheCropScreensButtons()
        {
            Cfg.SetBool(@"UserModeRuntime\Settings\Standard", "UM_EDIT_ZOOMCROP_ENABLED", true);
            Cfg.SetBool(@"UserModeRuntime\Settings\Standard", "UM_EDIT_COLOR_ENABLED", true);
            var thumbnails = CheckoutTests.PrintsThumbnailsOfTwoPictures();
            KioskScreensTests.Pump(EveryCellShowsItsPicture);
            Show("printsCustomSelect", () => thumbnails.EditThumbnailClicked(0));
            var custom = (Velneto.PM.Views.Selection.FormBatchCustomSelect2Controller)ActiveView().Controller;
            Assert.True(custom.ShowZoomCropButton);
            Assert.True(custom.ShowEditsButton);
            Show("editZoomCrop", () => custom.ZoomCropButtonPressed(0));
            Assert.Equal(10, ((FormEditZoomCropController)ActiveView().Controller).ZoomInPercent);
            Assert.True(((Control)ActiveView()).Controls.Find("zoomIn", true)[0].Enabled);
            Click("zoomIn");
            Click("moveRight");
            Show("printsCustomSelect", ((KioskFormBase)ActiveView()).HandleAction);
            Show("editScreen", () => custom.MoreEditsButtonPressed(0));
            var offered = ((Control)ActiveView()).Controls.OfType<WorkflowButtonCtrl>().Where(b => b.CanLaunchUIP()).Select(b => b.Name);
            Assert.Equal(new[] { "editColorButton", "editVibrancyButton" }, offered.OrderBy(n => n));
            Show("printsCustomSelect", ((FormEditScreenController)ActiveView().Controller).HandlePrevious);
            Show("printsSelectTN6", custom.HandlePrevious);
            KioskScreensTests.Pump(EveryCellShowsItsPicture);

            var batch = (Velneto.PM.Views.Preview.BatchInformation)ActiveView().Controller.State["batch-information"];
            var saved = (IEditImage)batch.GetProductItem(0, 0).ItemDataSupplier;
            Roi region = saved.BeginEdit(EditNames.CropName, false).ReadNamedRoiParameter(ParameterNames.CropRegion);
            saved.EndEdit(false);
            Assert.Equal(0.9, region.Width, 6);
            Assert.Equal(0.095, region.XLoc, 6);
        }

        [Fact]
        public void WithZoomAndCropOnTheCropScreensButtonsCropThePrintAndTheEditScreenOffersTheEditsOn()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CropByTheCropScreensButtons));
        }
    }
}
