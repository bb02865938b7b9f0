using System.Security.Permissions;
using System.Text;
using System.Xml;
using System.Security.Principal;

namespace Velneto.RetailPlatform.RBMSupport
{
	/// <summary>
	/// Writes component state alerts to an xml file.
	/// </summary>
	internal class RBMAlertStreamWriter : IRBMAlertStreamWriter
	{
		#region Public Properties

		internal XmlTextWriter XmlTextWriter { get; set; }
        public string FileNameLocation { get; set ; }
	    #endregion //Public Properties
       
        
        #region Constructor
		public RBMAlertStreamWriter(string fileNameLocation)
		{
		    FileNameLocation = fileNameLocation;
			//Construct the XmlTextWriter to write the content to an xml file (in UTF8 format)
			var utf8Encoding = new UTF8Encoding(false);

			//Note: the filename includes the whole path, *not* just the directory location!
			XmlTextWriter = new XmlTextWriter(FileNameLocation, utf8Encoding);       

			//Indent & Format the Output, so that it is (more) easily human readable.
			XmlTextWriter.Formatting = Formatting.Indented;
		}
		#endregion
		#region IRBMAlertStreamWriter Members

		public void FlushAndClose()
		{
			if (XmlTextWriter != null)
			{
				XmlTextWriter.Flush();
				XmlTextWriter.Close();
			}
		}


		public void EndElements()
		{
			if (XmlTextWriter != null)
			{
				XmlTextWriter.WriteEndElement(); //end of </state>
				XmlTextWriter.WriteEndElement(); //end of </component>
				XmlTextWriter.WriteEndElement(); //end of </component-state>
			}
		}

		public void StartElements(string componentName, string componentState)
		{
		 	if (XmlTextWriter != null)
			{
		         
				XmlTextWriter.WriteStartDocument();
				XmlTextWriter.WriteStartElement("component-state");

				XmlTextWriter.WriteStartElement("component");
				XmlTextWriter.WriteAttributeString("code", componentName);

				XmlTextWriter.WriteStartElement("state");
				XmlTextWriter.WriteAttributeString("code", componentName + "." + componentState);
			}
		}


		public void WriteParameterElement(string code, string value)
		{
			if (XmlTextWriter != null)
			{
				XmlTextWriter.WriteStartElement("parameter");
				XmlTextWriter.WriteAttributeString("code", code);
				XmlTextWriter.WriteAttributeString("value", value);
				XmlTextWriter.WriteEndElement();
			}
		}


		public WriteState WriteState
		{
			get
			{
				if (XmlTextWriter != null)
					return XmlTextWriter.WriteState;

				return WriteState.Closed;
			}
		}
		#endregion //IRBMAlertStreamWriter Members
	}
}
