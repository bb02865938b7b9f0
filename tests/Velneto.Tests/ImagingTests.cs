using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using IMXANSELOPERATIONCTRLLib;
using Velneto.RetailPlatform.Imaging.Common;
using CTS = Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Xunit;

namespace Velneto.Tests
{
    // Imaging render chain: reference counting of transforms and their upstream sources; RDIP small-image rule.
    public class ImagingTests
    {
        static readonly string[] Srgb = { "sRGB" };

        // An externally referenced transform lets go of its upstream transform once only the outside
        // reference would be left, so the upstream transform is freed.
        [Fact]
        public void ExternallyReferencedTransformDropsItsSourceWhenOnlyTheOutsideReferenceRemains()
        {
            Transform upstream = new Transform(new object(), 1, Srgb, "sRGB");
            upstream.Pooled = false;
            ExternallyReferencedTransform xform = new ExternallyReferencedTransform(new object(), 1, Srgb, "sRGB");
            xform.AddRef();               // the outside reference
            xform.AddRef();               // ours
            xform.SetSource(upstream);
            Assert.Equal(1, upstream.ReferenceCount);

            Assert.Equal(1, xform.Release());

            Assert.Null(xform.Source_NoAddRef);
            Assert.Equal(0, upstream.ReferenceCount);
        }

        // A transform list links its transforms into a chain; the chain it hands out keeps what it needs after the
        // list lets go of its own references, and releasing the chain frees its transforms in turn.
        [Fact]
        public void TransformListChainOutlivesTheListAndIsFreedAlongItsSources()
        {
            Transform first = new Transform(new object(), 1, Srgb, "sRGB") { Pooled = false };
            Transform second = new Transform(new object(), 1, Srgb, "sRGB") { Pooled = false };
            first.AddRef();
            second.AddRef();
            ITransform chain;
            using (TransformList list = new TransformList())
            {
                list.Insert(first);
                list.Insert(second);
                chain = list.MakeChain("sRGB", null);
            }

            Assert.Same(second, chain);
            Assert.Same(first, chain.Source_NoAddRef);
            Assert.Equal(1, second.ReferenceCount);
            Assert.Equal(1, first.ReferenceCount);

            chain.Release();
            Assert.Equal(0, first.ReferenceCount);
        }

        // A text box keeps only the lines that fit: with room for one line, a text that needs more is truncated
        // and what is displayed is the text's first words.
        [Fact]
        public void TextBoxClipKeepsTheLinesThatFit()
        {
            TextBoxRP box = new TextBoxRP();
            box.Text = "one two three four five six seven eight nine ten";
            box.FontPointSize = 12f;
            box.ClipMaxNumLines = 1;

            box.Clip(1.0f, 5.0f);

            Assert.True(box.TextWasTruncated);
            Assert.StartsWith("one", box.DisplayableText);
            Assert.True(box.DisplayableText.Length < box.Text.Length);
        }

        // A composition written by SimpleCTSWriter reads back as a CTS file: the picture hole keeps its place and, as
        // metadata, its border, so the picture sits inside the border; the customer's text is user supplied, no text hole.
        [Fact]
        public void SimpleCTSWriterCompositionReadsBackWithItsHoleBorderAndText()
        {
            var writer = new SimpleCTSWriter(6.0, 4.0);
            var hole = new SimpleCTSWriter.Image(1.0, 1.0, 2.0, 2.0, true, false) { BorderWidth = 0.1, BorderStyleIsOuter = false };
            writer.Add(hole);
            writer.Add(new SimpleCTSWriter.Text("Happy birthday", 3.5, 1.0, 2.0, 0.5, "Arial", 12));
            var path = Path.Combine(Path.GetTempPath(), "cts-" + Guid.NewGuid().ToString("N") + ".xml");
            writer.Write(path);

            CTS.CTSFile read = CTS.CTSFile.ReadFile(path);
            File.Delete(path);

            CTS.Layer[] layers = read.Canvas[0].Layer;
            Assert.Equal(2, layers.Length);
            Assert.True(CTS.CTSExtensions.IsNonReferencingImageHole(read, layers[0]));
            Assert.Equal("1", layers[0].XOffset);
            Assert.Equal("0.1", CTS.CTSExtensions.FindMetaDatum(((CTS.Image)layers[0].Item).ImageSource.MetaDatum, "BorderWidth").Datum);
            Assert.Equal(1.1, hole.ImageRoi.XLoc, 6);
            Assert.Equal(1.8, hole.ImageRoi.Width, 6);
            Assert.True(CTS.CTSExtensions.IsUserSuppliedText((CTS.Text)layers[1].Item));
            Assert.False(CTS.CTSExtensions.IsStandaloneTextHole(layers[1]));
        }

        // A product's definition reads the holes of its CTS file: where each image hole and text hole lies on the canvas,
        // which hole is the largest and which one a touch on the canvas falls in (or nearest to).
        [Fact]
        public void ProductDefinitionFindsTheHolesOfItsCtsFile()
        {
            var writer = new SimpleCTSWriter(6.0, 4.0);
            writer.Add(new SimpleCTSWriter.Image(0.5, 0.5, 2.0, 2.0));
            writer.Add(new SimpleCTSWriter.Image(3.0, 0.5, 2.5, 3.0));
            writer.Add(new SimpleCTSWriter.Text("Greetings", 0.5, 3.0, 2.0, 0.5, "Arial", 12));
            var path = Path.Combine(Path.GetTempPath(), "cts-" + Guid.NewGuid().ToString("N") + ".xml");
            writer.Write(path);
            try
            {
                var definition = new Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.ProductDefinition("card", path);

                Assert.True(definition.HasImageHoleInformation);
                Assert.Equal(2, definition.InputCount);
                Assert.Equal(6.0, definition.CanvasWidth);
                Assert.Equal(3.0, definition.GetImageHoleXLocation(1));
                Assert.Equal(3.0, definition.GetImageHoleCompositionHeight(1));
                Assert.Equal(1, definition.IndexOfLargestImageHole);
                Assert.Equal(1, definition.GetImageHoleClosestToLocation(4.0, 3.0));
                Assert.Equal(0, definition.GetImageHoleClosestToLocation(0.1, 3.9));
                Assert.Equal(CTS.CTSExtensions.TEXTLABEL_USERSUPPLIED + "Text3", definition.GetTextHoleName(0));
                Assert.Equal(3.0, definition.GetTextHoleYLocation(0));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // Without a readable CTS file a product has no hole information and takes the image count of its own row.
        [Fact]
        public void ProductDefinitionWithoutCtsFileHasNoHoleInformation()
        {
            var definition = new Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.ProductDefinition("print", Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N") + ".xml"));

            Assert.False(definition.HasImageHoleInformation);
            Assert.Equal(0, definition.InputCount);
            Assert.Equal(-1, definition.IndexOfLargestImageHole);
            Assert.Equal(-1, definition.GetImageHoleClosestToLocation(1.0, 1.0));
        }

        // A product whose row gives no resolution, asked for with its own spec file, takes the resolution of that file's canvas.
        [Fact]
        public void ProductDefinitionWithItsOwnSpecFileTakesThatFilesResolution()
        {
            var first = new SimpleCTSWriter(6.0, 4.0);
            var own = new SimpleCTSWriter(6.0, 4.0);
            own.PixelsPerUnit = 200.0;
            first.Add(new SimpleCTSWriter.Image(0.5, 0.5, 2.0, 2.0));
            own.Add(new SimpleCTSWriter.Image(0.5, 0.5, 2.0, 2.0));
            var firstPath = Path.Combine(Path.GetTempPath(), "cts-" + Guid.NewGuid().ToString("N") + ".xml");
            var ownPath = Path.Combine(Path.GetTempPath(), "cts-" + Guid.NewGuid().ToString("N") + ".xml");
            first.Write(firstPath);
            own.Write(ownPath);
            try
            {
                var definition = new Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.ProductDefinition("card", firstPath);
                Assert.Equal(300, definition.Resolution);

                var withOwnFile = new Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.ProductDefinition(definition, ownPath);

                Assert.Equal(200, withOwnFile.Resolution);
            }
            finally
            {
                File.Delete(firstPath);
                File.Delete(ownPath);
            }
        }

        class RecordingAnselOperation : IImxAnselOperation
        {
            public readonly Dictionary<string, int> Values = new Dictionary<string, int>();
            public void removeAnselContextValue(string mName) { Values.Remove(mName); }
            public void setAnselContextValueBool(string p0, short p1) { Values[p0] = p1; }
            public void setAnselContextValueShort(string p0, int p1) { Values[p0] = p1; }
            public void setAnselContextValueString(string p0, string p1) { }
            public void setAnselDebugOutputDirectory(string p0) { }
            public void setCapabilityState(string p0, short p1) { }
        }

        // The RDIP (automatic picture fix) is told an image is small when its megapixels are at most the
        // configured small-image size, and large above it.
        [Fact]
        public void RdipTransformFlagsImagesUpToTheSmallImageSize()
        {
            RecordingAnselOperation ansel = new RecordingAnselOperation();
            RdipTransform rdip = new RdipTransform(ansel, 1, Srgb, "sRGB", 1.0);

            rdip.SetSmallImageParam(1024, 1024);
            Assert.Equal(1, ansel.Values["_PM_SmallImage_"]);

            rdip.SetSmallImageParam(1025, 1024);
            Assert.Equal(0, ansel.Values["_PM_SmallImage_"]);
        }

        // A node that is no ANSEL operation (nor a collection holding one) is refused when wrapped.
        [Fact]
        public void RdipTransformRefusesANodeWithoutAnselOperation()
        {
            Assert.Throws<Exception>(() => new RdipTransform(new object(), 1, Srgb, "sRGB", 1.0));
        }

        // A text box margin is written once into the order's session under a label, and the caller gets a
        // reference to that label; the sides that have no margin are written as unspecified and load back as none.
        [Fact]
        public void TextBoxMarginGoesIntoTheSessionOnceAndLoadsBack()
        {
            TextBoxMargin margin = new TextBoxMargin(1.0, null, 0.25, null);
            ROX.SessionData session = new ROX.SessionData();
            ConversionErrorType err;

            ROX.TextBoxMargin reference = (ROX.TextBoxMargin)margin.ConvertToROXObject(new ROX.Order(), null, session, new NullCheckConversionCancellation(), out err);

            ROX.TextBoxMargin written = Assert.Single(session.TextBoxMargins);
            Assert.Same(written, Assert.Single(session.Session.Items));
            Assert.Equal(written.Label, reference.Reference);
            Assert.True(written.TopInInchesSpecified);
            Assert.False(written.BottomInInchesSpecified);

            TextBoxMargin loaded = new TextBoxMargin(9.0, 9.0, 9.0, 9.0);
            loaded.LoadFromROXObject(written, null, session, null);
            Assert.Equal(1.0, loaded.TopInInches);
            Assert.Null(loaded.BottomInInches);
            Assert.Equal(0.25, loaded.LeftInInches);
            Assert.Null(loaded.RightInInches);
        }

        // A calendar grid hole written into an order loads back as a calendar grid hole, and a hole of no known type
        // as one of no known type.
        [Fact]
        public void CalendarGridHoleLoadsBackAsACalendarGridHole()
        {
            ROX.SessionData session = new ROX.SessionData();
            ConversionErrorType err;
            HoleDescriptor grid = new HoleDescriptor(HoleTypeEnum.CalendarGridHole, new Roi(0.5, 0.5, 7.0, 5.0));
            HoleDescriptor unknown = new HoleDescriptor(HoleTypeEnum.Unknown, new Roi(0.5, 0.5, 7.0, 5.0));

            ROX.HoleDescriptor writtenGrid = (ROX.HoleDescriptor)grid.ConvertToROXObject(new ROX.Order(), null, session, new NullCheckConversionCancellation(), out err);
            ROX.HoleDescriptor writtenUnknown = (ROX.HoleDescriptor)unknown.ConvertToROXObject(new ROX.Order(), null, session, new NullCheckConversionCancellation(), out err);

            HoleDescriptor loaded = new HoleDescriptor(HoleTypeEnum.ImageHole, new Roi(0.0, 0.0, 1.0, 1.0));
            loaded.LoadFromROXObject(writtenGrid, null, session, null);
            Assert.Equal(HoleTypeEnum.CalendarGridHole, loaded.HoleType);
            loaded.LoadFromROXObject(writtenUnknown, null, session, null);
            Assert.Equal(HoleTypeEnum.Unknown, loaded.HoleType);
        }

        // A text box put through the indexer in place of another marks the collection changed, so the new box is saved.
        [Fact]
        public void TextBoxReplacedThroughTheIndexerMarksTheCollectionChanged()
        {
            TextBoxCollection boxes = new TextBoxCollection();
            boxes.Add(new TextBoxRP());
            boxes.Dirty = false;
            TextBoxRP replacement = new TextBoxRP();
            replacement.Dirty = false;

            boxes[0] = replacement;

            Assert.True(boxes.Dirty);
        }
    }

    // Imaging over the PM kiosk's shipped system base: picture files read through the input source the
    // file extension mappings name, the edits of a picture (rotate, crop) rendered on the picture's bitmap, CTS files.
    [Collection("SystemBase")]
    public class ImagingSystemBaseTests
    {
        static string CopyOfShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "pmkiosk-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        // The imaging core starts the engine's host and render threads, which pump WinForms messages; under Mono a second
        // AppDomain that does so crashes the test host, so every test of this class runs in one domain kept for the run.
        static readonly Lazy<AppDomain> Domain = new Lazy<AppDomain>(() =>
        {
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", CopyOfShippedSystemBase());
            try
            {
                var domain = AppDomain.CreateDomain("imaging-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
                domain.DoCallBack(() => Velneto.RetailPlatform.Config.PathAccessor.Qualify("{config}"));   // the domain finds its system base now
                return domain;
            }
            finally
            {
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
            }
        });

        static void InImagingDomain(CrossAppDomainDelegate body)
        {
            var domain = Domain.Value;
            domain.SetData("failure", null);
            domain.DoCallBack(body);
            var failure = domain.GetData("failure") as string;
            Assert.True(failure == null, failure);
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // A picture of four colored quarters (top left red, top right green, bottom left blue, bottom right yellow).
        static string NewPicture(int width, int height, ImageFormat format, string extension)
        {
            var path = Path.Combine(Path.GetTempPath(), "picture-" + Guid.NewGuid().ToString("N") + extension);
            using (var bitmap = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, width / 2, height / 2);
                g.FillRectangle(Brushes.Lime, width / 2, 0, width - width / 2, height / 2);
                g.FillRectangle(Brushes.Blue, 0, height / 2, width / 2, height - height / 2);
                g.FillRectangle(Brushes.Yellow, width / 2, height / 2, width - width / 2, height - height / 2);
                bitmap.Save(path, format);
            }
            return path;
        }

        const string Mappings = @"FileCaptureDatastorePrivate\FileExtensionMappings";

        // A picture file a capture device found becomes the input source its extension maps to (a file image source),
        // which reads the picture's size from the file.
        [Fact]
        public void PictureFileBecomesAFileImageSourceOfItsSize()
        {
            InImagingDomain(() => Run(() =>
            {
                var jpeg = NewPicture(64, 48, ImageFormat.Jpeg, ".jpg");
                var png = NewPicture(30, 50, ImageFormat.Png, ".png");

                var jpegSource = Assert.IsType<FileImageSource>(SourceCreator.CreateInputSource(Mappings, jpeg));
                var pngSource = Assert.IsType<FileImageSource>(SourceCreator.CreateInputSource(Mappings, png));

                Assert.Equal(jpeg, jpegSource.OriginalFileName);
                Assert.Equal(64, jpegSource.MaxHorizontalResolution);
                Assert.Equal(48, jpegSource.MaxVerticalResolution);
                Assert.Equal(30.0, pngSource.Width);
                Assert.Equal(50.0, pngSource.Height);
            }));
        }

        // A picture turned clockwise and cropped to its left half renders as that part of the turned bitmap.
        [Fact]
        public void RotatedAndCroppedPictureRendersTheCroppedPartOfTheTurnedBitmap()
        {
            InImagingDomain(() => Run(() =>
            {
                var path = NewPicture(40, 20, ImageFormat.Png, ".png");
                var source = new FileImageSource(path);
                var imageEdits = new ImageEdits(source);
                var productEdits = new ProductEdits(imageEdits);

                var rotate = imageEdits.BeginEdit(EditNames.ReorientName, false);
                rotate.WriteNamedOrientationParameter(ParameterNames.Orientation, Orientation.Rcw);
                imageEdits.EndEdit(true);

                var crop = productEdits.BeginEdit(EditNames.CropName, false);
                crop.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 0.5, 1.0));
                productEdits.EndEdit(true);

                using (var rendered = (Bitmap)productEdits.GetGDIImage())
                {
                    Assert.Equal(10, rendered.Width);
                    Assert.Equal(40, rendered.Height);
                    Assert.Equal(Color.Blue.ToArgb(), rendered.GetPixel(5, 5).ToArgb());
                    Assert.Equal(Color.Yellow.ToArgb(), rendered.GetPixel(5, 35).ToArgb());
                }
            }));
        }

        // A picture whose only edit is its product input crop (an edit a site adds to its Edits settings) reads its
        // product input size from the picture the crop is taken from.
        [Fact]
        public void PictureWithOnlyItsProductInputCropReadsItsProductInputSizeFromThePicture()
        {
            InImagingDomain(() => Run(() =>
            {
                string key = @"Edits\" + EditNames.ProductInputCropName;
                Assert.True(Velneto.RetailPlatform.Config.Cfg.CreateSubKey("Edits", EditNames.ProductInputCropName));
                try
                {
                    Velneto.RetailPlatform.Config.Cfg.SetString(key, "HelperDataType", Velneto.RetailPlatform.Config.Cfg.GetString(@"Edits\" + EditNames.CropName, "HelperDataType"));
                    var productEdits = new ProductEdits(new ImageEdits(new FileImageSource(NewPicture(40, 20, ImageFormat.Png, ".png"))));

                    var crop = productEdits.BeginEdit(EditNames.ProductInputCropName, false);
                    crop.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 0.5, 1.0));
                    productEdits.EndEdit(true);

                    Assert.Equal(40.0, productEdits.ProductInputWidth);
                    Assert.Equal(20.0, productEdits.ProductInputHeight);
                }
                finally
                {
                    Velneto.RetailPlatform.Config.Cfg.DeleteKey(key);
                }
            }));
        }

        // A picture placed freely on a card keeps its shape: a picture twice as wide as high, in a floating hole of half
        // the width and half the height of a square card, takes the hole's width and half of it in height, centered.
        [Fact]
        public void FloatingPictureFillsItsHoleAcrossAndKeepsItsShapeCentered()
        {
            InImagingDomain(() => Run(() =>
            {
                var picture = new FileImageSource(NewPicture(80, 40, ImageFormat.Png, ".png"));

                var layer = new Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer(picture, 1.0, 0.5, 0.5);

                Assert.Equal(0.25, layer.RoiOnProduct.XLoc, 6);
                Assert.Equal(0.375, layer.RoiOnProduct.YLoc, 6);
                Assert.Equal(0.5, layer.RoiOnProduct.Width, 6);
                Assert.Equal(0.25, layer.RoiOnProduct.Height, 6);
                Assert.Equal(0.25, layer.ImageHoleAttrs.RegionOfInterest.Height, 6);
            }));
        }

        // A predefined subsampled image written into an order loads back with the picture it was made from.
        [Fact]
        public void PredefinedSubsampledImageLoadsBackWithItsPicture()
        {
            InImagingDomain(() => Run(() =>
            {
                var path = NewPicture(40, 20, ImageFormat.Png, ".png");
                var session = new ROX.SessionData();
                ConversionErrorType err;
                var written = (ROX.SubsampledImage)new SubsampledImage(new FileImageSource(path), "small.jpg", 20, 10).ConvertToROXObject(new ROX.Order(), null, session, new NullCheckConversionCancellation(), out err);
                Assert.Equal(ConversionErrorType.Success, err);

                var loaded = new SubsampledImage();
                loaded.LoadFromROXObject(written, new ROX.Order(), session, null);

                Assert.Equal(path, Assert.IsType<FileImageSource>(loaded.SourceImage).OriginalFileName);
            }));
        }

        // A layered composite edit converts to the order's edit cycle without error.
        [Fact]
        public void LayeredCompositeEditConvertsToAnEditCycleWithoutError()
        {
            InImagingDomain(() => Run(() =>
            {
                ConversionErrorType err;
                var cycle = new Velneto.RetailPlatform.Imaging.EditHelpers.LayeredCompositeHelper().ConvertToROXObject(new ROX.Order(), null, new ROX.SessionData(), new NullCheckConversionCancellation(), out err);

                Assert.IsType<ROX.EditCycle>(cycle);
                Assert.Equal(ConversionErrorType.NoError, err);
            }));
        }

        // A vibrancy (color restore) edit converts to the order's edit cycle without error.
        [Fact]
        public void ColorRestoreEditConvertsToAnEditCycleWithoutError()
        {
            InImagingDomain(() => Run(() =>
            {
                ConversionErrorType err;
                var cycle = new Velneto.RetailPlatform.Imaging.EditHelpers.ColorRestoreHelper().ConvertToROXObject(new ROX.Order(), null, new ROX.SessionData(), new NullCheckConversionCancellation(), out err);

                Assert.IsType<ROX.EditCycle>(cycle);
                Assert.Equal(ConversionErrorType.NoError, err);
            }));
        }

        // A cropped picture converts to the order's product edits without error, with its crop among the edits.
        [Fact]
        public void CroppedPictureConvertsToTheOrdersProductEditsWithItsCrop()
        {
            InImagingDomain(() => Run(() =>
            {
                var productEdits = new ProductEdits(new ImageEdits(new FileImageSource(NewPicture(40, 20, ImageFormat.Png, ".png"))));
                var crop = productEdits.BeginEdit(EditNames.CropName, false);
                crop.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 0.5, 1.0));
                productEdits.EndEdit(true);

                var session = new ROX.SessionData();
                ConversionErrorType err;
                var written = productEdits.ConvertToROXObject(new ROX.Order(), null, session, new NullCheckConversionCancellation(), out err);

                Assert.Equal(ConversionErrorType.NoError, err);
                Assert.IsType<ROX.ProductEdits>(written);
                Assert.Contains(Assert.Single(session.ProductEdits).Edits.EditCycle, c => c.Name[0] == EditNames.CropName);
            }));
        }
    }

    // The External Interface Agent order a rendition editor writes to the persistent data store reads back, by its handle,
    // in the exporter (IOrderExporter.ExportOrder(persistentOrderHandle)).
    public class PersistentOrderTests
    {
        [Fact]
        public void OrderWrittenToTheStoreReadsBackByItsHandle()
        {
            var order = new Velneto.RetailPlatform.ExternalInterfaceAgent.Order();
            order.OrderTaxes = new Velneto.RetailPlatform.ExternalInterfaceAgent.IOrderTax[] { new Velneto.RetailPlatform.ExternalInterfaceAgent.OrderTax { Amount = 1.25m, Description = "VAT" } };
            order.WriteToStore();

            var read = (Velneto.RetailPlatform.ExternalInterfaceAgent.Order)Velneto.RetailPlatform.PersistentDataStructures.PersistentDataStoreFactory.Instance.ReadFromStore(order.Handle);

            Assert.NotNull(order.Handle);
            Assert.Equal(order.Handle, read.Handle);
            Assert.Equal(1.25m, read.OrderTaxes[0].Amount);
            Assert.Equal("VAT", read.OrderTaxes[0].Description);
            Assert.Throws<FileNotFoundException>(() => Velneto.RetailPlatform.PersistentDataStructures.PersistentDataStoreFactory.Instance.ReadFromStore("no-such-handle"));
        }
    }

    // The composition editor of the picture-editing screens: a picture layer placed over a background shows in
    // the composition, and the selected layer shifts with the arrow buttons and reports its new place (LayerChanged).
    public class CompositionEditorTests
    {
        static Bitmap Filled(int width, int height, Color color)
        {
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        [Fact]
        public void SelectedPictureLayerShiftsRightAndReportsItsNewLocation()
        {
            using (var editor = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor { Size = new Size(400, 300) })
            {
                var moves = new List<double[]>();
                editor.LayerChanged += (index, tag, whatChanged, x, y) =>
                {
                    if (whatChanged == Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.Location)
                        moves.Add(new double[] { index, x, y });
                };
                editor.AddLayer(Filled(60, 40, Color.Blue), "background", 0, 0, 1, 0, 0,
                    Selectability.NotSelectable, Rotatability.NotRotatable, Movability.NotMovable, Sizeability.NotSizeable);
                int photo = editor.AddLayer(Filled(20, 20, Color.Red), "photo", 0.25, 0.25, 0.25, 0, 1,
                    Selectability.Selectable, Rotatability.Rotatable, Movability.Movable, Sizeability.Sizeable);
                editor.SelectedLayerIndex = photo;

                editor.ShiftSelectedLayer(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ShiftDirection.ShiftRight);

                var move = Assert.Single(moves);
                Assert.Equal(photo, (int)move[0]);
                Assert.Equal(0.25 + editor.ShiftFactor, move[1], 4);
                Assert.Equal(0.25, move[2], 4);
                using (var composition = (Bitmap)editor.Freeze())
                {
                    int y = (int)(0.25 * composition.Height) + 10;
                    Assert.Equal(Color.Blue.ToArgb(), composition.GetPixel((int)(0.25 * composition.Width) + 3, y).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), composition.GetPixel((int)(0.26 * composition.Width) + 10, y).ToArgb());
                }
            }
        }
    }
}
