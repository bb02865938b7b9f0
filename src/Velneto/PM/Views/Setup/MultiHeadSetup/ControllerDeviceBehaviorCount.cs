/*
 * Shows a counting option for a destination only when service level 1 has a fulfilled location
 * there, and stores the option in that level's CountingEnabled field. The option's Enabled state
 * and the stored flag are kept as opposites in both directions.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	public class ControllerDeviceBehaviorCount : ControllerDeviceBehaviorHold
	{
		protected string ConfigKey = "Counting";

		public ControllerDeviceBehaviorCount(Navigator navigator): base(navigator)
		{
			ControllerName = "ControllerDeviceBehaviorCount";
		}

		protected override bool ShouldAppear( string dest )
		{
			// GetFulfilledLocation is read as a location index, so any result of zero or more
			// makes the option appear.
			return 
				0 <= DestinationMgr.Mgr.GetFulfilledLocation( dest, 1 );
		}

		protected override bool IsEnabled( string dest ) 
		{
			object countFlag = DestinationMgr.Mgr.GetServiceLevelField( 
				1, 
				dest,
				eDestinationProperty.CountingEnabled.ToString() );

			Boolean enabled = false;

			// A missing or DBNull field counts as a stored false, so IsEnabled then returns true.
			if( countFlag != null && ! Convert.IsDBNull( countFlag ) ) 
			{
				enabled = (Boolean) countFlag;
			}

			return !enabled;
		}

		protected override void Enable( HoldOption option ) 
		{
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			
			// The value is inverted the same way IsEnabled reads it back, so an option saved with
			// Enabled true reads back as enabled.
			ht.Add( 
				eDestinationProperty.CountingEnabled.ToString(), 
				!option.Enabled );
			
			DestinationMgr.Mgr.UpdateServiceLevel( new int[]{ 1 }, option.Destination, ht );
		}

		protected override string ConfigSection 
		{
			get { return ConfigKey; }
		}
	}
}
