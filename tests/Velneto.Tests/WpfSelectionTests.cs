using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.ProductsXL;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Input;
using Xunit;

namespace Velneto.Tests
{
    // The XL selection screens (their views are WPF, not run here), over a copy of the shipped system base.
    // The XL common image selection screen (224: view commonImageSelectionXL of the shipped uip.xml; its view is
    // WPF, not run here) over a copy of the shipped system base: the view's controller selector gives an ordinary task
    // the common controller, which lists the pictures of the session's current input source collection; a touch picks a
    // picture into the task's selected set in MIKE, a second takes it back; Continue with none picked warns and stays,
    // with one picked navigates "continue".
    [Collection("SystemBase")]
    public class WpfSelectionTests
    {
        class RecordingNavigator : Navigator
        {
            public string Last;
            public RecordingNavigator(string graph) : base(graph) { }
            public override void Navigate(string navigateValue) { Last = navigateValue; }
        }

        // A task of the Prints graph of the shipped uip.xml whose session's current input source collection holds two pictures.
        static MIKE TaskWithTwoPictures(out RecordingNavigator navigator)
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", taskId);
            ISession session = SessionDAL.CreateSession(taskId);
            var mike = (MIKE)session.GetBusinessObject("mike");
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            mike.CreateInputSourceCollection("Pictures", true, true, null);
            foreach (var name in new[] { "one", "two" })
            {
                string file = Path.Combine(input, name + ".jpg");
                using (var picture = new Bitmap(60, 40))
                    picture.Save(file, ImageFormat.Jpeg);
                mike.AddSource(SourceCreator.CreateInputSource(@"FileCaptureDatastorePrivate\FileExtensionMappings", file), "Pictures", "Prints");
            }
            ((Hashtable)session.GetBusinessObject("session-state"))["current-input-source-collection"] = "Pictures";
            return mike;
        }

        static void CommonSelectionPicksPictures()
        {
            RecordingNavigator navigator;
            MIKE mike = TaskWithTwoPictures(out navigator);
            ViewSettings view = UIPConfiguration.Config.GetViewSettings("commonImageSelectionXL");
            var selector = (IObjectTypeSettingsSelector)GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(view.Controller), new object[] { navigator });
            var selection = (FormCommonImageSelectionController)GenericFactory.Create(selector.SelectObjectTypeSettings(view.Name, navigator), new object[] { navigator });
            Assert.Equal(typeof(FormCommonImageSelectionController), selection.GetType());
            int warnings = 0;
            selection.ShowNoPictureSelectedWarning += () => warnings++;

            selection.EnteringForm();
            Assert.Equal(2, selection.Pictures.Count);
            selection.HandleAction();
            Assert.Equal(1, warnings);
            Assert.Null(navigator.Last);

            IInputSource first = selection.Pictures[0], second = selection.Pictures[1];
            selection.SelectPicture(first);
            selection.SelectPicture(second);
            selection.SelectPicture(first);
            ISelectedSet selected = mike.GetSelectedSet((SelectedSetIdentifier)navigator.CurrentState["SelectedImageSetID"]);
            Assert.Equal(new[] { second }, selected.InputSourcesInSet);
            Assert.Equal(1, selection.SelectedSetCount);
            Assert.Equal(new[] { second }, selection.SelectedSet.ToArray());

            selection.HandleAction();
            Assert.Equal(1, warnings);
            Assert.Equal("continue", navigator.Last);
            mike.Dispose();
        }

        [Fact]
        public void CommonImageSelectionPicksPicturesIntoTheSelectedSetAndContinues()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CommonSelectionPicksPictures));
        }

        // The mini prints image selection (view miniPrintsImageSelectionXL): Continue with none picked warns; with a
        // picture picked it offers the fill options, and auto fill goes on ("continue") in the auto fill mode.
        static void MiniPrintsSelectionOffersTheFillOptions()
        {
            RecordingNavigator navigator;
            MIKE mike = TaskWithTwoPictures(out navigator);
            ViewSettings view = UIPConfiguration.Config.GetViewSettings("miniPrintsImageSelectionXL");
            var selection = (FormMiniPrintsImageSelectionXLController)GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(view.Controller), new object[] { navigator });
            int warnings = 0;
            Velneto.PM.WPF.Models.FillOptionsViewModel offered = null;
            selection.ShowNoPictureSelectedWarning += () => warnings++;
            selection.FillOptionSelect += model => offered = model;

            selection.EnteringForm();
            selection.HandleAction();
            Assert.Equal(1, warnings);
            Assert.Null(offered);

            selection.SelectPicture(selection.Pictures[0]);
            selection.HandleAction();
            Assert.NotNull(offered);
            Assert.Null(navigator.Last);
            offered.AutoFillDialogCommand.Execute(null);
            Assert.Equal("AutoFill", navigator.CurrentState["mini-prints-fill-mode"]);
            Assert.Equal("continue", navigator.Last);
            mike.Dispose();
        }

        [Fact]
        public void MiniPrintsImageSelectionOffersTheFillOptionsOncePicturesArePicked()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MiniPrintsSelectionOffersTheFillOptions));
        }
        // The mini prints design selection (224): without a design filter in the task it is passed by ("continue"), and
        // going back through it passes it back ("previous"); with one, its designs are the mini prints' flat card designs
        // of the task's product with the filter's effect, in the task's orientation; Previous forgets the filter.
        static void MiniPrintsDesignSelectionFiltersTheDesigns()
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            var selection = new FormMiniPrintsDesignSelectionXLController(navigator);

            Assert.Equal(ViewChange.RejectShow, selection.ShouldShowForm());
            Assert.Equal("continue", navigator.Last);
            Assert.Equal(ViewChange.RejectShow, selection.ShouldShowForm());
            Assert.Equal("previous", navigator.Last);

            navigator.Last = null;
            navigator.CurrentState["default-product"] = "MiniPrints_4x4";
            navigator.CurrentState["mini-prints-design-filter"] = "Borders";
            navigator.CurrentState["mini-prints-orientation"] = "Portrait";
            Assert.Equal(ViewChange.AcceptShow, selection.ShouldShowForm());
            Assert.Null(navigator.Last);
            selection.EnteringForm();
            Assert.Equal(new[] { Tuple.Create(GroupingType.ProductId, "Miniprints"), Tuple.Create(GroupingType.GROUP4, "FlatCard"),
                                 Tuple.Create(GroupingType.PRODUCT, "MiniPrints_4x4"), Tuple.Create(GroupingType.GROUP3, "Borders") },
                         selection.BorderBackgroundHelper.DesignFilters.Select(f => Tuple.Create(f.Grouping, f.Id)));
            Assert.Equal("Portrait", selection.BorderBackgroundHelper.OrientationFilter);

            selection.HandlePrevious();
            Assert.False(navigator.CurrentState.Contains("mini-prints-design-filter"));
            Assert.Equal("previous", navigator.Last);
        }

        [Fact]
        public void MiniPrintsDesignSelectionShowsTheDesignsOfItsFilterOrIsPassedBy()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MiniPrintsDesignSelectionFiltersTheDesigns));
        }

        // The greeting card shopping screen (054) with the content service's search starters by category: the enabled
        // starters of the "Featured" category fill the featured row, those of the other categories (each once) the other
        // row; choosing one puts its filters and name into the task state and navigates "continue".
        class StartersOfTheService : FormGreetingCardShoppingController
        {
            public StartersOfTheService(Navigator navigator) : base(navigator) { }

            protected override ContentCategorySearchStarterInfo[] LoadSearchStarterCategories()
            {
                Func<int, string, bool?, ContentSearchStarterInfo> starter = (id, name, enabled) =>
                    new ContentSearchStarterInfo { Id = id, Name = name, isEnabled = enabled, SearchFilterString = "CATEGORY:" + name };
                return new[]
                {
                    new ContentCategorySearchStarterInfo { ContentCategoryName = "Everyday", ContentSearchStarterInfos = new[] { starter(1, "Birthday", true), starter(2, "Thanks", null) } },
                    new ContentCategorySearchStarterInfo { ContentCategoryName = "Featured", ContentSearchStarterInfos = new[] { starter(3, "Holidays", true), starter(4, "Graduation", false) } },
                    new ContentCategorySearchStarterInfo { ContentCategoryName = "Seasonal", ContentSearchStarterInfos = new[] { starter(3, "Holidays", true), starter(5, "Spring", false) } },
                };
            }
        }

        static void ShoppingShowsTheStartersAndStartsTheSearch()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            var shopping = new StartersOfTheService(navigator);
            var loaded = new System.Threading.ManualResetEvent(false);
            shopping.SearchStartersLoaded += () => loaded.Set();

            shopping.EnteringForm();
            Assert.True(loaded.WaitOne(30000));
            Assert.Equal(new[] { "Holidays" }, shopping.FeaturedSearchStarters.Select(s => s.ToString()));
            Assert.Equal(new[] { "Birthday", "Thanks", "Holidays" }, shopping.SearchStarters.Select(s => s.ToString()));

            SearchStarterViewModel thanks = shopping.SearchStarters[1];
            thanks.SelectCommand.Execute(thanks);
            Assert.Equal("CATEGORY:Thanks", navigator.CurrentState["search-starter"]);
            Assert.Equal("Thanks", navigator.CurrentState["search-starter-name"]);
            Assert.Equal("continue", navigator.Last);
        }

        [Fact]
        public void GreetingCardShoppingShowsTheFeaturedAndOtherStartersAndStartsTheSearch()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ShoppingShowsTheStartersAndStartsTheSearch));
        }
        // The greeting card design screen (054) finds the designs of the chosen starter's "type:value" filters (and the
        // service's own "type.value" ones; a type the content service does not know is left out); a touched design is
        // previewed; choosing it closes the preview, makes it the task's design and navigates "continue".
        class DesignsOfTheService : FormGreetingCardDesignController
        {
            public Filter[] Filters;
            public DesignsOfTheService(Navigator navigator) : base(navigator) { }

            protected override ContentInfo[] LoadDesigns(Filter[] filters)
            {
                Filters = filters;
                return new[] { new ContentInfo { Id = "D1", LocalizedName = "Balloons" }, new ContentInfo { Id = "D2" } };
            }

            protected override Velneto.RetailPlatform.ContentServiceClient.IContentInfo LoadContentInfo(string designId)
            {
                return new Velneto.RetailPlatform.ContentServiceClient.ContentInfo();
            }
        }

        static void DesignScreenFindsTheDesignsOfTheStarter()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            navigator.CurrentState["search-starter"] = "CLASS:Card, COLOUR:Red, THEME:Birthday,PRODUCT.4x6";
            var designs = new DesignsOfTheService(navigator);
            var loaded = new System.Threading.ManualResetEvent(false);
            GreetingCardDesignViewModel previewed = null;
            bool closed = false;
            designs.RefreshDesignCards += () => loaded.Set();
            designs.ShowDesignWindow += design => previewed = design;
            designs.CloseDesignWindow += () => closed = true;

            designs.EnteringForm();
            Assert.True(loaded.WaitOne(30000));
            Assert.Equal(new[] { (int)GroupingType.CLASS, (int)GroupingType.THEME, (int)GroupingType.PRODUCT }, designs.Filters.Select(f => (int)f.Grouping));
            Assert.Equal(new[] { "Card", "Birthday", "4x6" }, designs.Filters.Select(f => f.Id));
            Assert.Equal(new[] { "Balloons", "D2" }, designs.Designs.Select(d => d.ToString()));

            designs.PreviewDesignCommand.Execute(designs.Designs[1]);
            Assert.Same(designs.Designs[1], previewed);
            Assert.Null(navigator.Last);
            designs.ChooseDesignCommand.Execute(previewed);
            Assert.True(closed);
            Assert.Equal("D2", navigator.CurrentState["Creative-ProductID"]);
            Assert.NotNull(navigator.CurrentState["CreativeGreetingsProductContentInfo"]);
            Assert.Equal("continue", navigator.Last);
        }

        [Fact]
        public void GreetingCardDesignShowsTheDesignsOfTheStarterAndChoosesOne()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(DesignScreenFindsTheDesignsOfTheStarter));
        }

        // The "Ex" prints and enlargements edit panel's low resolution rule (224 ProductItemEditHelper; its controller holds
        // WPF view models, which do not load here): a 6x4 inch print at 300 dpi over a factor of 3 wants 600x400 pixels,
        // a picture turned to the print when rotation is allowed.
        [Fact]
        public void PrintsAndEnlargementsExResolutionRuleWantsTheHolesPixels()
        {
            Assert.True(ProductItemEditHelper.ResolutionOK(640, 480, 6, 4, true, true, 300.0, 3.0));
            Assert.False(ProductItemEditHelper.ResolutionOK(500, 480, 6, 4, true, true, 300.0, 3.0));
            Assert.True(ProductItemEditHelper.ResolutionOK(400, 600, 6, 4, true, true, 300.0, 3.0));
            Assert.False(ProductItemEditHelper.ResolutionOK(400, 600, 6, 4, false, true, 300.0, 3.0));
        }
    }
}
