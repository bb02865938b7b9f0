namespace Velneto.RetailPlatform.WebApp
{
    using System;
    using System.Web.Script.Serialization;

    /// <summary>
    /// Allows strip files to respond to the same events that the navigating and navigated events do
    /// but with added functionality.
    /// </summary>
    public class ScriptingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptingEventArgs"/> class.
        /// </summary>
        /// <param name="scriptEvent">The script event.</param>
        /// <param name="data">The data.</param>
        public ScriptingEventArgs(ScriptEvent scriptEvent, string data)
        {
            this.Event = scriptEvent;
            this.Data = data;
        }

        /// <summary>
        /// Defines the enumeration of events that are wrapped in the events.
        /// </summary>
        public enum ScriptEvent
        {
            /// <summary>
            /// Unknown event
            /// </summary>
            Unknown,

            /// <summary>
            /// Called when adding a photo.
            /// </summary>
            AddPhoto,
            /// <summary>
            /// Called when removing a photo.
            /// </summary>
            RemovePhoto
        }

        /// <summary>
        /// Gets or sets the event for the call.
        /// </summary>
        /// <value>The event.</value>
        public ScriptEvent Event { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public string Data { get; set; }

        /// <summary>
        /// Gets JSON converted method parameter data.
        /// </summary>
        /// <value>The json.</value>
        public object Json
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.Data))
                {
                    return null;
                }

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                return serializer.DeserializeObject(this.Data);
            }
        }
    }
}
