namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>
    /// Sorts sources by the date their picture was taken, newest first.
    /// </summary>
    public class SortByDateReverseAlg : SortByDateAlg
    {
        public SortByDateReverseAlg(string sortConfigSubKey) : base(sortConfigSubKey)
        {
        }

        protected override bool Descending
        {
            get { return true; }
        }
    }
}
