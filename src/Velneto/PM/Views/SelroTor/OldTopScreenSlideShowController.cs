/*
 * Resolves a named slide-show text: finds the first Message element with that Name in the show XML
 * and looks up its UIKey through the media text service. No match gives an empty string.
 */
using System.Windows.Forms;
using System.Xml;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.SelroTor
{
	internal class OldTopScreenSlideShowController : SlideShowControllerSample
	{
		protected override string GetText(string textName)
		{
			// The leading // makes XPath search the whole document that owns _currentShowNode, not
			// just that node.
			XmlNodeList messagesList = _currentShowNode.SelectNodes("//SlideShows/Text/Message[@Name='" + textName + "']");

			if (messagesList == null || messagesList.Count == 0)
			{
				return ("");
			}

			string key = messagesList[0].Attributes["UIKey"].Value;
			return (MediaSupport.Instance.GetTextString(key));
		}
	}
}
