/*
 * Turns an XML rule file into a product filter: Init loads the file and loadRules parses each
 * enabled Rule element into a Rule object kept in rules. ProcessRules later asks every stored Rule
 * for its exclusion clause, which evaluates the rule's condition at that moment, and joins the
 * clauses into one filter expression on ProductIdentifier. Callers can check HaveRulesToProcess
 * first; with no file or no enabled rules the list stays empty and ProcessRules returns null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.IO;
using System.Collections;
using System.Xml;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ProductSupport
{
    /**
     *  This class will read in a configuration file full of "rules" where
     *  a rule has a property, and a result and a set of product ids to exclude.
     *  
     *  This configration file helps to centralize special case rules that relate
     *  to the availablity of given products based upon certian conditions.
     *  
     */
    public class ProductAvailabilityRules
    {
        /// <summary>
        /// The {config} token is expanded by PathAccessor.Qualify in Init.
        /// </summary>
        private string PRODUCT_AVAIL_CONFIG = @"{config}\Private\ProductAvailabilityRules.xml";

        private System.Xml.XmlDocument config;
        private ArrayList rules = new ArrayList();

        private LoggingHelper _log;

        public ProductAvailabilityRules()
        {
            _log = new LoggingHelper("ProductAvailabilityRules");
        }

        public void Init()
        {
            config = new XmlDocument();
            // With no resolver, Load does not fetch external entities or DTDs the file refers to.
            config.XmlResolver = null;
            String configFileName = PathAccessor.Qualify(PRODUCT_AVAIL_CONFIG);
            // A missing file is not an error: rules stays empty and HaveRulesToProcess returns
            // false.
            if (File.Exists(configFileName))
            {
                try
                {
                    config.Load(configFileName);
                    loadRules();
                }
                catch (Exception e)
                {
                    // A parse error or a Rule element without a name attribute ends loading here;
                    // rules added before the failure stay in the list.
                    _log.LogDebug("Either no product availablility rules or configuration file not found. " + e.ToString());
                }
            }
        }


        public bool HaveRulesToProcess()
        {
            if (rules.Count > 0)
            {
                _log.LogDebug("ProductAvailabilityRules: Have rules to process");
            }

            return rules.Count > 0;
        }


        /**
        * Return a string to be used where clause of a datarowcollection
        * to implement the rule "effects" globally for the datarowcollection
        * containing the product information...
        * @return filter string to implement rule effects
        */
        public string ProcessRules()
        {
            StringBuilder sb = new StringBuilder();

            IEnumerator e = rules.GetEnumerator();
            // Rules are evaluated on every call, so the filter follows the current result of each
            // rule's method.
            while (e.MoveNext())
            {
                Rule r = (Rule)e.Current;
                string str = r.determineFilterString();
                // Null or empty strings come from rules with nothing to exclude for their current
                // result or whose evaluation failed; those rules drop out of the filter.
                if ((str != null) && (str.Length > 0))
                {
                    sb.Append(str + " AND ");
                }
            }
            // Any appended clause is longer than the five-character separator, so this test fails
            // only when no rule contributed. Example: clauses ( ProductIdentifier NOT IN ('A') )
            // and ( ProductIdentifier NOT IN ('B') ) become (( ProductIdentifier NOT IN ('A') )
            // AND ( ProductIdentifier NOT IN ('B') )).
            if (sb.Length > (5))
            {
                sb.Remove(sb.Length - (5), 5); // remove this " AND "
                return "(" + sb.ToString() + ")";
            }
            return null;
        }

        public void loadRules()
        {
            // Only Rule elements with a child enabled element whose text is exactly 'true' are
            // loaded.
            string xpath = "//ProductAvailabilityRules/Rule[enabled='true']";
            XmlNodeList rulesList = config.SelectNodes(xpath);
            IEnumerator e = rulesList.GetEnumerator();
            while (e.MoveNext())
            {
                XmlNode rule = e.Current as XmlNode;
                XmlAttributeCollection atts = rule.Attributes;

                Rule r = new Rule();
                // The name attribute is required; without it this line throws and Init's catch
                // stops loading.
                r.Name = atts["name"].InnerText;

                XmlNodeList ruleChildren = rule.ChildNodes;
                IEnumerator irc = ruleChildren.GetEnumerator();
                while (irc.MoveNext())
                {
                    XmlNode aNode = irc.Current as XmlNode;
                    string aNodeName = aNode.Name;
                    // Child element names are compared case-sensitively; unrecognised children are
                    // ignored.
                    if (aNodeName.Equals("objectType"))
                    {
                        r.ObjectType = aNode.InnerText;
                    }
                    else if (aNodeName.Equals("assembly"))
                    {
                        r.Assembly = aNode.InnerText;
                    }
                    else if (aNodeName.Equals("method"))
                    {
                        r.Method = aNode.InnerText;
                    }
                    else if (aNodeName.Equals("resultTrue"))
                    {
                        // Every child of resultTrue contributes its inner text as one product id
                        // to exclude when the rule's method returns true.
                        XmlNodeList items = aNode.ChildNodes;
                        IEnumerator chilren = items.GetEnumerator();
                        ArrayList stringreps = new ArrayList();

                        while (chilren.MoveNext())
                        {
                            XmlNode anItem = chilren.Current as XmlNode;
                            string item = anItem.InnerText;
                            stringreps.Add(item);
                        }

                        string[] excludedTrue = new string[stringreps.Count];
                        stringreps.CopyTo(excludedTrue);
                        r.ExcludedTrue = excludedTrue;
                    }
                    else if (aNodeName.Equals("resultFalse"))
                    {
                        // Every child of resultFalse contributes one product id to exclude when
                        // the rule's method returns false or cannot be found.
                        XmlNodeList items = aNode.ChildNodes;
                        IEnumerator chilren = items.GetEnumerator();
                        ArrayList stringreps = new ArrayList();
                        while (chilren.MoveNext())
                        {
                            XmlNode anItem = chilren.Current as XmlNode;
                            string item = anItem.InnerText;
                            stringreps.Add(item);
                        }
                        string[] excludedFalse = new string[stringreps.Count];
                        stringreps.CopyTo(excludedFalse);
                        r.ExcludedFalse = excludedFalse;
                    }
                }
                // Rule.validate accepts every rule, so each parsed element is added.
                if (r.validate())
                {
                    rules.Add(r);
                }
            }
        }
    }
}
