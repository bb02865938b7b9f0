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

namespace Velneto.Tests
{
    // The content service host (issue 16, 055), started as its own program over a copy of the kiosk's system base: the
    // kiosk's client of the content service, at the address of the kiosk's settings (ContentServiceClient), finds the
    // content of a filter in the DLX database's content tables (the DLX model, EF4 over SQLite), in the order asked
    // for; the writable designs service beside it renders a writable design with its captions into an image file and
    // refuses an empty captions array with its fault (the kiosk's client, WritableDesignsServiceClient, reaches it at the
    // address of the kiosk's settings); given a content, it renders the DTM asset of the content's assets.
    [Collection("SystemBase")]
    public class ContentServiceHostTests
    {
        [Fact]
        public void HostedContentServiceFindsTheContentOfAFilterAndTheWritableDesignsServiceRendersCaptions()
        {
            var systemBase = CopyOfKioskSystemBase();
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
            {
                db.Open();
                using (var command = db.CreateCommand())
                {
                    command.CommandText =
                        "INSERT INTO [Group]([Id],[CreatedAt],[Active],[IsRemoved],[Identifier],[Popularity]) VALUES (1,'2024-01-01 00:00:00',1,0,'Card',0),(2,'2024-01-01 00:00:00',1,0,'Birthday',0),(3,'2024-01-01 00:00:00',1,0,'Holiday',0);" +
                        "INSERT INTO [ContentInfo]([Id],[Identifier],[Class],[Popularity],[Usage],[ContentDate],[BearsRoyalty],[IsEnabled],[StorageLocation]) VALUES (1,'card1','Card',5,'GreetingCard','2024-03-01 00:00:00',0,1,'{content-root}\\cards\\card1'),(2,'card2','Card',7,'GreetingCard','2024-02-01 00:00:00',0,1,NULL);" +
                        "INSERT INTO [ContentGrouping]([ContentInfoId],[Group0Id],[Group1Id]) VALUES (1,1,2),(2,1,3);" +
                        "INSERT INTO [ContentToProductXRef]([ContentInfoId],[ProductIdentifier]) VALUES (1,'5x7Card');" +
                        "INSERT INTO [Translation]([LookupKey],[languageCode],[Text]) VALUES ('card1',7,'Happy Birthday');";
                    command.ExecuteNonQuery();
                }
            }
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
                    GetContentResponse birthday = null;
                    for (int i = 0; i < 100 && birthday == null && !host.HasExited; i++)
                    {
                        try { birthday = client.GetContentEx("kiosk", Language.en_US, new[] { new Filter { Grouping = GroupingType.GROUP1, Id = "Birthday" } }, 0, 10, SortType.DEFAULT); }
                        catch (CommunicationException e) when (!(e is FaultException)) { Thread.Sleep(200); client = new ContentServiceClient(address); }
                    }
                    Assert.NotNull(birthday);
                    Assert.Equal(1, birthday.AvailableContentCount);
                    var card = Assert.Single(birthday.Content);
                    Assert.Equal("card1", card.Id);
                    Assert.Equal("Happy Birthday", card.LocalizedName);
                    Assert.Equal(new[] { "5x7Card" }, card.ProductIdentifiers);
                    Assert.Equal(1, card.NumAssetGroups);
                    var byDate = client.GetContentEx("kiosk", Language.en_US, new Filter[0], 0, 10, SortType.CONTENT_DATE_ASC);
                    Assert.Equal(new[] { "card2", "card1" }, byDate.Content.Select(c => c.Id).ToArray());

                    var image = new Uri(RenderWithTheKiosksClient(systemBase, dtm)).LocalPath;
                    using (var bitmap = new System.Drawing.Bitmap(image))
                        Assert.Equal(500, bitmap.Width);
                    File.Delete(image);
                    var factory = new ChannelFactory<WD.IWritableDesignsService>(new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:28781/WritableDesignsService");
                    var writable = factory.CreateChannel();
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

        // The kiosk's client of the writable designs service as GreetingCardFace makes it (its address from the settings
        // of the system base, in a fresh AppDomain over it) renders the DTM file with two captions: the image's URL.
        static string RenderWithTheKiosksClient(string systemBase, string dtm)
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
                        var client = new WD.WritableDesignsServiceClient();
                        var rendered = client.RenderWritableDesign2((string)AppDomain.CurrentDomain.GetData("dtm"), new[] { "Happy Birthday", "Love, Ann" }, 100);
                        client.Close();
                        AppDomain.CurrentDomain.SetData("url", rendered.URL);
                    }
                    catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
                });
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
                return (string)domain.GetData("url");
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
            }
        }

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
