namespace Velneto.PM.AppObjects
{
    public interface ICDSetupHelper
    {
        /// <summary>
        /// Gets or sets a value indicating whether [make index print].
        /// </summary>
        /// <value><c>true</c> if [make index print]; otherwise, <c>false</c>.</value>
        string MakeIndexPrint
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the max pictures.
        /// </summary>
        /// <value>The max pictures.</value>
        int MaxPictures
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the max CDs.
        /// </summary>
        /// <value>The max CDs.</value>
        int MaxCDs
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the most_ max pictures.
        /// </summary>
        /// <value>The most_ max pictures.</value>
        int Most_MaxPictures
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the least_ max pictures.
        /// </summary>
        /// <value>The least_ max pictures.</value>
        int Least_MaxPictures
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the most_ max CDs.
        /// </summary>
        /// <value>The most_ max CDs.</value>
        int Most_MaxCDs
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the least_ max CDs.
        /// </summary>
        /// <value>The least_ max CDs.</value>
        int Least_MaxCDs
        {
            get;
            set;
        }
    }
}
