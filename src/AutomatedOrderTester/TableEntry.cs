/*
 * Holds one job control row: the label kept in the base class plus order, repetition count and
 * description, all settable after construction.
 */
using Velneto.RetailPlatform.Logging;

namespace AutomatedOrderTester
{
    /// <summary>
    /// Implements a class to encapsulate a single job control table entry.
    /// </summary>
    #region Class JobControlTableEntry

    public class JobControlTableEntry : TableEntry
    {
        public int Order
        {
            get { return mOrder; }
            set { mOrder = value; }
        }

        public int Repetitions
        {
            get { return mRepetitions; }
            set { mRepetitions = value; }
        }

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// These defaults match the starting values the populating code uses, order 1 and 0
        /// repetitions, though the constructor always overwrites them.
        /// </summary>
        private int mOrder = 1;
        private int mRepetitions = 0;
        private string mDescription = "";

      public JobControlTableEntry(string label, int order, int repetitions, string description) : base(label)
      {
         mOrder = order;
         mRepetitions = repetitions;
         mDescription = description;
      }
   }
    #endregion
}
