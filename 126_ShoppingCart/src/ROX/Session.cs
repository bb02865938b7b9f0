using System;
using System.Collections.Generic;

namespace ROX
{
    /// <summary>
    /// Everything written into the session part of a ROX order, in the order it was converted.
    /// </summary>
    [Serializable]
    public class Session
    {
        /// <summary>The session's objects.</summary>
        public List<object> Items { get; set; } = new List<object>();

        /// <summary>Adds a converted object to the session.</summary>
        public void Add(object item)
        {
            Items.Add(item);
        }
    }
}
