using System.IO;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This interface represents Http Request Body.
	/// </summary>
	public interface IRequestBody
	{
		/// <summary>
		/// This method will write the request body into a given stream object.
		/// </summary>
		/// <param name="stream">memory stream object.</param>
		/// <returns>bool indicating success/failure.</returns>
		bool WriteToStream(Stream stream);
		/// <summary>
		/// This property represnts a list of body parts.
		/// </summary>
		List<RequestBodyPart> BodyParts { get; set; }
		/// <summary>
		/// This property represents a list of file names.
		/// </summary>
		List<string> FileBodyPartNames { get; set; }
		/// <summary>
		/// This property represents a boundary.
		/// </summary>
		string Boundary { get; set; }
	}
}
