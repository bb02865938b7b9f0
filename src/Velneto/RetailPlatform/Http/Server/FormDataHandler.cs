/*
 * Parses a multipart form-data upload that carries one chunk of one or more files. Each file body
 * goes to a numbered .part file in OutputDirectoryPath, and the chunk's fields are saved through
 * ChunkData. When the number of saved chunk records equals TotalChunks, the parts are joined into
 * final files. HandleUploadRequest can first spool the request to disk, then reads the boundary
 * line and alternates between ReadFormData, which consumes a part's header lines, and
 * SaveFileData, which copies file content up to the next boundary. Both read from one shared
 * StreamReader, so each call starts where the previous one stopped.
 */
namespace Velneto.RetailPlatform.Http.Server
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    public class FormDataHandler
    {
        /// <summary>
        /// Returns one part: it stops at a later boundary line for a text field, or at the blank
        /// line after file headers so the reader sits at the file body. For name="index", a blank
        /// line, 3, then the boundary, it yields Name index and, for an input part, Value "3".
        /// </summary>
        private FormDataContent ReadFormData(string boundary, StreamReader stream, Encoding textEncoding)
        {
            var boundaryHeader = boundary;
            string line = null;
            FormDataContent content = null;
            var formData = new List<string>();

            while (true)
            {
                if (stream.EndOfStream) break;
                // The reader decodes bytes as ISO-8859-1, one char per byte; turning the line back
                // into bytes and decoding with the form's encoding lets, for example, UTF-8 field
                // text come out correctly.
                line = textEncoding.GetString(stream.CurrentEncoding.GetBytes(stream.ReadLine()));

                // Only an exact match counts; the first boundary line is skipped, and a later one
                // ends the current part.
                if (boundaryHeader.Equals(line))
                {
                    if (content != null) break;

                    continue;
                }

                if (string.IsNullOrWhiteSpace(line))
                {
                    if (content == null) continue;

                    // For a file part the blank line ends the headers, so returning here leaves
                    // the body for SaveFileData.
                    if (content.ContentType.Equals(FormDataContent.TypeFile)) break;

                    continue;
                }
                // A line holding name= starts a new part; a filename= on the same line marks it as
                // a file and stores the client file name in Value.
                if (Regex.IsMatch(line, "name=\".*?\"", RegexOptions.IgnoreCase))
                {
                    content = new FormDataContent();
                    content.Name = Regex.Match(line, "name=\"(?<nameValue>.*?)\"", RegexOptions.IgnoreCase).Groups["nameValue"].Value;
                    if (Regex.IsMatch(line, "filename=\".*?\"", RegexOptions.IgnoreCase))
                    {
                        content.ContentType = FormDataContent.TypeFile;
                        content.Value = Regex.Match(line, "filename=\"(?<fileNameValue>.*?)\"", RegexOptions.IgnoreCase).Groups["fileNameValue"].Value;
                    }
                }
                else if (Regex.IsMatch(line, "Content-Type:.*$", RegexOptions.IgnoreCase))
                {
                    // Relies on a name= line having already created content in this call.
                    content.MimeType = Regex.Match(line, "Content-Type:(?<fileNameValue>.*)$", RegexOptions.IgnoreCase).Groups["fileNameValue"].Value.Trim();
                }
                // Header lines are collected too, so for a text field the last collected line is
                // its value.
                formData.Add(line);
            }

            // A null result means the stream ended with no further part, which ends
            // HandleUploadRequest's loop.
            if (content == null || formData.Count < 1) return null;

            if (content.ContentType.Equals(FormDataContent.TypeInput))
            {
                content.Value = formData.Last();
            }

            return content;
        }

        /// <summary>
        /// Copies characters until the sequence CRLF plus boundary, using a sliding window of that
        /// length. With boundary --X the window holds the last 5 chars read; each time it is full
        /// and does not equal the delimiter, its oldest char is written and dropped. A match stops
        /// without writing the CRLF that precedes the boundary. At end of stream the leftover
        /// window is written out.
        /// </summary>
        private void SaveFileData(string filePath, string boundary, StreamReader reader, Encoding outputEncoding)
        {
            var bound = "\r\n" + boundary;

            var chars = new List<char>();
            var buffer = new char[1];
            var pattern = string.Empty;
            var length = 0;

            using (var output = new StreamWriter(filePath, false, outputEncoding))
            {
                while (true)
                {
                    length = reader.Read(buffer, 0, 1);
                    if (length < 1)
                    {
                        foreach (var c in chars)
                        {
                            output.Write(c);
                        }
                        break;
                    }
                    chars.Add(buffer[0]);

                    if (chars.Count() >= bound.Length)
                    {
                        pattern = new string(chars.ToArray());

                        if (pattern.Equals(bound)) break;

                        output.Write(chars.First());
                        chars.RemoveAt(0);
                    }
                }
                output.Flush();
            }
        }

        /// <summary>
        /// Gets or sets the output directory path for files that are uploaded.
        /// </summary>
        /// <value>The output directory path.</value>
        public string OutputDirectoryPath { get; set; }

        /// <summary>
        /// Gets or sets the name of the form data file.
        /// 
        /// When this property is set to a value, the request data are first saved to a file
        /// before proceeding with the data processing.  Set this property when the request
        /// may contain a lot of data.  Also set this property for debugging purposes, after
        /// running the debugger it may be helpful to open the form data file to evaluate
        /// the request data that were received.
        /// 
        /// File path where file is saved is a combination of the <see cref="F:Velneto.RetailPlatform.Http.Server.FormDataHandler.OutputDirectoryPath"/> and this property.
        /// </summary>
        /// <value>The name of the form data file.</value>
        public string FormDataFileName { get; set; }

        private string GetFormDataFilePath()
        {
            // Both OutputDirectoryPath and FormDataFileName must be set for this path to be
            // usable.
            return Path.Combine(OutputDirectoryPath, FormDataFileName);
        }

        /// <summary>
        /// Handles the upload request.
        /// </summary>
        /// <param name="requestStream">The request stream.</param>
        /// <param name="streamEncoding">The stream encoding.</param>
        /// <returns></returns>
        public bool HandleUploadRequest(Stream requestStream, Encoding streamEncoding)
        {
            var chunkData = new ChunkData();
            chunkData.Encoding = streamEncoding.WebName;

            var inputStream = requestStream;

            // When a file name is set, the whole request is copied to disk first and parsing reads
            // from that copy.
            if (!string.IsNullOrEmpty(FormDataFileName))
            {
                var filePath = GetFormDataFilePath();

                using (var file = File.Open(filePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    requestStream.CopyTo(file);
                    file.Flush();
                }
                inputStream = File.OpenRead(filePath);
            }

            // ISO-8859-1 maps every byte to one char, so binary file content survives char-by-char
            // reading and SaveFileData's writer, which uses this same encoding.
            var reader = new StreamReader(inputStream, Encoding.GetEncoding("iso-8859-1"));
            // The first line is taken as the delimiter; if it contains boundary=, only the text
            // after it is kept.
            var boundary = reader.ReadLine();
            if (boundary.Contains("boundary="))
            {
                boundary = boundary.Substring(boundary.IndexOf("boundary=") + "boundary=".Length);
            }

            FormDataContent content = null;
            chunkData.FormFileName = !string.IsNullOrWhiteSpace(FormDataFileName) ? GetFormDataFilePath() : null;
            var partIndex = 0;
            string ext = null;

            do
            {
                // ReadFormData stops at the start of a file body, so SaveFileData consumes that
                // body right away from the same reader.
                content = ReadFormData(boundary, reader, streamEncoding);
                if (content != null)
                {
                    chunkData.Data.Add(content);
                    if (content.ContentType.Equals(FormDataContent.TypeFile))
                    {
                        ext = Path.GetExtension(content.Value as string);
                        // The client file name is used when it has an extension, otherwise the
                        // field name; with ChunkIndex 2 and photo.jpg the output is
                        // chunk_0002.photo.jpg.part.
                        var fileName = !string.IsNullOrWhiteSpace(ext) ? content.Value as string : content.Name;
                        fileName = Path.GetFileName(fileName);
                        fileName = string.Format("chunk_{0:0000}.{1}.part", chunkData.ChunkIndex, fileName);
                        fileName = Path.Combine(OutputDirectoryPath, fileName);
                        SaveFileData(fileName, boundary, reader, reader.CurrentEncoding);
                        partIndex++;
                    }
                }
            } while (content != null);

            // The reader is disposed only when it wraps the spool file.
            if (inputStream != requestStream)
            {
                reader.Dispose();
            }

            ChunkData.Save(chunkData, OutputDirectoryPath);

            var chunks = ChunkData.LoadAll(OutputDirectoryPath);
            // Final files are built only when the number of loaded chunk records equals this
            // chunk's TotalChunks.
            bool finalFileAssembled = chunks.Count == chunkData.TotalChunks;

            if (finalFileAssembled)
            {
                var fileParts = Directory.GetFiles(OutputDirectoryPath, "*.part");
                // For each .part file the chunk number is the text between '_' and the first '.',
                // and PartFileName is the dot-separated segments between the first and the last;
                // chunk_0002.photo.jpg.part gives Chunk 2 and PartFileName photo.jpg.
                var paths = new[] { new { FileName = fileParts[0], Chunk = Convert.ToInt32(Path.GetFileName(fileParts[0]).Split('.')[0].Split('_')[1]), PartFileName = string.Join(".", Path.GetFileName(fileParts[0]).Split('.').Where<string>((p, i) => 0 < i && i < Path.GetFileName(fileParts[0]).Split(new char[] { '.' }).Length - 1)) } }.ToList();
                
                for (var i = 1; i < fileParts.Length; i++)
                {
                    var filePath = fileParts[i];
                    paths.Add(
                        new
                        {
                            FileName = filePath,
                            Chunk = Convert.ToInt32(Path.GetFileName(filePath).Split('.')[0].Split('_')[1]),
                            PartFileName = string.Join(".", Path.GetFileName(filePath).Split('.').Where<string>((p, index) => 0 < index && index < Path.GetFileName(filePath).Split('.').Length - 1))
                        });
                }

                var partFileIds = paths.ConvertAll(fil => fil.PartFileName).Distinct(StringComparer.CurrentCultureIgnoreCase);
                var finalFileIndex = 0;

                foreach (var partFileId in partFileIds)
                {
                    var thisPart = paths.FindAll(fil => fil.PartFileName.Equals(partFileId));
                    // Parts are ordered by numeric chunk, so chunk 10 is appended after chunk 2.
                    var orderedPaths = thisPart.OrderBy(fil => Convert.ToInt32(fil.Chunk));
                    string finalFile = null;

                    #region determine a final file path that doesn't exist yet
                    // Picks the first unused eight-digit prefix; finalFileIndex is not reset
                    // between files, so if 00000000.photo.jpg exists the next try is
                    // 00000001.photo.jpg.
                    while (true)
                    {
                        finalFile = string.Format("{0:00000000}.{1}", finalFileIndex, orderedPaths.First().PartFileName);
                        finalFile = Path.Combine(OutputDirectoryPath, finalFile);
                        if (!File.Exists(finalFile)) break;

                        finalFileIndex++;
                    }
                    #endregion


                    // Chunks are appended in numeric order into a single output stream.
                    using (var outputFile = File.Open(finalFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
                    {
                        foreach (var inputPath in orderedPaths)
                        {
                            using (var inputFile = File.OpenRead(inputPath.FileName))
                            {
                                inputFile.CopyTo(outputFile);
                            }
                        }
                    }
                }

                #region Cleanup
                // Part, chunk and form files are deleted only when no form data file name is set,
                // so spooled runs keep them on disk.
                if (string.IsNullOrWhiteSpace(FormDataFileName))
                {
                    foreach (var fileName in fileParts)
                    {
                        File.Delete(fileName);
                    }

                    string[] files;

                    files = Directory.GetFiles(OutputDirectoryPath, "*.chunk");
                    foreach (var fileName in files)
                    {
                        File.Delete(fileName);
                    }
                    files = Directory.GetFiles(OutputDirectoryPath, "*.form");
                    foreach (var fileName in files)
                    {
                        File.Delete(fileName);
                    }
                }

                #endregion
            }

            // Returns true whenever processing finishes without throwing, whether or not final
            // files were built.
            return true;
        }

    }
}
