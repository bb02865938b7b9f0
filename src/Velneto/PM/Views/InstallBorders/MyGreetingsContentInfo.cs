using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    ///  One installed My Greetings card design of the manage screen's list: the content's fields that the list shows and
    ///  sorts by, and whether the operator selected it.
    /// </summary>
    public class MyGreetingsContentInfo
    {
        private readonly IContent _content;

        public MyGreetingsContentInfo(IContent content, int index)
        {
            _content = content;
        }

        public string Id
        {
            get { return _content.Id; }
        }

        public string Name
        {
            get { return _content.Name; }
        }

        public string Language
        {
            get { return _content.Language; }
        }

        public string Class
        {
            get { return _content.Class; }
        }

        public string Designer
        {
            get { return _content.Designer; }
        }

        public string Vendor
        {
            get { return _content.Vendor; }
        }

        /// <summary>
        ///  True while the operator has the design selected (to delete it).
        /// </summary>
        public bool Selected { get; set; }
    }
}
