/*
 * Describes one part of form data by its name, value, type, encoding, content ID and length, and
 * lets that part write its own bytes to a given stream.
 */
using System;
using System.Text;
using System.IO;

namespace Velneto.RetailPlatform.Http
{
    public interface IFormDataContent
    {
        long Length { get; }
        string Name { get; }
        string Type { get;set; }
        string Value { get; }
        Encoding ValueEncoding { get;set; }
        Action<long, long, long?, long?> ProgressCallback { get;set; }
        string ContentID { get;set; }
        void WriteToStream(Stream destination);
    }
}
