/*
 * Contract for a disposable screen quadrant that shows a slideshow with database-keyed text,
 * optionally with marketing text, and hides it again.
 */
namespace Velneto.PM.Views.SelroTor
{
    public interface IQuadControl : System.IDisposable
    {
        bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, object tag);
        bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, string MarketingText, string MarketingTextContent , object tag);

        void HideQuadrant();
    }
}
