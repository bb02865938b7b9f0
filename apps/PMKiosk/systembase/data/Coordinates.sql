-- The PM kiosk's coordinate database (coordinate-database, read by CoordinateAccessor for MediaSupport.GetCoords): the
-- place of a control by "Form.Control" ID, and the ID a language uses instead (CoordinateOverrides). None is set here:
-- the screens keep their designer places. Coordinates.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('Coordinates.mdb').executescript(open('Coordinates.sql').read())"
CREATE TABLE [Coordinates] ([ID] TEXT PRIMARY KEY, [X] INTEGER, [Y] INTEGER, [Width] INTEGER, [Height] INTEGER);
CREATE TABLE [CoordinateOverrides] ([ID] TEXT PRIMARY KEY, [English - US] TEXT);
