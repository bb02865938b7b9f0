/*
 * Tests the page layout code in two ways. NGLUTests builds an NGLUPageLayout by hand from an 8 x 4
 * inch template with two regions and adds two pictures of known pixel sizes. It then checks where
 * each picture is fitted, how the pictures move when the images cycle, the shift a binding margin
 * gives, and the undo queue of user edits. NGLULayoutSelectorTests runs NGLULayoutSelector over a
 * copy of the shipped system base, in a new application domain per test, and checks the shapes and
 * placement of the pictures. A failure inside that domain comes back to the test as a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.NGLU;
using Xunit;

namespace Velneto.Tests
{
    public class NGLUTests
    {
        /// <summary>
        /// Positions and sizes are decimals in the canvas's units; the three alignment fields are
        /// all "0".
        /// </summary>
        static NGLUCanvasRegion Region(string id, decimal x, decimal y, decimal width, decimal height)
        {
            return new NGLUCanvasRegion { RegionId = id, XLoc = x, YLoc = y, Width = width, Height = height, TextAlignHorizontal = "0", TextAlignVertical = "0", TextJustification = "0" };
        }

        // A template page of two regions side by side on an 8 x 4 inch canvas.
        static NGLUXMLPage TwoRegionTemplate()
        {
            return new NGLUXMLPage
            {
                Title = "TwoUp",
                IsFixed = true,
                Canvas = new NGLUCanvas { Width = 8, Height = 4, Region = new[] { Region("0", 0, 0, 4, 4), Region("1", 4, 0, 4, 4) } }
            };
        }

        /// <summary>
        /// The steps run in a fixed order: page size from the canvas, margin off, regions, images,
        /// and only then CalculateImageSize, which fits each image into its region. Its first
        /// argument false keeps the left-page margin out of the result.
        /// </summary>
        static NGLUPageLayout LayOut(NGLUXMLPage template, params NGLUImage[] images)
        {
            var layout = new NGLUPageLayout(template, null);
            layout.SetPageSize(template.Canvas);
            layout.HasMargin = false;
            layout.AddRegions(template.Canvas.Region, template);
            layout.AddImages(new List<NGLUImage>(images), null);
            layout.CalculateImageSize(false, false);
            return layout;
        }

        static double Attribute(NGLURegion region, string name)
        {
            // GetAttribute returns object, and the cast unboxes it, so it throws unless the
            // attribute is stored as a double.
            return (double)region.GetAttribute(name);
        }

        // Two pictures laid out on a template page each take a region of their own: a wide picture fills its region's
        // width and is centred in its height, a tall one fills the other region's height and is centred across it.
        [Fact]
        public void TwoPicturesAreLaidOutInTheRegionsOfTheTemplatePage()
        {
            var layout = LayOut(TwoRegionTemplate(), new NGLUImage(600, 400, "wide"), new NGLUImage(300, 600, "tall"));

            Assert.Equal(2, layout.GetNumberOfRegions());
            var wide = layout.GetRegion(0);
            var tall = layout.GetRegion(1);
            // The images land in the regions in the order they were added, and each region's
            // object is its image.
            Assert.Equal("wide", ((NGLUImage)wide.GetMyObject()).ProductItemID);
            Assert.Equal("tall", ((NGLUImage)tall.GetMyObject()).ProductItemID);

            // The 600 x 400 picture in a 4 x 4 region fills the width of 4 and gets height 4 x 400
            // / 600 = 2.667. It is centred at y = (4 - 2.667) / 2 = 0.667.
            Assert.Equal(4.0, Attribute(wide, "ImageLayoutWidth"), 6);
            Assert.Equal(4.0 * 400 / 600, Attribute(wide, "ImageLayoutHeight"), 6);
            Assert.Equal(0.0, Attribute(wide, "ImageLayoutXloc"), 6);
            Assert.Equal((4.0 - 4.0 * 400 / 600) / 2, Attribute(wide, "ImageLayoutYloc"), 6);

            // The 300 x 600 picture fills the height of 4 and gets width 4 x 300 / 600 = 2. It is
            // centred in the region spanning x 4 to 8 at 4 + (4 - 2) / 2 = 5, so positions are in
            // page coordinates.
            Assert.Equal(2.0, Attribute(tall, "ImageLayoutWidth"), 6);
            Assert.Equal(4.0, Attribute(tall, "ImageLayoutHeight"), 6);
            Assert.Equal(5.0, Attribute(tall, "ImageLayoutXloc"), 6);
            Assert.Equal(0.0, Attribute(tall, "ImageLayoutYloc"), 6);
        }

        // Cycling the images moves each picture to the next region, where it is fitted again.
        [Fact]
        public void CyclingTheImagesMovesEachPictureToTheNextRegion()
        {
            var layout = LayOut(TwoRegionTemplate(), new NGLUImage(600, 400, "wide"), new NGLUImage(300, 600, "tall"));

            Assert.True(layout.CycleImages());

            Assert.Equal("tall", ((NGLUImage)layout.GetRegion(0).GetMyObject()).ProductItemID);
            Assert.Equal("wide", ((NGLUImage)layout.GetRegion(1).GetMyObject()).ProductItemID);
            // The image's own back reference points at its new region, so the link holds both ways
            // after cycling.
            Assert.Same(layout.GetRegion(0), ((NGLUImage)layout.GetRegion(0).GetMyObject()).GetMyObject());
            // Refitted, the tall picture of width 2 is centred in region 0 at (4 - 2) / 2 = 1. The
            // wide one fills region 1's width and starts at its left edge, 4.
            Assert.Equal(1.0, Attribute(layout.GetRegion(0), "ImageLayoutXloc"), 6);
            Assert.Equal(4.0, Attribute(layout.GetRegion(1), "ImageLayoutXloc"), 6);
        }

        // The binding margin of a left page shifts the pictures by the margin.
        [Fact]
        public void TheBindingMarginOfALeftPageShiftsThePictures()
        {
            var template = TwoRegionTemplate();
            // Built by hand rather than through LayOut, because LayOut turns the margin off.
            var layout = new NGLUPageLayout(template, null);
            layout.SetPageSize(template.Canvas);
            layout.HasMargin = true;
            layout.Margin = 0.5;
            layout.AddRegions(template.Canvas.Region, template);
            layout.AddImages(new List<NGLUImage> { new NGLUImage(600, 400, "wide"), new NGLUImage(300, 600, "tall") }, null);

            // With HasMargin on, the first argument true applies the 0.5 margin: the wide picture,
            // at x 0 without it, starts at 0.5.
            layout.CalculateImageSize(true, false);

            Assert.Equal(0.5, Attribute(layout.GetRegion(0), "ImageLayoutXloc"), 6);
        }

        // The layout editor's undo queue on the page (NGLUBaseLayout; its WPF controller, LayoutController, is not run
        // here): the user's edits ("UE" attributes) added to the queue are taken back and made again; taking back the
        // first edit leaves no earlier state (the editor then takes all edits away), and a new edit ends what was redoable.
        [Fact]
        public void LayoutEditsAreTakenBackAndMadeAgainThroughTheUndoQueue()
        {
            var layout = LayOut(TwoRegionTemplate(), new NGLUImage(600, 400, "wide"), new NGLUImage(300, 600, "tall"));
            var wide = layout.GetRegion(0);

            // Setting an attribute whose name starts with UE marks the layout as having new user
            // edits; AddToUndoQueue records the state and clears that mark.
            Assert.False(layout.IsNewUserEdits);
            wide.SetAttribute("UERotationAngle", 10.0);
            Assert.True(layout.IsNewUserEdits);
            layout.AddToUndoQueue();
            wide.SetAttribute("UERotationAngle", 20.0);
            layout.AddToUndoQueue();
            Assert.False(layout.IsNewUserEdits);

            // The queue holds the states with 10 and with 20. Undo steps back to 10 and redo
            // returns to 20; a second redo has nothing ahead of it and returns false.
            Assert.True(layout.UndoOneElement());
            Assert.Equal(10.0, Attribute(wide, "UERotationAngle"));
            Assert.True(layout.RedoOneElement());
            Assert.Equal(20.0, Attribute(wide, "UERotationAngle"));
            Assert.False(layout.RedoOneElement());

            // 30 is set but never queued, so undo drops it and returns to the last queued state,
            // 20, and the edit no longer counts as new.
            wide.SetAttribute("UERotationAngle", 30.0);
            Assert.True(layout.UndoOneElement());
            Assert.Equal(20.0, Attribute(wide, "UERotationAngle"));
            Assert.False(layout.IsNewUserEdits);
            // Queuing 40 after the undo leaves nothing ahead of it, so redo returns false.
            wide.SetAttribute("UERotationAngle", 40.0);
            layout.AddToUndoQueue();
            Assert.False(layout.RedoOneElement());

            // Undo goes from 40 to 20 to 10. The state with 10 is the first entry and has nothing
            // before it, so a third undo returns false.
            Assert.True(layout.UndoOneElement());
            Assert.Equal(20.0, Attribute(wide, "UERotationAngle"));
            Assert.True(layout.UndoOneElement());
            Assert.Equal(10.0, Attribute(wide, "UERotationAngle"));
            Assert.False(layout.UndoOneElement());
        }
    }

    // The layout selector (as a photo book product uses it) over the shipped system base, in a domain of its own.
    [Collection("SystemBase")]
    public class NGLULayoutSelectorTests
    {
        // A picture a test makes: the input image of a page, of a width and height in pixels.
        [Serializable]
        class Picture : IProductInputImage
        {
            readonly string id;
            readonly double width, height;

            public Picture(string id, double width, double height)
            {
                this.id = id;
                this.width = width;
                this.height = height;
            }

            public object GetAttribute(string keyname)
            {
                // The casts to object give the conditional one type, since a double and null share
                // none. Any attribute other than Width and Height gives null.
                return keyname == "Width" ? (object)width : keyname == "Height" ? (object)height : null;
            }

            public string UniqueID { get { return id; } }
            public bool DiagnosticsOn { get; set; }
            public bool EditIsInChain(string editName) { return false; }
            public object GetEdit(string editName) { return null; }
            public string[] GetEditNames() { return new string[0]; }
            /// <summary>
            /// The BeginEdit members throw NotSupportedException and the other edit and cache
            /// members do nothing or return empty values, so the picture supplies only its id and
            /// its pixel size.
            /// </summary>
            public IEditFormHelper BeginEdit(string editName, bool bRenderable) { throw new NotSupportedException(); }
            public IEditFormHelper BeginEdit2(string editName, string editExclusions) { throw new NotSupportedException(); }
            public IEditFormHelper[] BeginEdits(string editNames, bool bRenderable, string editExclusions) { throw new NotSupportedException(); }
            public void EndEdit(bool commit) { }
            public void RemoveEdit() { }
            public void RemoveEdit(string editName) { }
            public void AddEdit() { }
            public void AddEdit(string editName) { }
            public void SetCachePoint() { }
            public void CreateCache(int nMaxSize, ImageSize res) { }
            public void FlushCache() { }
            public string CurrentEdit { get { return null; } }
        }

        static string CopyOfShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' directory to the first folder that contains
            // apps/PMKiosk/systembase. Reaching the root leaves dir null and fails the assertion.
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "nglu-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cutting off the source path and one separator keeps each file's path relative to
                // the base, so ".../systembase/config/a.xml" becomes "config/a.xml" under the
                // target. Only files are copied, so empty folders do not appear in the copy.
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            // Environment variables belong to the whole process, so the new domain sees this fresh
            // copy. Static state in the new domain starts out empty.
            Environment.SetEnvironmentVariable("SYSTEMBASE", CopyOfShippedSystemBase());
            // The new domain gets the current domain's setup information, so it loads assemblies
            // from the same application base.
            var domain = AppDomain.CreateDomain("nglu-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(body);
                // Run stores the exception text under "failure". Null means the body completed;
                // otherwise the text becomes the assertion message.
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                // This runs in finally, so the domain is unloaded and SYSTEMBASE restored even
                // when the assertion fails.
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
            }
        }

        static void Run(Action body)
        {
            // Any exception the body throws, failed assertions included, stays inside the domain
            // and leaves it only as this string.
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // A page of two pictures gets layouts made from the template added for two images; the chosen layout, sized as a
        // specialty product's page sizes it (superglued), gives each picture a region of its own shape, side by side on the page.
        [Fact]
        public void APageOfTwoPicturesIsLaidOutFromTheTemplateForTwoImages()
        {
            InFreshDomain(() => Run(() =>
            {
                var selector = new NGLULayoutSelector();
                // Each selector step returns a success flag, and the test requires every one to be
                // true; the page is 8 x 4 with a third argument of 0.
                Assert.True(selector.Init());
                Assert.True(selector.SetPageSize(8, 4, 0));
                var template = new NGLUXMLPage
                {
                    Title = "TwoUp",
                    Canvas = new NGLUCanvas
                    {
                        Width = 8,
                        Height = 4,
                        Region = new[]
                        {
                            new NGLUCanvasRegion { RegionId = "0", XLoc = 0, YLoc = 0, Width = 4, Height = 4 },
                            new NGLUCanvasRegion { RegionId = "1", XLoc = 4, YLoc = 0, Width = 4, Height = 4 }
                        }
                    }
                };
                // The template is registered for pages of two images, the count given as the
                // second argument.
                Assert.True(selector.AddNGLULayouts(new List<NGLUXMLPage> { template }, 2));

                // One AddPage call with two pictures makes one page, whose layout carries the
                // template's title.
                Assert.True(selector.AddPage(new IProductInputImage[] { new Picture("wide", 600, 400), new Picture("tall", 300, 600) }));

                Assert.Equal(1, selector.GetNumberOfPages());
                INGLUPageLayout layout = selector.GetPageLayout(0);
                Assert.NotNull(layout);
                Assert.Equal("TwoUp", layout.Title);
                // The second argument true sizes the page the way the specialty product does; the
                // first, false, leaves out the left-page margin.
                layout.CalculateImageSize(false, true);   // as a specialty product's page does before it makes its holes
                Assert.Equal(2, layout.GetNumberOfRegions());
                var places = new Dictionary<string, double[]>();
                for (int i = 0; i < 2; i++)
                {
                    var region = layout.GetRegion(i);
                    // The values are keyed by the image's ProductItemID, giving each picture's x,
                    // y, width and height whichever region it landed in.
                    places[((NGLUImage)region.GetMyObject()).ProductItemID] = new[]
                    {
                        (double)region.GetAttribute("ImageLayoutXloc"), (double)region.GetAttribute("ImageLayoutYloc"),
                        (double)region.GetAttribute("ImageLayoutWidth"), (double)region.GetAttribute("ImageLayoutHeight")
                    };
                }
                double[] wide = places["wide"], tall = places["tall"];
                // 600 / 400 = 1.5 and 300 / 600 = 0.5 to three decimals, so neither picture is
                // stretched.
                Assert.Equal(1.5, wide[2] / wide[3], 3);
                Assert.Equal(0.5, tall[2] / tall[3], 3);
                // Side by side means one picture's right edge is at or to the left of the other's
                // left edge.
                Assert.True(wide[0] + wide[2] <= tall[0] || tall[0] + tall[2] <= wide[0], "the pictures overlap");
                foreach (var place in places.Values)
                {
                    // The 0.001 allowance beyond the 8 x 4 page leaves room for rounding at the
                    // edges.
                    Assert.True(0 <= place[0] && place[0] + place[2] <= 8.001 && 0 <= place[1] && place[1] + place[3] <= 4.001, "a picture is off the page");
                }
            }));
        }

        // Without layout templates a page gets tile layouts: the pictures keep their shapes and lie side by side on the page.
        [Fact]
        public void APageWithoutTemplatesGetsTileLayouts()
        {
            InFreshDomain(() => Run(() =>
            {
                var selector = new NGLULayoutSelector();
                Assert.True(selector.Init());
                Assert.True(selector.SetPageSize(8, 4, 0));

                Assert.True(selector.AddPage(new IProductInputImage[] { new Picture("wide", 600, 400), new Picture("tall", 300, 600) }));

                INGLUPageLayout layout = selector.GetPageLayout(0);
                // With no templates added, the selector gives this page an NGLUTileLayout.
                Assert.IsType<NGLUTileLayout>(layout);
                layout.CalculateImageSize(false, true);
                var places = new Dictionary<string, double[]>();
                // Each entry holds x, width and height; y is not checked here.
                for (int i = 0; i < layout.GetNumberOfRegions(); i++)
                {
                    var region = layout.GetRegion(i);
                    places[((NGLUImage)region.GetMyObject()).ProductItemID] = new[]
                    {
                        (double)region.GetAttribute("ImageLayoutXloc"), (double)region.GetAttribute("ImageLayoutWidth"), (double)region.GetAttribute("ImageLayoutHeight")
                    };
                }
                // The shapes are checked to two decimals here, and the differing x positions show
                // the pictures do not start in the same place.
                Assert.Equal(1.5, places["wide"][1] / places["wide"][2], 2);
                Assert.Equal(0.5, places["tall"][1] / places["tall"][2], 2);
                Assert.NotEqual(places["wide"][0], places["tall"][0]);
            }));
        }
    }
}
