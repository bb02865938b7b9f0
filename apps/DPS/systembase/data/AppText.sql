-- The DPS order station's text database (apptext-database): the texts of its screens by key, and the font of each
-- text category, for the language "English - US". AppText.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('AppText.mdb').executescript(open('AppText.sql').read())"
CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);
INSERT INTO [Messages] VALUES ('FormStartupServices.msgPleaseWait', 'Starting the order station, please wait...');
INSERT INTO [Messages] VALUES ('FormStartupServices.ServiceStatus', 'Service status');
INSERT INTO [Messages] VALUES ('FormStartupServices.lblServiceFailure', 'These services did not start. Touch this message twice to continue.');
INSERT INTO [Messages] VALUES ('FormStartupServices.lblExitToOS', 'Exit to the desktop');
INSERT INTO [Messages] VALUES ('FormStartupServices.licenseTxt', '');
INSERT INTO [Messages] VALUES ('FormStartupServices.eulaTxt', '');
INSERT INTO [Messages] VALUES ('ICE_OK_KEY', 'OK');
INSERT INTO [Messages] VALUES ('ICE_ERROR', 'Error');
INSERT INTO [Messages] VALUES ('Service.Enforcer', 'Licence enforcer');
INSERT INTO [Messages] VALUES ('FormBase.lblEnterOrder', 'Enter Order');
INSERT INTO [Messages] VALUES ('FormBase.lblPreview', 'Preview');
INSERT INTO [Messages] VALUES ('FormBase.lblQueue', 'Manage Orders');
INSERT INTO [Messages] VALUES ('FormBase.lblAlarms', 'Alarms');
INSERT INTO [Messages] VALUES ('FormBase.lblDevices', 'Devices');
INSERT INTO [Messages] VALUES ('FormBase.lblAdmin', 'Admin');
INSERT INTO [Messages] VALUES ('English', 'English');
INSERT INTO [Messages] VALUES ('FormEnterOrder.FormName', 'Enter Order');
INSERT INTO [Messages] VALUES ('FormManageOrders.FormName', 'Manage Orders');
INSERT INTO [Messages] VALUES ('FormPreviewOrder.FormName', 'Preview Order');
INSERT INTO [Messages] VALUES ('FormManageAlarms.FormName', 'Alarms');
INSERT INTO [Messages] VALUES ('Common.OK', 'OK');
INSERT INTO [Messages] VALUES ('Common.Yes', 'Yes');
INSERT INTO [Messages] VALUES ('Common.No', 'No');
INSERT INTO [Messages] VALUES ('Common.Continue', 'Continue');
CREATE TABLE [Text Category_English - US] ([Text Category] TEXT PRIMARY KEY, [Font Name] TEXT, [Font Size] REAL,
  [Font Weight] INTEGER, [Font Italic] BIT, [Font Underline] BIT, [Font Strikethrough] BIT);
INSERT INTO [Text Category_English - US] VALUES ('Transaction', 'DejaVu Sans', 16, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('DpsFormBase', 'DejaVu Sans', 10, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('PageTitle', 'DejaVu Sans', 24, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('PageInstructions', 'DejaVu Sans', 18, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('BackBodyReg', 'DejaVu Sans', 14, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('BackBodyBold', 'DejaVu Sans', 14, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('ButtonLabel', 'DejaVu Sans', 14, 700, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('ProductCopyRight', 'DejaVu Sans', 10, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('System', 'DejaVu Sans', 14, 400, 0, 0, 0);
INSERT INTO [Text Category_English - US] VALUES ('System1', 'DejaVu Sans', 14, 700, 0, 0, 0);
