using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public interface IHaveSafeRegions
  {
    Dictionary<string, ISafeRegion> SafeRegions { get; }
    int NumberOfSafeRegions { get; }

    // cached IDs
    string[] SafeRegionIDs { get; }

    ISafeRegion GetSafeRegion(string safeRegionID);

    //---------- methods that manage inputs -----------
    int MaxNumSafeRegionInputs { get; }

    int NumSafeRegionInputs { get; }
    bool CanAddSafeRegionInput { get; }

    // 1. The input will be placed within the passed Roi
    int AddFreeFormInput(string safeRegionID, IProductCompoundInput input, Roi inputRoi, bool bSafeRegionOwnsIt);

    // 2. The input will be placed within the safe region
    int AddFreeFormInput(string safeRegionID, IProductCompoundInput input, bool bSafeRegionOwnsIt);

    //------------- Mapping methods
    string SafeRegionContainingHole(int holeIndex);

    /// <summary>
    /// Return the key of the safe region that contains the input.  Return null otherwise
    /// </summary>
    string SafeRegionContainingInput(IProductCompoundInput input);
  }
}
