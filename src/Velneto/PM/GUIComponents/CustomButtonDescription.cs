using System;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Describes one custom button a form asks the container header to show.
    /// </summary>
    public class CustomButtonDescription
    {
        /// <summary>Identifies the button in the header.</summary>
        public string ID { get; set; }

        /// <summary>Media database key of the button graphic.</summary>
        public string ButtonDatabaseKey { get; set; }

        /// <summary>Media database key of the button text.</summary>
        public string TextDatabaseKey { get; set; }

        /// <summary>What a click does.</summary>
        public Action ClickAction { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }
    }
}
