namespace Velneto.RetailPlatform.BusinessObjects
{
	using System;
	using System.Text;
	using System.Security.Principal;
	using System.Security.AccessControl;

	/// <summary>
	/// This class determines the name of inter-process triggers being sent and watched;
	/// names increment in sequence.
	/// </summary>
	public class TriggerName
	{
		public TriggerName(string triggerBaseName)
		{
			// Search for trigger base name to use for this process
			m_triggerBaseName = ((triggerBaseName == null) || (triggerBaseName.Length == 0)) ? "Trigger" : triggerBaseName;
		}

		/// <summary>
		/// Returns the name currently being used for the next IP Trigger to be sent or received.
		/// </summary>
		public string CurrentName
		{
			get {return String.Format("{0}{1}", m_triggerBaseName, TriggerCounter.Count);}
		}
		
		/// <summary>
		/// Returns the name to next use for the next IP Trigger given the current name.
		/// </summary>
		public string NextName(string nameNow)
		{
			// By default, return first name in sequence
			int counter = 1;
			
			// Count to use is after the base name
			StringBuilder sb = new StringBuilder(nameNow);
			sb = sb.Replace(m_triggerBaseName, "");
			string intString = sb.ToString();
			if (intString != null && intString.Length > 0)
			{
				try
				{
					counter = Convert.ToInt32(intString) + 1;
				}
				catch (Exception){} // ignore exception, use default
			}

			return String.Format("{0}{1}", m_triggerBaseName, counter);
		}

		/// <summary>
		/// Returns the name to use for the next IP Trigger being sent.
		/// </summary>
		public string NewName
		{
			get {return String.Format("{0}{1}", m_triggerBaseName, TriggerCounter.Increment());}
		}

		private TriggerCounter m_triggerCounter = null;

		private string m_triggerBaseName = "Trigger";

		/// <summary>
		/// Provides semaphore for incrementing the inter-process trigger names
		/// </summary>
		private TriggerCounter TriggerCounter
		{
			get
			{
				if (m_triggerCounter == null)
					m_triggerCounter = new TriggerCounter(m_triggerBaseName + "IPTCounter");

				return m_triggerCounter;
			}
		}
	}
}
