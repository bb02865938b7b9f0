using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs
{
	// The COM-visible business-object interfaces (CCL COM definitions) that the BO classes expose to the
	// COM clients of the retail platform. The classes implement the COM methods as their own public
	// members (get_Member, Add, get_Value...); no .NET caller calls through these interfaces.

	[ComVisible(true)] public interface IEpxBusinessObject { }
	[ComVisible(true)] public interface IEpxBaseFactoryObject { }
	[ComVisible(true)] public interface IEpxOrder { }
	[ComVisible(true)] public interface IEpxFrame { }
	[ComVisible(true)] public interface IEpxImage { }
	[ComVisible(true)] public interface IEpxImageNode { }
	[ComVisible(true)] public interface IEpxImageRendition { }
	[ComVisible(true)] public interface IEpxPreference { }
	[ComVisible(true)] public interface IEpxProductInfo { }
	[ComVisible(true)] public interface IEpxPieceOfFilm { }
	[ComVisible(true)] public interface IEpxImageSource { }
	[ComVisible(true)] public interface IEpxDigitalImageSource { }
	[ComVisible(true)] public interface IEpxBOCollectionBase { }
	[ComVisible(true)] public interface IEpxFrameCollection3 { }
	[ComVisible(true)] public interface IEpxHomoAutoKeyCollection2 { }
	[ComVisible(true)] public interface IEpxHeteroAutoKeyCollection2 { }
	[ComVisible(true)] public interface IEpxBaseValueCollection2 { }
	[ComVisible(true)] public interface IEpxValueCollection2 { }
	[ComVisible(true)] public interface IEpxNameValueCollection2 { }
	[ComVisible(true)] public interface IEpxLogoCollection { }
	[ComVisible(true)] public interface IEpxBackPrintLineCollection { }
}
