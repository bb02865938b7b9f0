/*
 * Before each user image aggregate is checked out, this factory runs the base checks and then
 * calls SetRegionOfInterest with (0, 0, 1, 1). The direct cast throws if the object is not a user
 * image aggregate.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform factory for user image aggregates.
	/// </summary>
	public class UserImageAggTransformFactory : SimpleTransformFactory
	{
		public UserImageAggTransformFactory() : base()
		{
		}


		#region ITransformFactory Members

		override public void PreCheckOut(ITransform xform)
		{
			base.PreCheckOut (xform);

			IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg userImage =
				(IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg)xform.Xform;

			userImage.SetRegionOfInterest (0.0, 0.0, 1.0, 1.0);
		}

		#endregion
	}
}
