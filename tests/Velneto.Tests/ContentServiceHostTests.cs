using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Xunit;
using WD = Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;
using CC = Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.Tests
{
    // The content service host (055), started as its own program over a copy of the kiosk's system base: the
    // kiosk's client of the content service, at the address of the kiosk's settings (ContentServiceClient), gets the
    // groups of the content the DLX database is shipped with (the one shipped greeting card design,
    // GC5x7FoldedBirthday, its category Occasions in GROUP1 and its theme Birthday, with its en_US text, in GROUP2);
    // then, over the test's own content rows in place of the shipped ones, it finds the content of a filter in the DLX
    // database's content tables (the DLX model, EF4 over SQLite), in the order asked for, and a content's
    // classifications (the groups of its rows); the writable designs service beside it renders a writable design with
    // its captions into an image file and refuses an empty captions array with its fault; given a content, it renders
    // the DTM asset of the content's assets; a greeting card face with a writable design gets the image of its caption
    // from it as its background.
    [Collection("SystemBase")]
    public class ContentServiceHostTests
    {
        [Fact]
        public void HostedContentServiceFindsTheContentOfAFilterAndTheWritableDesignsServiceRendersCaptions()
        {
            var systemBase = CopyOfKioskSystemBase();
            var address = XDocument.Load(Path.Combine(systemBase, "config", "sets", "ContentServiceClient.xml")).Root
                .Elements("Value").Single(v => (string)v.Attribute("Name") == "ContentServiceAddress").Value;
            var assets = Path.Combine(systemBase, "content", "cards", "card1");
            Directory.CreateDirectory(assets);
            var dtm = Path.Combine(assets, "card1.dtm");
            File.WriteAllText(dtm, "writable design");
            File.WriteAllText(Path.Combine(assets, "Assets.xml"),
                "<Assets><AssetInfo><Type>DTM</Type><Description>inside</Description><URL>{content-root}\\cards\\card1\\card1.dtm</URL><Bytes>15</Bytes></AssetInfo></Assets>");
            using (var host = StartProgram("ContentServiceHost.exe", systemBase))
            {
                try
                {
                    var client = new ContentServiceClient(address);
                    GetGroupsResponse shipped = null;
                    for (int i = 0; i < 100 && shipped == null && !host.HasExited; i++)
                    {
                        try { shipped = client.GetGroups("kiosk", Language.en_US, null, new[] { GroupingType.GROUP1, GroupingType.GROUP2 }); }
                        catch (CommunicationException e) when (!(e is FaultException)) { Thread.Sleep(200); client = new ContentServiceClient(address); }
                    }
                    Assert.NotNull(shipped);
                    Assert.Equal(1, shipped.ContentCount);
                    Assert.Equal(new[] { GroupingType.GROUP1, GroupingType.GROUP2 }, shipped.Groups.Select(g => g.Grouping).ToArray());
                    Assert.Equal(new[] { "Occasions:1:", "Birthday:1:Birthday" }, shipped.Groups.Select(g => g.Id + ":" + g.ContentCount + ":" + g.LocalizedName).ToArray());

                    using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
                    {
                        db.Open();
                        using (var command = db.CreateCommand())
                        {
                            command.CommandText = ContentRowsCleared +
                                "INSERT INTO [Group]([Id],[CreatedAt],[Active],[IsRemoved],[Identifier],[Popularity]) VALUES (1,'2024-01-01 00:00:00',1,0,'Card',0),(2,'2024-01-01 00:00:00',1,0,'Birthday',0),(3,'2024-01-01 00:00:00',1,0,'Holiday',0);" +
                                "INSERT INTO [ContentInfo]([Id],[Identifier],[Class],[Popularity],[Usage],[ContentDate],[BearsRoyalty],[IsEnabled],[StorageLocation]) VALUES (1,'card1','Card',5,'GreetingCard','2024-03-01 00:00:00',0,1,'{content-root}\\cards\\card1'),(2,'card2','Card',7,'GreetingCard','2024-02-01 00:00:00',0,1,NULL);" +
                                "INSERT INTO [ContentGrouping]([ContentInfoId],[Group0Id],[Group1Id]) VALUES (1,1,2),(2,1,3);" +
                                "INSERT INTO [ContentToProductXRef]([ContentInfoId],[ProductIdentifier]) VALUES (1,'5x7Card');" +
                                "INSERT INTO [Translation]([LookupKey],[languageCode],[Text]) VALUES ('card1',7,'Happy Birthday');";
                            command.ExecuteNonQuery();
                        }
                    }
                    var birthday = client.GetContentEx("kiosk", Language.en_US, new[] { new Filter { Grouping = GroupingType.GROUP1, Id = "Birthday" } }, 0, 10, SortType.DEFAULT);
                    Assert.Equal(1, birthday.AvailableContentCount);
                    var card = Assert.Single(birthday.Content);
                    Assert.Equal("card1", card.Id);
                    Assert.Equal("Happy Birthday", card.LocalizedName);
                    Assert.Equal(new[] { "5x7Card" }, card.ProductIdentifiers);
                    Assert.Equal(1, card.NumAssetGroups);
                    var classified = client.GetContentInfo("kiosk", Language.en_US, "card1").Classifications.Select(c => c.GroupingType + ":" + c.Id).ToArray();
                    Assert.Equal(new[] { "TYPE:Card", "CATEGORY:Birthday" }, classified);
                    var byDate = client.GetContentEx("kiosk", Language.en_US, new[] { new Filter { Grouping = GroupingType.CLASS, Id = "Card" } }, 0, 10, SortType.CONTENT_DATE_ASC);
                    Assert.Equal(new[] { "card2", "card1" }, byDate.Content.Select(c => c.Id).ToArray());

                    var factory = new ChannelFactory<WD.IWritableDesignsService>(new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:28781/WritableDesignsService");
                    var writable = factory.CreateChannel();
                    var rendered = writable.RenderWritableDesign2(dtm, new[] { "Happy Birthday", "Love, Ann" }, 100);
                    var image = new Uri(rendered.URL).LocalPath;
                    using (var bitmap = new System.Drawing.Bitmap(image))
                        Assert.Equal(500, bitmap.Width);
                    File.Delete(image);
                    var background = CardFaceBackgroundOfAWritableDesign(systemBase, dtm);
                    Assert.True(File.Exists(background), background);
                    var ofContent = writable.RenderWritableDesign("kiosk", "card1", 0, WD.Language.en_US, new[] { "Happy Birthday" }, 100);
                    Assert.True(File.Exists(new Uri(ofContent.URL).LocalPath), ofContent.URL);
                    File.Delete(new Uri(ofContent.URL).LocalPath);
                    var fault = Assert.Throws<FaultException<WD.WritableDesignsServiceFault>>(() => writable.RenderWritableDesign2(dtm, new string[0], 100));
                    Assert.Equal(WD.WritableDesignsServiceError.EMPTY_CAPTIONS_ARRAY, fault.Detail.ErrCode);
                    ((IClientChannel)writable).Abort();
                }
                finally
                {
                    if (!host.HasExited)
                        host.Kill();
                    host.WaitForExit(5000);
                    try { Directory.Delete(systemBase, true); } catch (IOException) { }
                }
            }
        }

        // A greeting card (242) of a content whose face has a CTS layout with a text hole and a writable design (a DTM
        // asset), for the 5x7 folded card of the DLX database, in a fresh AppDomain over the system base: a caption typed
        // into the hole and the face's render chain make the face ask the writable designs service at the address of the
        // kiosk's settings (the kiosk's client, WritableDesignsServiceClient) for the image of its captions, which the
        // face's CTS file takes as its background layer: the background image file, beside the CTS file.
        static string CardFaceBackgroundOfAWritableDesign(string systemBase, string dtm)
        {
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("writable-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("dtm", dtm);
                domain.DoCallBack(() =>
                {
                    try
                    {
                        var dtmFile = (string)AppDomain.CurrentDomain.GetData("dtm");
                        var cts = Path.Combine(Path.GetDirectoryName(dtmFile), "card1.cts");
                        File.WriteAllText(cts,
                            "<CTSFile Label=\"card1\"><Canvas Label=\"Card\" Width=\"10\" Height=\"7\" UnitOfMeasure=\"I\" PixelsPerUnit=\"300\" PixelValueUnit=\"255\" FillColor=\"1,1,1\">" +
                            "<Layer Label=\"Greeting\" XOffset=\"5.5\" YOffset=\"1\" Width=\"4\" Height=\"1\">" +
                            "<Text Label=\"Greeting\" Font=\"Arial\" FontSize=\"12\" MaxFontSize=\"20\" MinFontSize=\"8\" TextFillColor=\"0,0,0\" " +
                            "Justification=\"CENTER\" HorzAlignment=\"MIDDLE\" VertAlignment=\"BELOW\" /></Layer></Canvas></CTSFile>");
                        var face = new CC.CardFace();
                        face.AssetInfos.Add(new CC.AssetInfo { Type = CC.AssetType.CTS, Description = "CardFace", URL = new Uri(cts).AbsoluteUri, FilePath = cts });
                        face.AssetInfos.Add(new CC.AssetInfo { Type = CC.AssetType.WritableDesign, Description = "CardFace", URL = new Uri(dtmFile).AbsoluteUri, FilePath = dtmFile });
                        var content = new CC.CardContent { Id = "card1", Width = 7, Height = 5, ProductIdentifiers = new[] { "GreetingCard5x7Folded" } };
                        content.Faces.Add(face);
                        var card = new Velneto.RetailPlatform.GreetingCard.GreetingCard(content, "GreetingCard5x7Folded", null, "Local");
                        var cardFace = (Velneto.RetailPlatform.GreetingCard.GreetingCardFace)card.GetFace(0);
                        cardFace.Holes.First(h => h.IsForATextBlock).Input.TextBoxes[0].Text = "Happy Birthday";
                        cardFace.GetChain(Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8, Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview, null);
                        var written = (string)typeof(Velneto.RetailPlatform.SpecialtyProduct.Common.SpecialtyProductPart)
                            .GetProperty("CTSFileName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cardFace, null);
                        var layer = XDocument.Load(written).Descendants("Layer").Single(l => (string)l.Attribute("Label") == "BackgroundCreatedByCTSProdPartHelper");
                        var file = (string)layer.Descendants("ImageFile").Single().Attribute("Pathname");
                        AppDomain.CurrentDomain.SetData("background", Path.Combine(Path.GetDirectoryName(written), file));
                    }
                    catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
                });
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
                return (string)domain.GetData("background");
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
            }
        }

        // SQL clearing the content and search starter rows the DLX database is shipped with (the shipped designs), so
        // that a test's own rows are all there are.
        internal const string ContentRowsCleared =
            "DELETE FROM [ContentGrouping]; DELETE FROM [ContentToProductXRef]; DELETE FROM [ContentInfoLanguage]; DELETE FROM [ContentInfo]; DELETE FROM [Group]; " +
            "DELETE FROM [ContentCategorySearchStarterSchedule]; DELETE FROM [ContentCategorySearchStarterXRef]; DELETE FROM [ContentSearchStarterCountry]; DELETE FROM [ContentSearchStarter]; DELETE FROM [ContentCategory];";

        internal static string CopyOfKioskSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        internal static Process StartProgram(string exe, string systemBase)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            var program = Process.Start(start);
            program.BeginOutputReadLine();
            program.BeginErrorReadLine();
            return program;
        }
    }
}
