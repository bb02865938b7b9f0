using IMXCHANNELSELECTOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	public class ChannelSelectTransformFactory : SimpleTransformFactory
	{
		public ChannelSelectTransformFactory()
		{
		}
		/// <summary>
		/// Creates a new channel select transform and selects its channels according to the factory's label.
		/// </summary>
		/// <returns>Transform object.</returns>
		protected override object CreateNewTransform()
		{
			// Call base factory class
			object transform = base.CreateNewTransform();

			IImxChannelSelectOperation channelSelectTransform = transform as IImxChannelSelectOperation;

			if (mLabel == "ChannelSelect_RGB")
			{
				channelSelectTransform.OutputColorSpace = ImxColorSpace.omronCS_RGB;
				channelSelectTransform.SelectChannels(new int[] { 0, 1, 2 });
			}

			else if (mLabel == "ChannelSelect_LUM")
			{
				channelSelectTransform.OutputColorSpace = ImxColorSpace.omronCS_Luminance;
				channelSelectTransform.SelectChannels(new int[] { 3 });
			}

			return transform;
		}
	}
}
