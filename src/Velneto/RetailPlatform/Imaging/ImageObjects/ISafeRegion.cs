using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Region in which inputs must reside.
    /// </summary>
    public interface ISafeRegion : IPersistentObject
	{
        /// <summary/>
        string ID { get; }

        /// <summary>
        /// get the region where the element must reside 
        /// </summary>
        Velneto.RetailPlatform.Imaging.Common.Roi ROI { get; }

        /// <summary>
        /// true if the roi is hard that is to say inputs must be contained inside roi
        /// </summary>
        bool IsHardRestriction { get; }

        /// <summary>
		/// This will return the region where an image must reside to be 
		///  completely contained inside the card.
        /// </summary>
		Velneto.RetailPlatform.Imaging.Common.Roi SuggestedRoiForImageInput { get; }
		
		/// <summary>
		/// This will return the suggested region for text .
		/// </summary>
		Velneto.RetailPlatform.Imaging.Common.Roi SuggestedRoiForTextInput { get; }

		/// <summary>
		/// returns the number of user inputs is allowed in this region
		/// </summary>
		int NumOfInputAllowed { get; }

		/// <summary>
		/// get the count of owned inputs
		/// </summary>
		int NumOwnedInputs { get; }

		/// <summary>
		/// Add the input to this safe region.  The input knows what 
		/// Safe roi it belongs to
		///  
		/// Null means not to take ownership.
		/// 
		/// </summary>
		/// <param name="bOwnIt"></param>
		/// <param name="input"></param>
		IHoleDescriptor AddInput(IProductCompoundInput input, 
									Roi inputRoi, bool bOwnIt);
		/// <summary>
		/// Add the input to this safe region.  The input knows what 
		/// Safe roi it belongs to
		///  
		/// Null means not to take ownership.
		/// 
		/// </summary>
		/// <param name="bOwnIt"></param>
		/// <param name="input"></param>
		IHoleDescriptor AddInput(IProductCompoundInput input, bool bOwnIt);
		
		/// <summary>
		/// Remove the input from the owned inputs
		/// </summary>
		/// <param name="input"></param>
		bool RemoveInput(IProductCompoundInput input);
		
		/// <summary>
		/// whether the roi owns the input or not
		/// </summary>
		/// <param name="input"></param>
		bool OwnsInput(IProductCompoundInput input);

		/// <summary>
		/// gets the owned inputs
		/// </summary>
        IProductCompoundInput[] OwnedInputs { get; }
	}
}
