/*
 * Writes a multipart HTTP request body into a caller's stream. WriteToStream first checks that
 * BodyParts, FileBodyPartNames and Boundary are set. It then writes every part whose Name is not
 * in FileBodyPartNames as text, followed by every part whose Name is listed, whose Content is read
 * as a file path and copied as raw bytes. It ends with the closing boundary, so text parts always
 * come before file parts whatever the list order. Neither constructor sets Boundary, so callers
 * must assign it before writing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;


namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This class represents the HTTP request body for multipart request type.
	/// </summary>
	public class MultiPartRequestBody : IRequestBody
	{
		/// <summary>
		/// CRLF bytes used to end each header line and to separate headers from content; both
		/// constructors set this field.
		/// </summary>
		byte[] CRLF;
		System.Text.Encoding ENCODING = System.Text.Encoding.UTF8;
		public MultiPartRequestBody()
		{
			CRLF = ENCODING.GetBytes("\r\n");
		}
		/// <summary>
		/// A parameterised constructor for MultiPartRequestBody class.
		/// </summary>
		/// <param name="bodyParts">list of body parts.</param>
		/// <param name="fileBodyPartNames">list of file names.</param>
		public MultiPartRequestBody(List<RequestBodyPart> bodyParts, List<string> fileBodyPartNames)
		{
			CRLF = ENCODING.GetBytes("\r\n");
			this.BodyParts = bodyParts;
			this.FileBodyPartNames = fileBodyPartNames;
		}
		/// <summary>
		/// Property representing list of body parts.
		/// </summary>
		public List<RequestBodyPart> BodyParts { get; set; }
		/// <summary>
		/// Property representing list of file names.
		/// </summary>
		public List<string> FileBodyPartNames { get; set; }
		/// <summary>
		/// Property representing boundary.
		/// </summary>
		public string Boundary { get; set; }
		/// <summary>
		/// Method to write the request body into a given stream.
		/// </summary>
		/// <param name="stream">memory stream object.</param>
		/// <returns>bool indicating success/failure.</returns>
		public virtual bool WriteToStream(Stream stream)
		{
			bool retVal = true;
			// Every failed check throws, so a normal return always yields true.
			if (this.BodyParts == null)
			{
				retVal = false;
				throw new InvalidOperationException("BodyParts propety has not been set.");
			}
			if (this.FileBodyPartNames == null)
			{
				retVal = false;
				throw new InvalidOperationException("FileBodyPartNames property has not been set.");
			}
			if (string.IsNullOrEmpty(this.Boundary))
			{
				retVal = false;
				throw new InvalidOperationException("Boundary property is null or empty.");
			}
			// Opening delimiter for each part; for example, Boundary "abc" gives "--abc".
			byte[] boundary = ENCODING.GetBytes("--" + this.Boundary);
			// The closing delimiter starts with CRLF because file parts write no CRLF after their
			// bytes.
			byte[] final = System.Text.Encoding.UTF8.GetBytes("\r\n--" + this.Boundary + "--\r\n");
			byte[] buffer;
			byte[] headerInBytes, contentTypeBuffer, fileHeaderInBytes, fileContentTypeBuffer, textBufferBytes;
			foreach(RequestBodyPart part in BodyParts)
			{
				// First pass writes text parts only. Membership is tested by name, so a part whose
				// name is listed is left to the second pass.
				if(!this.FileBodyPartNames.Contains(part.Name))
				{
					if (string.IsNullOrEmpty(part.ContentHeader))
					{
						retVal = false;
						throw new InvalidOperationException(string.Format("content-header not defined under Body key for body part {0}.", part.Name));
					}
					// Text content may be empty, since only null is rejected.
					if (part.Content == null)
					{
						retVal = false;
						throw new InvalidOperationException(string.Format("content not defined under Body key for body part {0}.", part.Name));
					}
					stream.Write(boundary, 0, boundary.Length);
					stream.Write(CRLF, 0, CRLF.Length);
					headerInBytes = ENCODING.GetBytes(part.ContentHeader);
					stream.Write(headerInBytes, 0, headerInBytes.Length);
					stream.Write(CRLF, 0, CRLF.Length);
					if (!string.IsNullOrEmpty(part.ContentType))
					{
						contentTypeBuffer = ENCODING.GetBytes(part.ContentType);
						stream.Write(contentTypeBuffer, 0, contentTypeBuffer.Length);
						stream.Write(CRLF, 0, CRLF.Length);
					}
					// Blank line between a part's headers and its content.
					stream.Write(CRLF, 0, CRLF.Length);
					textBufferBytes = ENCODING.GetBytes(part.Content);
					stream.Write(textBufferBytes, 0, textBufferBytes.Length);
					stream.Write(CRLF, 0, CRLF.Length);
				}
			}
			foreach (RequestBodyPart part in BodyParts)
			{
				if (this.FileBodyPartNames.Contains(part.Name))
				{
					if (string.IsNullOrEmpty(part.ContentHeader))
					{
						retVal = false;
						throw new InvalidOperationException(string.Format("content-header not defined under Body key for body part {0}.", part.Name));
					}
					// For file parts, Content holds a path, so an empty value is rejected too.
					if (string.IsNullOrEmpty(part.Content))
					{
						retVal = false;
						throw new InvalidOperationException(string.Format("content not defined under Body key for body part {0}.", part.Name));
					}
					stream.Write(boundary, 0, boundary.Length);
					stream.Write(CRLF, 0, CRLF.Length);
					fileHeaderInBytes = ENCODING.GetBytes(part.ContentHeader);
					stream.Write(fileHeaderInBytes, 0, fileHeaderInBytes.Length);
					stream.Write(CRLF, 0, CRLF.Length);
					if (!string.IsNullOrEmpty(part.ContentType))
					{
						fileContentTypeBuffer = ENCODING.GetBytes(part.ContentType);
						stream.Write(fileContentTypeBuffer, 0, fileContentTypeBuffer.Length);
						stream.Write(CRLF, 0, CRLF.Length);
					}
					stream.Write(CRLF, 0, CRLF.Length);

					string filename = part.Content;
					// The whole file is loaded into memory, then copied in chunks of at most 4 KB.
					// For example, a 10,000-byte file goes out as 4096, 4096 and 1808 bytes. An
					// empty file gives a zero-length buffer, and nothing is written.
					byte[] postBytes = File.ReadAllBytes(filename);
					MemoryStream memoryStream = new MemoryStream();
					memoryStream.Write(postBytes, 0, (int)postBytes.Length);
					long size1 = memoryStream.Length;
					buffer = new byte[Math.Min(4 * 1024, (int)size1)];
					memoryStream.Seek(0, SeekOrigin.Begin);
					int bytesRead;
					while ((bytesRead = memoryStream.Read(buffer, 0, buffer.Length)) != 0)
					{
						stream.Write(buffer, 0, bytesRead);
					}
				}
			}
			stream.Write(final, 0, final.Length);
			return retVal;
		}
	}
}
