using Velneto.RetailPlatform.Logging;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.NGLU
{
    public class SuperGlueElement
    {
        protected const int AttributeError = 0;

        private List<NGLUTextBox> _ngluTextBoxList;

        public string RegionID { get; set; }
        protected Dictionary<string, double> mAttributes = new Dictionary<string, double>(); ///< the attributes                                                  
        protected LoggingHelper _eventLogger;
                       
        public SuperGlueElement()
        {
            _eventLogger = new LoggingHelper("SuperGlueElement");
        }

        public List<NGLUTextBox> NGLUTextBoxList
        {
            get { return _ngluTextBoxList; }
            set { _ngluTextBoxList = value; }
        }

        /*!
         * @brief get all the attributes. 
         * 
         * @anchor get all of this element's attributes.
         *
         * @returns a reference to the locally stored Attributes map
         * **********************************************************************/
        public Dictionary<string, double> Attributes
        {
            get
            {
                return mAttributes;
            }
        }

        /*!
         * @brief get this element's attribute
         * 
         * @anchor get this element's attribute
         *
         * @returns a requested attribute value
         * 
         * @param name the name of the attribute
         * **********************************************************************/
        public double GetAttribute(string name)
        {
            if (!mAttributes.ContainsKey(name))
                return AttributeError;
            return mAttributes[name];
        }

        /*!
         * @brief has this element's attribute
         * 
         * @anchor has this element's attribute
         * 
         * @param name the name of the attribute
         *
         * @returns success
         *
         * **********************************************************************/
        public bool HasAttribute(string name)
        {
            return mAttributes.ContainsKey(name);
        }

        /*!
         * @brief set this element's attribute
         * 
         * @anchor set this element's attribute
         *
         * @param name the name of the attribute
         * @param val the value to set the attribute to
         * **********************************************************************/
        public void SetAttribute(string name, double val)
        {
            mAttributes[name] = val;
        }

        /*!
         * @brief delete this element's attribute
         * 
         * @anchor delete this element's attribute
         * 
         * @param name the name of the attribute
         * **********************************************************************/
        public void DeleteAttribute(string name)
        {
            if (mAttributes.ContainsKey(name))
                mAttributes.Remove(name);
        }
    }
}
