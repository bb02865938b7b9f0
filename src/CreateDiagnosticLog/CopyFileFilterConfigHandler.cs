using System;
using System.Xml;
using System.Configuration;
using System.Collections;
using Velneto.RetailPlatform.Config;
namespace CreateDiagnosticLog
{
	public class CopyFileFilterConfigHandler : IConfigurationSectionHandler
	{
		#region methods

		public object Create(object parent, object configContext, XmlNode section)
		{
			XmlNodeList fileNodeList = section.SelectNodes("file");
			String fileName= "";

			System.Collections.Hashtable fileList = new Hashtable();

			if (fileNodeList != null)
			{
				foreach (XmlNode detailItem in fileNodeList)
				{
					fileName = "";
					try
					{
						fileName=DiagnosticContentsConfigHandler.GetStringAttribute(detailItem,"name");
						fileList.Add(PathAccessor.Qualify(fileName),true);
					}
					catch(Exception e)
					{
						CreationLog.Log("Error parsing CopyFileFilterConfigHandler file name {0} from app.config. {1}\n\n", fileName, e.ToString());
					}
				}

				return fileList;
			}
			return null;
		}

		#endregion methods
	}
}
