namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Interface to provide support for DVD production
    /// </summary>
    public interface IDVDHelper
    {
        /// <summary>
        /// HumanFactors thinks that there should be an option for DVD production
        /// to not make an index print.  "MakeIndexPrint" is the ability to turn
        /// that on and off.  "false" means no index print, so only makes sense
        /// for premade production and not for authored production - that's
        /// because there's no way for the guest to see their photos without
        /// the index print.  That's why all the checks to only enable this
        /// functionality for premade productions.
        /// </summary>
        /// <value><c>true</c> if [make index print]; otherwise, <c>false</c>.</value>
        string MakeIndexPrint
        {
            get;
            set;
        }

        /// <summary>
        /// RSITS 7797 asks that we put cover sheets on all DVDs.
        /// </summary>
        /// <value><c>true</c> if [make cover sheet]; otherwise, <c>false</c>.</value>
        string MakeCoverSheet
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
        /// Gets or sets the DVD format - can be "DVDVideo" or "MPEG1"
        /// </summary>
        /// <value>The DVD format.</value>
        string DVDFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the max DVD copies - max = 1 for MPEG1 - otherwise go to max allowed in our service.
        /// </summary>
        /// <value>The max DVD copies.</value>
        int MaxDVDCopies
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the max pictures.
        /// </summary>
        /// <value>The max pictures.</value>
        int MaxPicturesSlide
        {
            get;
            set;
        }
    }
}
