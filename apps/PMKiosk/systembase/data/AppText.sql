-- The PM kiosk's text database (apptext-database): the texts of its screens by key, and the font of each text
-- category, for the language "English - US". AppText.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('AppText.mdb').executescript(open('AppText.sql').read())"
CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);
INSERT INTO [Messages] VALUES ('FormStartupServices.PleaseWait', 'Starting the kiosk, please wait...');
INSERT INTO [Messages] VALUES ('FormStartupServices.StartupInstructions', 'The kiosk is starting its services.');
INSERT INTO [Messages] VALUES ('FormStartupServices.ErrorInstructions', 'Some services did not start.');
INSERT INTO [Messages] VALUES ('FormStartupServices.ServiceStatus', 'Service status');
INSERT INTO [Messages] VALUES ('FormStartupServices.ServiceFailureMessage', 'These services did not start:');
INSERT INTO [Messages] VALUES ('FormStartupServices.Continue', 'Continue');
INSERT INTO [Messages] VALUES ('FormStartupServices.SaveDiagLabel', 'Save diagnostics');
INSERT INTO [Messages] VALUES ('ICE_HEALTH_CHECKS_MSG', 'Checking the kiosk...');
INSERT INTO [Messages] VALUES ('ICE_OK_KEY', 'OK');
INSERT INTO [Messages] VALUES ('ICE_ERROR', 'Error');
INSERT INTO [Messages] VALUES ('Service.OmButtonMonitor', 'Order management button');
INSERT INTO [Messages] VALUES ('MarketingMessage.EULA', 'Photo kiosk');
INSERT INTO [Messages] VALUES ('MenuItem.Setup', 'Setup');
INSERT INTO [Messages] VALUES ('Language', 'Language');
INSERT INTO [Messages] VALUES ('Common.OK', 'OK');
INSERT INTO [Messages] VALUES ('Keyboard.SetupPasswordPrompt', 'Enter the setup password');
INSERT INTO [Messages] VALUES ('Keyboard.InvalidSetupPassword', 'Wrong password, try again');
CREATE TABLE [Text Category_English - US] ([Text Category] TEXT PRIMARY KEY, [Font Name] TEXT, [Font Size] REAL,
  [Font Weight] INTEGER, [Font Italic] BIT, [Font Underline] BIT, [Font Strikethrough] BIT);
INSERT INTO [Text Category_English - US] VALUES ('Major', 'DejaVu Sans', 20, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('Legal', 'DejaVu Sans', 12, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('HeadingOne', 'DejaVu Sans', 24, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('GeneralText', 'DejaVu Sans', 14, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('NavigationBar', 'DejaVu Sans', 14, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('Application_1', 'DejaVu Sans', 16, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('Additional_Products', 'DejaVu Sans', 14, 700, 0, 0, 0);
