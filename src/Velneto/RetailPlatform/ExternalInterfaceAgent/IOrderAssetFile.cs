/*
 * Contract for a file attached to an order: format, type, full path and original name.
 */
namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public interface IOrderAssetFile
	{
		string FileFormat
		{
			get;
			set;
		}

		string FileType
		{
			get;
			set;
		}

		string FullPathName
		{
			get;
			set;
		}

		string OriginalName
		{
			get;
			set;
		}
	}
}
