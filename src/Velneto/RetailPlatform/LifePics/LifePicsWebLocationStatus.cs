using System.Collections.Specialized;
using System.Xml;

namespace Velneto.RetailPlatform.LifePics
{
	/// <summary>
	/// What the LifePics service knows of the retailer location: each field of its location status answer by name.
	/// </summary>
	public class LocationInfo
	{
		private readonly NameValueCollection m_fields = new NameValueCollection();

		public LocationInfo(XmlNode locationStatus)
		{
			foreach (XmlNode field in locationStatus.ChildNodes)
			{
				if (field.NodeType == XmlNodeType.Element)
				{
					m_fields[field.Name] = field.InnerText;
				}
			}
		}

		public string this[string name]
		{
			get { return m_fields[name]; }
		}
	}

	/// <summary>
	/// Asks the LifePics service for the status of the configured retailer location (CheckLocationStatus) in a
	/// session of its own.
	/// </summary>
	public class LifePicsWebLocationStatus : LifePicsCommunicationMgr
	{
		public LocationInfo LocationData
		{
			get
			{
				BeginTheSession();
				try
				{
					XmlNode rootElem = s_secureWS.CheckLocationStatus(m_sessionId);
					LifePicsWebServicesErrors.CheckForErrors(rootElem);
					Logger.S_LogXmlInfo(XmlNodeConverter.XmlNodeToString(rootElem, 0).ToString());
					return new LocationInfo(rootElem);
				}
				finally
				{
					EndSession();
				}
			}
		}
	}
}
