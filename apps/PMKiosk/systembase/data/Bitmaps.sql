-- The PM kiosk's graphics database (bitmap-database): the graphic file of each graphics key the kiosk's screens need
-- to lay out, for the language "English - US" (paths through PathAccessor). A key that is not here shows the 50x50
-- "missing bitmap" mark. Bitmaps.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('Bitmaps.mdb').executescript(open('Bitmaps.sql').read())"
CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);
-- the page/picture scroller under the composition screens (FormBorderComposition2 smoothScrollBox1, 677x195; the photo
-- book screens): its background, less its border and scroll button, is the scroller's sliding background
INSERT INTO [Messages] VALUES ('Photobook.PageScrollerBackground', '{system-base}\graphics\Photobook\PageScrollerBackground.png');
-- the thumbnail cell of the thumbnail screen (FormBatchSelectTN6 InitializeImageCell, TN6ImageCell/TN8ImageCellXL): the
-- collapsed cell takes the regular background's size (TN6ImageCell lays out TN8ImageCellXL's controls at 0.7: picture
-- 170x170 at 20,27, product label to 226; three cells a row, left of the screen's Select All), the expanded cell the
-- expanded background's (its quantity and edits buttons, to 335 high); the selection icon is 22x22 at the top left, the
-- warning glyph (a picture too small for its print) 17x16. The screen places each cell (ImageCellLocation) while the cell
-- still has TN8ImageCellXL's own keys, so TN8ImageCellXL.RegularBackground gives the places the regular background's size
INSERT INTO [Messages] VALUES ('TN6ImageCell.RegularBackground1', '{system-base}\graphics\TN6ImageCell\RegularBackground1.png');
INSERT INTO [Messages] VALUES ('TN6ImageCell.ExpandedBackground1', '{system-base}\graphics\TN6ImageCell\ExpandedBackground1.png');
INSERT INTO [Messages] VALUES ('TN6ImageCell.UnselectedIcon', '{system-base}\graphics\TN6ImageCell\UnselectedIcon.png');
INSERT INTO [Messages] VALUES ('TN6ImageCell.SelectedIcon', '{system-base}\graphics\TN6ImageCell\SelectedIcon.png');
INSERT INTO [Messages] VALUES ('TN6ImageCell.WarningGlyph', '{system-base}\graphics\TN6ImageCell\WarningGlyph.png');
INSERT INTO [Messages] VALUES ('TN8ImageCellXL.RegularBackground', '{system-base}\graphics\TN6ImageCell\RegularBackground1.png');
