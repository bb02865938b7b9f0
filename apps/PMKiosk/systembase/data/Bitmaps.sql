-- The PM kiosk's graphics database (bitmap-database): the graphic file of each graphics key the kiosk's screens need
-- to lay out, for the language "English - US" (paths through PathAccessor). A key that is not here shows the 50x50
-- "missing bitmap" mark. Bitmaps.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('Bitmaps.mdb').executescript(open('Bitmaps.sql').read())"
CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);
-- the page/picture scroller under the composition screens (FormBorderComposition2 smoothScrollBox1, 677x195; the photo
-- book screens): its background, less its border and scroll button, is the scroller's sliding background
INSERT INTO [Messages] VALUES ('Photobook.PageScrollerBackground', '{system-base}\graphics\Photobook\PageScrollerBackground.png');
