using System.Xml;
using System.Xml.XPath;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A named type of the UIP configuration (an element with the attributes
	/// "name" and "type"): a controller, view manager, state, navigator or
	/// state inspector. The type is "Namespace.Class" or "Namespace.Class, Assembly".
	/// </summary>
	public class ObjectTypeSettings
	{
		private string _name;
		private string _type;
		private XmlElement _element;

		public ObjectTypeSettings(XmlElement element)
		{
			_element = element;
			_name = element.GetAttribute("name");
			_type = element.GetAttribute("type");
			if (_type.Length == 0)
				throw new UIPException("UIP configuration: <" + element.Name + " name=\"" + _name + "\"> has no type.");
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>The type name as the configuration writes it.</summary>
		public string Type
		{
			get { return _type; }
		}

		/// <summary>The configuration element, for its other attributes.</summary>
		public XPathNavigator Navigator
		{
			get { return _element.CreateNavigator(); }
		}

		protected XmlElement Element
		{
			get { return _element; }
		}
	}
}
