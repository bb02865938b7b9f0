using System.Runtime.Serialization;

namespace BiometricIDServiceSchema
{
	/// <summary>
	/// A crop region of a BiometricIDImage's source image: origin and size as fractions (0..1) of the image.
	/// </summary>
	[DataContract(Name = "CropROI", Namespace = "BiometricIDServiceSchema")]
	public class CropROI
	{
		[DataMember]
		public double X { get; set; }

		[DataMember]
		public double Y { get; set; }

		[DataMember]
		public double W { get; set; }

		[DataMember]
		public double H { get; set; }
	}
}
