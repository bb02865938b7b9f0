// Stand-in for the maker's FileReaderLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace FileReaderLib
{
    public enum COM_ATTRIBUTE_TAG { COM_ATTRIBUTE_HASTHUMBNAIL, COM_ATTRIBUTE_THUMBNAIL, COM_ATTRIBUTE___READEREXECUTIONENTIRE_FLAG }
}

namespace FileReaderLib
{
    using System;
    using TALNORIO_METADATA_ALIASKEY = JalviRia.TALNORIO_METADATA_ALIASKEY;
    using TALNORIO_MMA_DUPLICATE_ENTRY_MODE = JalviRia.TALNORIO_MMA_DUPLICATE_ENTRY_MODE;

    /// <summary>
    /// Stand-in for the engine's file reader ("FileReader.FileReader", made by the engine's co-creator): it opens the
    /// current image with System.Drawing and answers its one resolution (width, height); the file has no embedded
    /// thumbnail and no metadata the reader knows. Attributes set on it are kept.
    /// </summary>
    public class FileReaderStandIn : IFileReaderActiveX, IEKCMetaDataRead, IEKCAttributesEx
    {
        private string mCurrentImage;
        private int mWidth, mHeight;
        private readonly System.Collections.Generic.Dictionary<COM_ATTRIBUTE_TAG, object> mAttributes = new System.Collections.Generic.Dictionary<COM_ATTRIBUTE_TAG, object>();

        public void InitControl() { }
        public string FileExtension { get { return mCurrentImage == null ? null : System.IO.Path.GetExtension(mCurrentImage).TrimStart('.'); } }
        public string Description { get { return "File reader"; } }
        public int NumCurImageResolutions { get { return mCurrentImage == null ? 0 : 1; } }

        /// <summary>Setting a file opens it; a file that is no image the reader can open raises an error, and null closes it.</summary>
        public string CurrentImage
        {
            get { return mCurrentImage; }
            set
            {
                mCurrentImage = null;
                mWidth = mHeight = 0;
                if (value == null)
                    return;
                using (var image = System.Drawing.Image.FromFile(value))
                {
                    mWidth = image.Width;
                    mHeight = image.Height;
                }
                mCurrentImage = value;
            }
        }

        public int this[int lResNum] { get { return lResNum == 1 ? mWidth : 0; } }
        public int get_CurImageVertResolution(int lResNum) { return lResNum == 1 ? mHeight : 0; }
        public void CopyCurImageToClipboard(int lResNum) { throw new NotSupportedException("FileReaderStandIn: no clipboard"); }
        public void CancelOperation() { }
        public void CopyCurImageToHGLOBAL(int lResNum) { throw new NotSupportedException("FileReaderStandIn: no HGLOBAL copies"); }
        public int ImageHandle { get { return 0; } }
        public int NumCurImageFormats { get { return 0; } }
        public ValidGARTELIOFormat get_ImageFormat(int lFormatNum) { return default(ValidGARTELIOFormat); }
        public ValidGARTELIOFormat CurImageFormat { get; set; }
        public TalnorioAsyncCompletionStatus AsyncCompletionStatus { get { return default(TalnorioAsyncCompletionStatus); } }
        public int ResolutionSetting { get; set; }

        public void LoadMetaDataRegistryFile(string bstrFilePath, TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode) { }
        public void ClearMetaDataRegistry() { }
        public object GetMetaData(string bstrMetadataKey) { return null; }
        public object GetSupportedMetaData() { return new string[0]; }
        public int GetMetaDataUsage(string bstrMetadataKey) { return 0; }
        public string GetAliasKey(TALNORIO_METADATA_ALIASKEY enumKey) { return null; }

        public void ClearAllAttributesEx() { mAttributes.Clear(); }
        public void SetAttributeEx(COM_ATTRIBUTE_TAG eAttributeTag, ref object pValue) { mAttributes[eAttributeTag] = pValue; }
        public void ClearAttributeEx(COM_ATTRIBUTE_TAG eAttributeTag) { mAttributes.Remove(eAttributeTag); }

        public object GetAttributeEx(COM_ATTRIBUTE_TAG eAttributeTag)
        {
            object value;
            if (mAttributes.TryGetValue(eAttributeTag, out value))
                return value;
            if (eAttributeTag == COM_ATTRIBUTE_TAG.COM_ATTRIBUTE_HASTHUMBNAIL)
                return false;
            if (eAttributeTag == COM_ATTRIBUTE_TAG.COM_ATTRIBUTE_THUMBNAIL)
                return -1;
            return null;
        }

        public object GetSupportedAttributesEx() { return new COM_ATTRIBUTE_TAG[0]; }
        public object GetWritableAttributesEx() { return new COM_ATTRIBUTE_TAG[0]; }
    }
}
