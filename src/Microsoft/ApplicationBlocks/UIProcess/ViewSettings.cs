using System.Xml;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A view of the UIP configuration: &lt;view name="" type="" controller="" .../&gt;.
	/// Every other attribute is a custom attribute that the view reads with
	/// Navigator.GetAttribute(name, "") or CustomAttributes[name].
	/// </summary>
	public class ViewSettings : ObjectTypeSettings
	{
		private string _controller;

		public ViewSettings(XmlElement element) : base(element)
		{
			_controller = element.GetAttribute("controller");
		}

		/// <summary>Name of the view's controller (a configured controller).</summary>
		public string Controller
		{
			get { return _controller; }
		}

		/// <summary>The attributes of the view's element.</summary>
		public XmlAttributeCollection CustomAttributes
		{
			get { return Element.Attributes; }
		}
	}
}
