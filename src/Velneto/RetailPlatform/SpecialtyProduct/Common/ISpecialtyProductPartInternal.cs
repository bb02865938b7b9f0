using System.Collections.Generic;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public interface ISpecialtyProductPartInternal : ISpecialtyProductPart
  {
    new ISpecialtyProduct MySpecialtyProduct { get; set; }
    new PartType PartType { get; set; }
    new int Index { get; set; }

    new bool AutoSelectBackgroundUserImage { get; set; }
    new ColorEffectType BackgroundUserImageColorEffect { get; set; }
    BackgroundUserImageSelectorType BackgroundUserImageSelector { get; set; }
    IProductInputImage ImageToUseForProductDefaultAutoSelectedBackgroundUserImage { get; }
    IProductInfo20 ProductInfo { get; }

    //------------------ Inputs --------------------------
    /// <summary>
    /// return true if the input was added to a part, false if it was not.
    /// Return false if the input is null.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    bool AddInput(IProductCompoundInput input);

    /// <summary>
    /// return true if the input was added to a part, false if it was not.
    /// Return false if the input is null, or regionIndex is not in range.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="regionIndex"></param>
    /// <returns></returns>
    bool AddInput(IProductCompoundInput input, int regionIndex);

    bool AddInput(IProductCompoundInput input, int regionIndex, out IProductCompoundInput replacedInput);

    /// <summary>
    /// Take an array of inputs and add each in turn.  Return false if array is empty or 
    /// null.  Return false if still haven't filled everything.
    /// </summary>
    /// <param name="inputs"></param>
    bool AddInputs(params IProductCompoundInput[] inputs);

    /// <summary>
    /// add the inputs at the appropriate indexes.  Null indices or inputs will be ignored.
    /// </summary>
    /// <param name="inputs"></param>
    /// <returns></returns>
    bool AddInputs(int[] regionIndices, params IProductCompoundInput[] inputs);
    void RemoveInput(IProductCompoundInput input);
    void RemoveAllInputs();
    void Delete();
    bool IsFulfilled { get; }

    void AppendInputStorageKeys(List<string> storageKeys);
    void AppendAllInputs(List<IProductCompoundInput> inputs);

    /// <summary>
    /// If arg isn't properly set up or not found, don't thrown anything.
    /// Instead, post a dialog error box that helps explain currently propagting 
    /// exception behavior if the xml path attr is missing.
    /// Return <see cref="Velneto.RetailPlatform.CommonDefs.Constants.InvalidIndex>Velneto.RetailPlatform.CommonDefs.Constants.InvalidIndex</see> in error cases.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    int HoleIndex(IProductCompoundInput input);

    /// <summary>
    /// For TP25, MSD only, this should be considered an opaque serialization of part-level configuration info, but
    /// we started this implementation assuming the string was in a cfg key/value pair format.  If we take the
    /// effort to make the property private, so can you do the same.
    /// </summary>
    string SpecialtyProductCfgKey { get; }

    /// <summary>
    /// The next set-up of the part's ProductInfo and CTS file is the one for fulfillment (the order).
    /// </summary>
    void ForceTypeForSetupCTSFileToFulfillment();
  }
}
