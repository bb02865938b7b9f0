using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.LabelPrinter
{
    public interface IRefBundle
    {
        /// <summary>
        /// IMediaSupport instance to use
        /// </summary>
        IMediaSupport Ims
        {
            get;
            set;
        }

        /// <summary>
        /// Line wrap helper instance to use
        /// </summary>
        DPS900LabelMakerHelper Lmh
        {
            get;
            set;
        }

        /// <summary>
        /// TraceLog instance to use
        /// </summary>
        TraceLog Tlog
        {
            get;
            set;
        }

        /// <summary>
        /// Maximum track width we support
        /// </summary>
        int MaxTrackWidth
        {
            get;
            set;
        }
 
        /// <summary>
        /// Max track items we support
        /// </summary>
        int MaxTrackItems
        {
            get;
            set;
        }

        /// <summary>
        /// True if configured to bundle items
        /// </summary>
        bool BundleItems
        {
            get;
            set;
        }

        /// <summary>
        /// True if configured to print prices
        /// </summary>
        bool PriceingOn
        {
            get;
            set;
        }
    }
}
