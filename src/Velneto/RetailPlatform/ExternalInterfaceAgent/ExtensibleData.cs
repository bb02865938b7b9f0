/*
 * Serializable IExtensibleData implementation: four auto-property strings for key, value, extended
 * value and description, all null until set.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class ExtensibleData : IExtensibleData
	{
		public string Key { get; set; }

		public string Value { get; set; }

		public string ExtendedValue { get; set; }

		public string Description { get; set; }
	}
}
