/*
 * Defines the data-contract shapes a content service exchanges: string constants for usage types,
 * response objects for groups, content and assets, and a fault object with an error code and
 * message. Members marked DataMember are the ones serialized, under their member names.
 */
using System.Runtime.Serialization;
using System;
namespace Velneto.RetailPlatform.ContentService
{
        [DataContract]
        public static class UsageType
        {
                public static string CONTENT_DESIGN = "ContentDesign";

                public static string CREATIVE_DESIGN = "CreativeDesign";

                public static string LAYOUT_DESIGN = "LayoutDesign";

                public static string FLAT_CARD = "FlatCard";

                public static string FLAT_DUPLEX_CARD = "FlatDuplexCard";

                public static string FOLDED_CARD = "FoldedCard";

                /// <summary>
                /// Combines the FoldedCard and FlatDuplexCard values in one string, joined by a
                /// comma with no space.
                /// </summary>
                public static string FOLDED_CARD_FLAT_DUPLEX_CARD = "FoldedCard,FlatDuplexCard";

                public static string PHOTOBOOK = "PhotoBook";
        }

        [DataContract]
        public class GetGroupsResponse
        {
                [DataMember]
                public int ContentCount { get; set; }

                [DataMember]
                public GroupInfo[] Groups { get; set; }
        };

        [DataContract]
        public class GetContentResponse
        {
                /// <summary>
                /// These are public fields rather than properties; DataMember serializes either
                /// kind.
                /// </summary>
                [DataMember]
                public int AvailableContentCount;

                [DataMember]
                public int StartingIndex;

                [DataMember]
                public ContentInfo[] Content;
        }

        [DataContract]
        public class GetAssetsResponse
        {
                [DataMember]
                public AssetGroup[] Assets { get; set; }
        }

        [DataContract]
        public class ContentServiceFault
        {
                /// <summary>
                /// With no Name set, this member goes on the wire as "ErrCode".
                /// </summary>
                [DataMember]
                public ContentServiceError ErrCode { get; set; }

                [DataMember]
                public String Message { get; set; }
        }
}
