/*
 * Carries one source-search notification: its kind from the nested enum, plus progress, error text
 * and source counts, as plain public fields.
 */
using System;

namespace Velneto.RetailPlatform.Input.Grouping
{
	public class FindSourcesEventArgs : EventArgs
	{
		public enum FindSourcesEventType
		{
			FindSourcesStart = 0,
			FindSourcesProgress = 1,
			FindSourcesError = 2,
			FindSourcesComplete = 3
		}

		public FindSourcesEventType _FindSourcesEventType;
		public int _progress;
		public string _error;
		public int _numberOfSources;
		public int _currentSources;

		public FindSourcesEventArgs()
		{
		}
	}
}
