using System;

namespace Velneto.RetailPlatform.Imaging.Common
{
    [Serializable]
    public class KfcRoi : Roi, IKfcRoi
    {
        #region IKfcRoi Members
        public KfcType WhichKfc { get; set; } // ...which side of the photo the KC was on
        #endregion

        #region Public Constructor
        public KfcRoi()
            : base()
        {
        }
        #endregion
    }
}
