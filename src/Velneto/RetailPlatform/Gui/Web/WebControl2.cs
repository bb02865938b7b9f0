using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.Chromium;

namespace Velneto.RetailPlatform.Gui.Web
{
	public interface IWebControl2 : IWebControl
	{
		#region events

		/// <summary>
		/// Event raised when an HTML document within a page is finished loading.
		/// This event could be raised more than once if, for example, a page accesses multiple HTML documents.
		/// </summary>
		event EventHandler<EventArgs> DocumentLoaded;

		#endregion

		#region properties

		/// <summary>
		/// Indicates whether the control is focussed and contains an HTML Edit element.
		/// </summary>
		bool IsInputElementFocussed { get; }

		/// <summary>
		/// Indicates whether the control is focussed and contains an HTML Password element.
		/// This property depends on IsInputElementInFocus() returning true.
		/// </summary>
		bool IsFocussedElementPassword { get; }

		/// <summary>
		/// Indicates the focussed HTML element ID property.
		/// This property depends on IsInputElementInFocus() returning true.
		/// </summary>
		string FocussedElementID { get; }

		#endregion

		#region methods

		/// <summary>
		/// Determines whether an HTML Document contains an specific HTML element.
		/// </summary>
		bool HTMLElementExists(string id);

		/// <summary>
		/// Sets focus to HTML element.
		/// </summary>
		void FocusHtmlElement(string id);

		/// <summary>
		/// After pages are changing we need to refresh text element events.
		/// </summary>
		void RefreshTextElementEvents();

		/// <summary>
		/// Gets input element value by id
		/// </summary>
		string GetInputElementText(string id);

		/// <summary>
		/// Sets input element value by id
		/// </summary>
		void SetInputElementText(string id, string text);

		object GetExternalScriptingObject();
		object SetExternalScriptingObject(string type);
		/// <summary>
		/// Scale the whole page
		/// </summary>
		/// <param name="pageScaling"></param>
		void ScalePage(float pageScaling);

		/// <summary>
		/// Replaces the elements which have a specific tag with a new element that have a different tag.
		/// The old tag of each element is stored in an attribute "OldTagName" and the elements are hidden.
		/// </summary>
		/// <param name="oldTagName">The tag name of the elements that will be replaced.</param>
		/// <param name="newTagName">The tag name of the new elements that will be inserted.</param>
		/// <returns>Returns a list of the new elements that was inserted.</returns>
		List<HtmlElement> ReplaceElementsByTagName(string oldTagName, string newTagName);
	#endregion
	}
}
