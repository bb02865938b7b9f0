using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.AppObjects
{
	// Order Accessor for removable media which
	// can live on either the PreHost or APEX host

	internal class FilmDropOrderAccessor : OrderAccessor
	{
		protected override BOFactory CreateBOFactory()
		{
            uint dpsSlotNumber = MultiHeadSettingHelper.Instance.DPSHostSlotNumber;
            string slotComputerName = MultiHeadSettingHelper.Instance.GetSlotComputerName(dpsSlotNumber);
            
            if (slotComputerName == null || slotComputerName.Length == 0)
			{
				this.EventLogger.LogInfo("Creating the BOFactory locally");

				return base.CreateBOFactory();
			}
			else
			{
				this.EventLogger.LogInfo(
					"Creating the BOFactory on the APEX host: hostname=" + slotComputerName +
					"; slot=" + dpsSlotNumber);

				return new BOFactory(slotComputerName);
			}
		}

		public override bool ShouldStartOrder
		{
            get { 
                uint dpsSlotNumber = MultiHeadSettingHelper.Instance.DPSHostSlotNumber;
                string slotComputerName = MultiHeadSettingHelper.Instance.GetSlotComputerName(dpsSlotNumber);
                bool shouldStart = true;
                
                if(slotComputerName != null && slotComputerName.Length > 0)
                {
                    // If using remote Order memory this object was created by the
                    // SPM and must be started by the SPM on the remote system
                    shouldStart = false;
                }
                
                return shouldStart;
            }
		}
	}
}
