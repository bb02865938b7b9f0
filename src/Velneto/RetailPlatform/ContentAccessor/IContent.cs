using System;
using System.Drawing;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// One content item (a design, border, background...) of a content collection: what the content service says of
    /// it, its glyph, and the creatives made from it.
    /// </summary>
    public interface IContent
    {
        Boolean IsPlaceholder { get; }
        String Language { get; }
        String Id { get; }
        Boolean RoyaltyBearing { get; }
        String Usage { get; }
        String Class { get; }
        String Vendor { get; }
        String Designer { get; }
        String Name { get; }
        Double Width { get; }
        Double Height { get; }

        Boolean HasGlyph { get; }
        String GlyphURL { get; set; }

        void GetGlyph(String cookie, Object clientData,
                      Action<String, Object, ContentAccessorError, Image> callback);

        void CancelGetGlyph(String cookie);

        void GetCreatives(String cookie, Object clientData, String localFolder, CreativeResolution resolution,
                          Action<String, Object, ContentAccessorError, ICreative[]> callback);

        void CancelGetCreatives(String cookie);
    }
}
