/*
 * Copies a content-service record into serializable client-side objects. ContentInfo takes each
 * field from the service's ContentInfo, plus the language the caller passes in. CardContent reuses
 * that constructor and adds a list of faces that is created on first read.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    [Serializable()]
    public class ContentInfo : IContentInfo
    {
        public bool BearsRoyalty { get; set; }

        public string Class { get; set; }

        public string Designer { get; set; }

        public bool HasGlyph { get; set; }

        public string GlyphURL { get; set; }

        public string Id { get; set; }

        public string Language { get; set; }

        public string Name { get; set; }

        public int NumAssetGroups { get; set; }

        public string Usage { get; set; }

        public string Vendor { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public string[] ProductIdentifiers { get; set; }

        public string[] SupportedLanguages { get; set; }

        /// <summary>
        /// Leaves every property at its default: strings and arrays null, flags false, numbers
        /// zero.
        /// </summary>
        public ContentInfo()
        {
        }

        public ContentInfo(string language, Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo)
        {
            BearsRoyalty = contentInfo.BearsRoyalty;
            Class = contentInfo.Class;
            Designer = contentInfo.Designer;
            // HasGlyph is worked out, not copied: it is true only when the service's GlyphURL is
            // neither null nor empty, so "" gives false while GlyphURL still holds "".
            HasGlyph = !string.IsNullOrEmpty(contentInfo.GlyphURL);
            GlyphURL = contentInfo.GlyphURL;
            Id = contentInfo.Id;
            // Language is the caller's argument and is not read from the service record, while
            // Name comes from the record's LocalizedName.
            Language = language;
            Name = contentInfo.LocalizedName;
            NumAssetGroups = contentInfo.NumAssetGroups;
            Usage = contentInfo.Usage;
            Vendor = contentInfo.Vendor;
            Width = contentInfo.Width;
            Height = contentInfo.Height;
            // Arrays are assigned by reference, so this object and the service record share the
            // same array instances.
            ProductIdentifiers = contentInfo.ProductIdentifiers;
            SupportedLanguages = contentInfo.SupportedLanguages;
        }
    }

    [Serializable()]
    public class CardContent : ContentInfo, ICardContent
    {
        private List<ICardFace> mFaces;

        public CardContent()
        {
        }

        public CardContent(string language, Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo)
            : base(language, contentInfo)
        {
        }

        public List<ICardFace> Faces
        {
            get
            {
                // Because the list is created on first read, Faces never returns null, even after
                // the parameterless constructor or after the internal setter stored null.
                if (mFaces == null)
                {
                    mFaces = new List<ICardFace>();
                }
                return mFaces;
            }
            internal set { mFaces = value; }
        }
    }
}
