using System.Xml;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.LifePics
{
	/// <summary>
	/// The errors the LifePics web service answers with: an answer whose root holds an Error element (its text the
	/// service's message), or no answer at all, becomes an EIAException of the LifePics error.
	/// </summary>
	public static class LifePicsWebServicesErrors
	{
		public static void CheckForErrors(XmlNode rootElem)
		{
			if (rootElem == null)
			{
				throw new EIAException(EIAError.c_UnknownLifePicsError, "No answer from LifePics!");
			}
			XmlNode error = rootElem.Name == "Error" ? rootElem : rootElem["Error"];
			if (error != null)
			{
				Logger.S_LogError("LifePics answered with an error: " + error.InnerText);
				throw new EIAException(EIAError.c_UnknownLifePicsError, "LifePics error: " + error.InnerText);
			}
		}
	}
}
