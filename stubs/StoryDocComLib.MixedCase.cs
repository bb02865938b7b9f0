// Stand-in for the maker's story-document COM library: story, segment and asset types that keep what they are given.
namespace StoryDocComLib
{
    public interface ISdkObject
    {
    }
    public interface ISegmentAssetRef
    {
    }
    public interface ISegmentAssetTextMetadataRef
    {
    }
    public interface ISegmentItem
    {
    }
    public interface IStoryAsset : global::StoryDocComLib.ISdkObject
    {
    }
    public interface IStorySegment : global::StoryDocComLib.ISdkObject
    {
        void AppendChild(dynamic photoPageSegment);
        object PRESENTATIONTYPE { get; set; }
    }
    public enum PRESENTATIONTYPE { SINGLE }
}
