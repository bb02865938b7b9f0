/*
 * Resolves a coordinate ID to a Rectangle, first substituting a per-language ID from
 * CoordinateOverrides when that table has rows. Until PreLoadCoordinateTable fills an in-memory
 * table, each lookup reads the Coordinates table; after that, LoadCoordinate answers only from the
 * in-memory table.
 */
using System.Collections;
using System.Drawing;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Media
{
    /// <summary>
    /// Interface for accesssing Coordinate information from
    /// database programaticaly.
    /// </summary>
    public class CoordinateAccessor : BaseAccessor
    {
        public override void OpenDataBase(string databaseName)
        {
            base.OpenDataBase(databaseName);

            // Override lookups are attempted only when the CoordinateOverrides table has at least
            // one row.
            m_localizingContent = GetTableRowCount("ID", "CoordinateOverrides") > 0;
        }

        public Rectangle GetCoordinates(string coordinateID, string language)
        {
            string translated_coordinateID = coordinateID;
            if (m_localizingContent)
            {
                // The override table's column named by the language holds the substitute ID; a
                // null or empty value falls back to the original ID.
                translated_coordinateID = GetValueFromDatabase("CoordinateOverrides", "ID", coordinateID, language);
                if (translated_coordinateID == null || translated_coordinateID.Length == 0)
                    translated_coordinateID = coordinateID;
            }

            return LoadCoordinate(translated_coordinateID);
        }

        private Rectangle LoadCoordinate(string coordID)
        {
            // Once preloaded, an ID missing from the table yields an empty rectangle without
            // consulting the database.
            if (_coordinateTable != null)
            {
                Rectangle r = new Rectangle(0, 0, 0, 0);
                if (_coordinateTable.Contains(coordID))
                {
                    r = (Rectangle)_coordinateTable[coordID];
                }
                return r;
            }

            string[] columns;
            object[] values;
            GetRowFromDatabase("Coordinates", "ID", coordID, out columns, out values);

            // The row must name X, Y, Width and Height as columns 1 through 4, in that order; any
            // other shape gives an empty rectangle. The casts require the values to be boxed ints.
            if (columns != null && values != null &&
                columns.Length >= 5 && values.Length >= 5 &&
                columns[1].Equals("X") && columns[2].Equals("Y") &&
                columns[3].Equals("Width") && columns[4].Equals("Height"))
            {
                return new Rectangle((int)values[1], (int)values[2], (int)values[3], (int)values[4]);
            }

            return new Rectangle(0, 0, 0, 0);
        }

        public void PreLoadCoordinateTable()
        {
            if (_coordinateTable != null)
                return;

            Hashtable h = new Hashtable();
            string[] coordinateIDs = GetColumnFromDatabase("Coordinates", "ID");
            // This loop runs while _coordinateTable is still null, so each LoadCoordinate call
            // reads the database; assigning the table only after the loop keeps that true.
            foreach (string coordinateID in coordinateIDs)
                h[coordinateID] = LoadCoordinate(coordinateID);

            _coordinateTable = h;
        }

        private Hashtable _coordinateTable = null;
    }
}
