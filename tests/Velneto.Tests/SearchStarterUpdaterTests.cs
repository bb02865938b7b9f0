using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Velneto.Tests
{
    // SearchStarterUpdater (306), run as its own program: an argument that names none of its jobs is
    // refused with its usage and exit code 1, before it touches the DLX model; over a copy of the kiosk's system base,
    // its jobs change the search starters of the DLX database: -s enables a starter in its categories within its
    // roll-on/roll-off days (else as IsEnabledAfterRollOff says) and sorts it by the days to its roll-off; -e turns the
    // scheduled starters of today on at their slot and the others off at the end (sort order 999); -c asks the content
    // service (its host started as its own program) for the content of each starter's filters and enables the starters
    // that find some, disables the others.
    [Collection("SystemBase")]
    public class SearchStarterUpdaterTests
    {
        [Fact]
        public void SearchStarterUpdaterRefusesAnUnknownSwitchWithItsUsage()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SearchStarterUpdater.exe") + "\" -r -x")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var program = Process.Start(start))
            {
                var output = program.StandardOutput.ReadToEnd();
                Assert.True(program.WaitForExit(60000), "SearchStarterUpdater did not end");
                Assert.Equal(1, program.ExitCode);
                Assert.Contains("Usage: SearchStarterUpdater [-c]|[-r]|[-s]", output);
                Assert.DoesNotContain("Exception during execution", output);
            }
        }

        // a day of the year, days from today (wrapping at the year's end)
        static int Day(int fromToday) => (DateTime.Today.DayOfYear + fromToday - 1) % 365 + 1;

        [Fact]
        public void SortOrderJobEnablesTheStartersWithinTheirRollDaysAndSortsThemByTheDaysToTheirRollOff()
        {
            var xrefs = RunOnStarters("-s",
                "INSERT INTO [ContentSearchStarter]([Id],[Name],[Filters],[IsEnabled],[RollOnDayOfYear],[RollOffDayOfYear]) VALUES " +
                $"(1,'Birthday','GROUP1:Birthday',1,{Day(0)},{Day(10)}),(2,'Holiday','GROUP1:Holiday',1,{Day(5)},{Day(20)}),(3,'Thanks','GROUP1:Thanks',1,NULL,NULL);" +
                "INSERT INTO [ContentCategorySearchStarterXRef]([Id],[IsEnabled],[IsEnabledAfterRollOff],[SortOrder],[ContentCategoryId],[ContentSearchStarterId]) VALUES " +
                "(1,0,NULL,0,1,1),(2,1,NULL,1,1,2),(3,0,1,2,2,2),(4,0,NULL,7,1,3);");
            Assert.Equal(new[] { "1:1:10", "2:0:20", "3:1:20", "4:0:7" }, xrefs);
        }

        [Fact]
        public void ScheduleJobTurnsTodaysScheduledStartersOnAtTheirSlotAndTheOthersOff()
        {
            var xrefs = RunOnStarters("-e",
                "INSERT INTO [ContentSearchStarter]([Id],[Name],[Filters],[IsEnabled]) VALUES (1,'Birthday','GROUP1:Birthday',1),(2,'Holiday','GROUP1:Holiday',1);" +
                "INSERT INTO [ContentCategorySearchStarterXRef]([Id],[IsEnabled],[SortOrder],[ContentCategoryId],[ContentSearchStarterId]) VALUES (1,0,50,1,1),(2,1,2,1,2);" +
                "INSERT INTO [ContentCategorySearchStarterSchedule]([ContentCategoryId],[ContentSearchStarterId],[ActivationDayOfYear],[DeactivationDayOfYear],[SlotNumber]) VALUES " +
                $"(1,1,{Day(0)},{Day(10)},3),(1,2,{Day(5)},{Day(20)},1);");
            Assert.Equal(new[] { "1:1:3", "2:0:999" }, xrefs);
        }

        [Fact]
        public void ContentAuditJobEnablesTheStartersWhoseFiltersFindContentInTheContentServiceAndDisablesTheOthers()
        {
            var systemBase = ContentServiceHostTests.CopyOfKioskSystemBase();
            try
            {
                Sql(systemBase, ContentServiceHostTests.ContentRowsCleared +
                    "INSERT INTO [Group]([Id],[CreatedAt],[Active],[IsRemoved],[Identifier],[Popularity]) VALUES (1,'2024-01-01 00:00:00',1,0,'Birthday',0),(2,'2024-01-01 00:00:00',1,0,'Holiday',0);" +
                    "INSERT INTO [ContentInfo]([Id],[Identifier],[Class],[Popularity],[Usage],[ContentDate],[BearsRoyalty],[IsEnabled]) VALUES (1,'card1','Card',5,'GreetingCard','2024-03-01 00:00:00',0,1);" +
                    "INSERT INTO [ContentGrouping]([ContentInfoId],[Group1Id]) VALUES (1,1);" +
                    "INSERT INTO [ContentSearchStarter]([Id],[Name],[Filters],[IsEnabled]) VALUES (1,'Birthday','GROUP1.Birthday',0),(2,'Holiday','GROUP1.Holiday',1);");
                using (var host = StartContentService(systemBase))
                {
                    try
                    {
                        Run(systemBase, "-c");
                    }
                    finally
                    {
                        if (!host.HasExited)
                            host.Kill();
                        host.WaitForExit(5000);
                    }
                }
                Assert.Equal(new[] { "1:1", "2:0" }, Sql(systemBase, "SELECT [Id] || ':' || [IsEnabled] FROM [ContentSearchStarter] ORDER BY [Id]"));
            }
            finally
            {
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        // -r: with the kiosk's device and trusted user settings (written here, as registering a kiosk does), the job asks
        // the authorization service for a token and the REST content service for the search starter package newer than
        // its version (both a SOAP stand-in here), downloads the glyphs, installs the package through the content service
        // (its host as its own program) and keeps the package's version in the DLX database.
        [Fact]
        public void RetrieveJobInstallsTheContentServicesNewSearchStarterPackageAndKeepsItsVersion()
        {
            var systemBase = ContentServiceHostTests.CopyOfKioskSystemBase();
            try
            {
                using (var service = new ServicesTests.SoapStandIn())
                {
                    var config = Path.Combine(systemBase, "config");
                    File.WriteAllText(Path.Combine(config, "master.xml"), File.ReadAllText(Path.Combine(config, "master.xml")).Replace("</MasterConfig>",
                        "<ConfigSetDef Name=\"DeviceClientInfo\" SetType=\"Xml\" Location=\"{config}\\DeviceClientInfo.xml\" Access=\"Full\" />" +
                        "<ConfigSetDef Name=\"TrustSettings\" SetType=\"Xml\" Location=\"{config}\\TrustSettings.xml\" Access=\"Full\" /></MasterConfig>"));
                    File.WriteAllText(Path.Combine(config, "DeviceClientInfo.xml"), "<Configuration><Value Name=\"DeviceId\">DEV1</Value><Value Name=\"AppId\">KIOSKAPP</Value><Value Name=\"Default_Username\">kiosk</Value></Configuration>");
                    File.WriteAllText(Path.Combine(config, "TrustSettings.xml"), "<Configuration><Key Name=\"TrustedUsers\"><Key Name=\"kiosk\"><Value Name=\"credentials\">secret</Value></Key></Key></Configuration>");
                    var sets = Path.Combine(config, "sets", "ContentService.xml");
                    File.WriteAllText(sets, File.ReadAllText(sets).Replace("</Configuration>", "<Key Name=\"RESTServices\"><Value Name=\"ContentServiceAddress\">" + service.Url + "content</Value>" +
                        "<Value Name=\"AuthorizationServiceAddress\">" + service.Url + "auth</Value></Key><Key Name=\"GlyphInstallDirs\"><Value Name=\"SearchStarterGlyphInstallDir\">" +
                        Path.Combine(systemBase, "glyphs") + "</Value></Key></Configuration>"));
                    service.Replies["GetClientAccessToken"] = "<GetClientAccessTokenResponse xmlns=\"http://tempuri.org/\"><GetClientAccessTokenResult xmlns:a=\"RESTAuthorizationService\">" +
                        "<a:AccessTokenResponse><a:AccessToken>TOKEN9</a:AccessToken></a:AccessTokenResponse></GetClientAccessTokenResult></GetClientAccessTokenResponse>";
                    service.Replies["GetCategorizedContentSearchStartersPkg2"] = "<GetCategorizedContentSearchStartersPkg2Response xmlns=\"http://tempuri.org/\"><GetCategorizedContentSearchStartersPkg2Result xmlns:a=\"RESTContentService\"><a:SearchStartersPkg>" +
                        "<a:CategoryToSearchStarterXrefs><a:ContentCategoryToSearchStarterMapping><a:CategoryId>1</a:CategoryId><a:IsEnabled>true</a:IsEnabled><a:SearchStarterId>5</a:SearchStarterId><a:SortOrder>2</a:SortOrder></a:ContentCategoryToSearchStarterMapping></a:CategoryToSearchStarterXrefs>" +
                        "<a:ContentCategories><a:ContentSearchStarterCategory><a:Id>1</a:Id><a:Name>Featured</a:Name></a:ContentSearchStarterCategory></a:ContentCategories><a:NotModified>false</a:NotModified>" +
                        "<a:SearchStarters><a:ContentSearchStarter><a:Filters>GROUP1.Birthday</a:Filters><a:GlyphURL>" + service.Url + "birthday.png</a:GlyphURL><a:Id>5</a:Id><a:IsEnabled>true</a:IsEnabled><a:Name>Birthday</a:Name></a:ContentSearchStarter></a:SearchStarters>" +
                        "<a:SubmitterToContentCategoryXrefs><a:ContentCategoryMapping><a:CategoryId>1</a:CategoryId><a:IsEnabled>true</a:IsEnabled><a:SortOrder>1</a:SortOrder><a:SubmitterId>KIOSKAPP</a:SubmitterId></a:ContentCategoryMapping></a:SubmitterToContentCategoryXrefs>" +
                        "<a:TranslatedStrings /><a:VersionToken>V7</a:VersionToken></a:SearchStartersPkg></GetCategorizedContentSearchStartersPkg2Result></GetCategorizedContentSearchStartersPkg2Response>";
                    service.Replies["GET /birthday.png"] = "PNG";
                    using (var host = StartContentService(systemBase))
                    {
                        try { Run(systemBase, "-r"); }
                        finally { if (!host.HasExited) host.Kill(); host.WaitForExit(5000); }
                    }
                    var request = service.Last("GetCategorizedContentSearchStartersPkg2");
                    Assert.Equal(new[] { "DEV1", "KIOSKAPP", "NEVER" }, new[] { "deviceId", "applicationId", "lastUpdateToken" }.Select(n => request.Elements().Single(e => e.Name.LocalName == n).Value));
                }
                Assert.Equal(new[] { "Birthday:GROUP1.Birthday:Featured:2" }, Sql(systemBase, "SELECT s.[Name] || ':' || s.[Filters] || ':' || c.[CategoryName] || ':' || x.[SortOrder] FROM [ContentCategorySearchStarterXRef] x " +
                    "JOIN [ContentSearchStarter] s ON s.[Id] = x.[ContentSearchStarterId] JOIN [ContentCategory] c ON c.[Id] = x.[ContentCategoryId]"));
                Assert.Equal(new[] { "V7" }, Sql(systemBase, "SELECT [version] FROM [Version] WHERE [object] = 'ContentSearchStartersVersion'"));
            }
            finally
            {
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        // ContentServiceHost started as its own program over the system base, once it answers.
        static Process StartContentService(string systemBase)
        {
            var host = ContentServiceHostTests.StartProgram("ContentServiceHost.exe", systemBase);
            var client = new Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient("http://localhost:28780/ContentService");
            for (int i = 0; i < 100 && !host.HasExited; i++)
            {
                try { client.GetContent("kiosk", Velneto.RetailPlatform.ContentService.ServiceRef.Language.en_US, new Velneto.RetailPlatform.ContentService.ServiceRef.Filter[0], 0, 1); break; }
                catch (System.ServiceModel.CommunicationException e) when (!(e is System.ServiceModel.FaultException)) { System.Threading.Thread.Sleep(200); client = new Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient("http://localhost:28780/ContentService"); }
            }
            return host;
        }

        // Runs SearchStarterUpdater with the switch over a copy of the kiosk's system base whose DLX database has two
        // content categories and the rows given; the category cross references after it: "Id:IsEnabled:SortOrder".
        static string[] RunOnStarters(string job, string rows)
        {
            var systemBase = ContentServiceHostTests.CopyOfKioskSystemBase();
            try
            {
                Sql(systemBase, ContentServiceHostTests.ContentRowsCleared + "INSERT INTO [ContentCategory]([Id],[CategoryName]) VALUES (1,'Featured'),(2,'Seasonal');" + rows);
                Run(systemBase, job);
                return Sql(systemBase, "SELECT [Id] || ':' || [IsEnabled] || ':' || [SortOrder] FROM [ContentCategorySearchStarterXRef] ORDER BY [Id]");
            }
            finally
            {
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        // Runs SearchStarterUpdater with the switch and the system base; it ends with 0.
        static void Run(string systemBase, string job)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SearchStarterUpdater.exe") + "\" " + job)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            using (var program = Process.Start(start))
            {
                var output = program.StandardOutput.ReadToEnd();
                Assert.True(program.WaitForExit(60000), "SearchStarterUpdater did not end");
                Assert.True(program.ExitCode == 0, output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        // Runs SQL on the DLX database of the system base; the first column of its rows.
        internal static string[] Sql(string systemBase, string sql)
        {
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(systemBase, "database", "DLX.db")))
            {
                db.Open();
                using (var command = db.CreateCommand())
                {
                    command.CommandText = sql;
                    var rows = new System.Collections.Generic.List<string>();
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            rows.Add(Convert.ToString(reader.GetValue(0)));
                    return rows.ToArray();
                }
            }
        }
    }
}
