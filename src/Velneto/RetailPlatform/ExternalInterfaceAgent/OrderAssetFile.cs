/*
 * Serializable holder for one order asset file: its identifier, format, type, full path and
 * original name, stored as given by plain properties without validation or path checks.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class OrderAssetFile : IOrderAssetFile2
	{
		private string m_assetid;
		private string m_fileFormat;
		private string m_fileType;
		private string m_fullPathName;
		private string m_originalName;

		/// <summary>
		/// Comes from IOrderAssetFile2; the other four satisfy IOrderAssetFile.
		/// </summary>
		public string AssetId
		{
			get { return m_assetid; }
			set { m_assetid = value; }
		}

		public string FileFormat
		{
			get { return m_fileFormat; }
			set { m_fileFormat = value; }
		}

		public string FileType
		{
			get { return m_fileType; }
			set { m_fileType = value; }
		}

		public string FullPathName
		{
			get { return m_fullPathName; }
			set { m_fullPathName = value; }
		}

		public string OriginalName
		{
			get { return m_originalName; }
			set { m_originalName = value; }
		}
	}
}
