-- The PM kiosk's multimedia database (multimedia-database, read by MediaSupport.GetMultiMedia): the sound or movie file
-- of each multimedia key, for the language "English - US" (paths through PathAccessor). No sounds ship: a key here
-- points at a silent placeholder (sounds/Silence.wav); a key that is not here plays nothing.
-- Multimedia.mdb is this script run through SQLite:
--   python3 -c "import sqlite3; sqlite3.connect('Multimedia.mdb').executescript(open('Multimedia.sql').read())"
CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);
-- setup's volume screen: its Test button's sound (FormSetupVolumeXL btnClickTestButton)
INSERT INTO [Messages] VALUES ('FormSetupVolume.ButtonTest', '{system-base}\sounds\Silence.wav');
