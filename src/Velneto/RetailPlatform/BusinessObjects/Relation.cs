/*
 * Holds one parent-to-child column mapping as three parallel arrays sized to the column count.
 * Entry i pairs a parent column ordinal with a child column name and a unique-key flag.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System.Runtime.CompilerServices;

    public class Relation
    {
        public bool[] m_uniqueKey;
        public int[] m_parentColumnIndicies;
        public string[] m_childColumnNames;

        public Relation(int numColumns)
        {
            this.m_uniqueKey = new bool[numColumns];
            this.m_parentColumnIndicies = new int[numColumns];
            this.m_childColumnNames = new string[numColumns];
        }
    }
}
