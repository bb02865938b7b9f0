-- The DPS order station's graphics database (bitmap-database): the graphic file of each graphics key the station's
-- screens read, for the language "English - US" (paths through PathAccessor). A key that is not here shows the
-- "missing bitmap" mark. Bitmaps.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('Bitmaps.mdb').executescript(open('Bitmaps.sql').read())"
CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);
-- the order details' list of the order's products and settings (FormOrderDetails2 ssbOrderDetails, 345x423)
INSERT INTO [Messages] VALUES ('FormOrderEntry.orderSummaryScrollbox', '{system-base}\graphics\FormOrderEntry\orderSummaryScrollbox.png');
