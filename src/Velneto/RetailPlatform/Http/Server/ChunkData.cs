using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Http.Server
{
    /// <summary>
    /// This class is used to serialize chunk data from async requests from javascript or other providers
    /// so the chunks can be uploaded later on by a different method if needed.  For example, when you
    /// upload a form with late binding (say maintaining state and just doing partial postbacks from
    /// updated hidden fields), then you can save the chunk data for processing when you're done
    /// instead of processing the chunk early.  The key advantage to hanging onto the data is including
    /// other form elements in the file upload, such as user information or other params and submit them
    /// all in one request by combining the individual chunks saved during those async operation.
    /// </summary>
    /// <remarks>
    /// This class knows how to serialize and deserialize chunk data.
    /// </remarks>
    [Serializable]
    public class ChunkData
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ChunkData()
        {
            Data = new List<FormDataContent>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// FormFileName is the name of the content as sent in the form.
        /// </summary>
        /// <remarks>
        /// This class uses this value as read-only for looking up the chunk and total chunk associated with
        /// this content.
        /// </remarks>
        public string FormFileName { get; set; }

        /// <summary>
        /// The character encoding to use when sending the form data.
        /// </summary>
        /// <remarks>
        /// This class uses this value as read-only for looking up the chunk and total chunk associated with
        /// this content.
        /// </remarks>
        public string Encoding { get; set; }

        /// <summary>
        /// This value is read from the chunk value and is the current chunk index associated with
        /// this content.
        /// </summary>
        [XmlIgnore]
        public int ChunkIndex
        {
            get
            {
                var chunk = Data.FirstOrDefault(fd => fd.Name.Equals("chunk", StringComparison.CurrentCultureIgnoreCase));
                if (null != chunk)
                {
                    return Convert.ToInt32(chunk.Value);
                }
                return 0;
            }
        }

        /// <summary>
        /// This value is read from the chunks value and is the total number of chunks associated with
        /// this content.
        /// </summary>
        [XmlIgnore]
        public int TotalChunks
        {
            get
            {
                var chunk = Data.FirstOrDefault(fd => fd.Name.Equals("chunks", StringComparison.CurrentCultureIgnoreCase));
                if (null != chunk)
                {
                    return Convert.ToInt32(chunk.Value);
                }
                return 1;
            }
        }

        /// <summary>
        /// This list contains all the content data for the chunk.
        /// </summary>
        /// <remarks>
        /// This is defined as the full <see cref="FormDataContent"/> to provide
        /// flexibility to load the full content via the <see cref="LoadAll"/>.
        /// </remarks>
        public List<FormDataContent> Data { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// This method serializes the chunk data to the specified location.
        /// </summary>
        /// <param name="chunk">Data to save.</param>
        /// <param name="directoryPath">Directory of where to save the data</param>
        public static void Save(ChunkData chunk, string directoryPath)
        {
            // i.e. c:\path\test.xml.10.chunk
            var name = Path.GetFileNameWithoutExtension(chunk.FormFileName);
            var fileName = Path.Combine(directoryPath, String.Format("{0}.{1}.chunk", name, chunk.ChunkIndex));

            using (var dataStream = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                XmlSerializer serializor = new XmlSerializer(typeof(ChunkData));
                serializor.Serialize(dataStream, chunk);
            }
        }

        /// <summary>
        /// This method loads all the chunk data based on the specified parameters
        /// </summary>
        /// <param name="directoryPath">Absolute path to the directory of the file to load.</param>
        /// <returns>A List of ChunkDatas for the file.</returns>
        public static List<ChunkData> LoadAll(string directoryPath)
        {
            List<ChunkData> loaded = new List<ChunkData>();

            var chunkFiles = Directory.GetFiles(directoryPath, "*.chunk");
            foreach (var filename in chunkFiles)
            {
                using (var dataStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                using (var reader = XmlReader.Create(dataStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer serializor = new XmlSerializer(typeof(ChunkData));
                    ChunkData chunk = serializor.Deserialize(reader) as ChunkData;
                    if (null != chunk)
                        loaded.Add(chunk);
                }
            }

            return loaded;
        }

        #endregion
    }
}
