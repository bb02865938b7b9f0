using System;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// A layout of a CTS theme: its id and CTS file; the number of image inputs is read from the CTS file's image holes
    /// unless it was given.
    /// </summary>
    [Serializable]
    public class CTSLayout : ICTSLayout
    {
        private int? mMaxNumInputs;

        public string Id { get; set; }

        public string CTSFileName { get; set; }

        public int MaxNumInputs
        {
            get
            {
                if (!mMaxNumInputs.HasValue)
                {
                    mMaxNumInputs = string.IsNullOrEmpty(CTSFileName)
                        ? 0
                        : CTSProdPartHelper.CreateCTSHoles(CTSFile.ReadFile(CTSFileName), false, false).Count(hole => hole.IsForAnImage);
                }
                return mMaxNumInputs.Value;
            }
            set { mMaxNumInputs = value; }
        }
    }
}
