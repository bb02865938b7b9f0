/*
 * Gives layout objects a string-keyed attribute bag, an optional layout style and a logger.
 * GetMyObject and SetMyObject are hooks that do nothing here: GetMyObject returns null and
 * SetMyObject ignores its argument unless a subclass overrides them. The class is serializable,
 * but the logger is excluded from serialization, so the Log getter builds a new one when needed.
 */
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Styles;
using System;

namespace Velneto.RetailPlatform.NGLU
{
    [Serializable()]
    public class NGLUObject
    {
        protected ILayoutStyle _LayoutStyle = null;
        protected Dictionary<string, object> mAttributes = new Dictionary<string, object>();

        // By using the nonserialized flag there is no need to worry about any threading 
        // issues for the Log property
        [NonSerialized()]
        private LoggingHelper _eventLogger;        //Member to access Logger Object

        /// <summary>
        /// GetAttribute returns this boxed int 0 for any unknown name, not null.
        /// </summary>
        protected const int AttributeError = 0;

        #region Public_Members
        /// <summary>
        /// Constructor for the NGLUobject
        /// </summary>
        public NGLUObject() { _eventLogger = new LoggingHelper("NGLUObject"); }
        #endregion

        /// <summary>
        /// Gets the attributes dictionary
        /// </summary>
        public Dictionary<string, object> Attributes
        {
            get
            {
                return mAttributes;
            }
        }

        public virtual NGLUObject GetMyObject()
        {
            return null;
        }

        public virtual void SetMyObject(NGLUObject efObj)
        {
        }

        public Velneto.RetailPlatform.Styles.ILayoutStyle Layoutstyle
        {
            get { return _LayoutStyle; }
            set { _LayoutStyle = value; }
        }

        public void SetLayoutStyle(Velneto.RetailPlatform.Styles.ILayoutStyle style)
        {
            _LayoutStyle = style;
        }

        /// <summary>
        /// An unknown name yields boxed int 0, so callers that cast the result to another type
        /// should check HasAttribute first.
        /// </summary>
        public object GetAttribute(string name)
        {
            if (!mAttributes.ContainsKey(name))
                return AttributeError;
            return mAttributes[name];
        }

        public bool HasAttribute(string name)
        {
            return mAttributes.ContainsKey(name);
        }

        public void SetAttribute(string name, object val)
        {
            // Indexer assignment adds a new name or overwrites an existing one, so setting the
            // same name twice never throws.
            mAttributes[name] = val;
        }

        public void DeleteAttribute(string name)
        {
            if (mAttributes.ContainsKey(name))
                mAttributes.Remove(name);
        }

        protected Velneto.RetailPlatform.Logging.LoggingHelper Log
        {
            get
            {
                // After deserialization the logger field is null, so a new one is built on first
                // use.
                if (_eventLogger == null)
                    _eventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("NGLUObject");
                return _eventLogger;
            }

        }
    }
}
