using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("D8C7750D-5420-44ab-B6CA-63F476093472"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum ArchiveItemUploadStatus
	{
		NotUploaded,
		ReadyForUpload,
		QueuedForUpload,
		UploadComplete,
		UploadFailed,
		RenderFailed
	}
}
