namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ILoadFromImxTransform
	{
		/// <summary/>
		void LoadFromImxTransform(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform);

		/// <summary/>
		bool IsLoadingFromChain{get; set;}
	}
}
