using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	#region CreativeContentType enum
	/// <summary>
	/// Summary description for CreativeContentType
	/// </summary>
	[Guid("47C9B192-BAE7-43a7-AB50-EFBC7C9342DD"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum CreativeContentType
	{
		BORDER,
		GRAPHIC,
		SCENE,
		PHOTO_GREETING_CARD,
		STATIONERY_GREETING_CARD,
		WRITABLE_GREETING_CARD,
		MUSIC,
		BOOK_COVER,
		Background,		// a page background of a specialty product theme
		BookCover = BOOK_COVER	// the photo book's spelling
	}
	#endregion
}
