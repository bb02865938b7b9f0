/*
 * Reads attribute name/value pairs per key path; GetKeyAttributeValue reports presence as bool and
 * the value through an out parameter.
 */
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Config
{
    public interface IConfigSetKeyAttributeReader
    {
		bool KeyAttributeExists(string keypath, string attributeName);
		bool GetKeyAttributeValue(string keypath, string attributeName, out string attributeValue);
		Dictionary<string, string> GetKeyAttributes(string keypath);
	}
}
