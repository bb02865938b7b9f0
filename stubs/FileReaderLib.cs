// Stand-in for the maker's FileReaderLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace FileReaderLib
{
    public enum COM_ATTRIBUTE_TAG { COM_ATTRIBUTE_HASTHUMBNAIL, COM_ATTRIBUTE_THUMBNAIL, COM_ATTRIBUTE___READEREXECUTIONENTIRE_FLAG }
}
