/*
 * Holds one availability rule parsed from XML and turns it into a ProductIdentifier exclusion
 * clause. determineFilterString calls reflectMethod, which loads the named assembly, obtains an
 * object of the named type and invokes a parameterless method returning bool; the result picks
 * which exclusion list buildFilterString renders. Any failure along the way makes
 * determineFilterString return null, so the rule contributes nothing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ProductSupport
{
    /**
     * A rule is defined by a property reachable by reflection that results in
     * the boolean true or false. 
     * 
     * If the result of evaluating a rule is true, then an ExcludeList is used
     * to exclude a set of product ids, otherwise the ExcludeWhenResultIsFalse
     * list is used to exclude another set of product ids.
     */
    public class Rule
    {
        private string _ruleName;
        private string _assemblyName;
        private string _objectTypeName;
        private string _methodName;

        private string[] excludeProductIfTrue;
        private string[] excludeProductIfFalse;

        private LoggingHelper _log;

        public Rule()
        {
            _log = new LoggingHelper("Rule (ProductAvailabilityRule):");
        }
        /// <summary>
        /// Accepts every rule; no field is checked.
        /// </summary>
        public bool validate()
        {

            return true;
        }

        public string Name
        {
            set { _ruleName = value; }
            get { return _ruleName; }
        }

        public string Assembly
        {
            set { _assemblyName = value; }
            get { return _assemblyName; }
        }

        public string ObjectType
        {
            set { _objectTypeName = value; }
            get { return _objectTypeName; }
        }

        public string Method
        {
            set { _methodName = value; }
            get { return _methodName; }
        }

        public string[] ExcludedTrue
        {
            set { excludeProductIfTrue = value; }
            get { return excludeProductIfTrue; }
        }

        public string[] ExcludedFalse
        {
            set { excludeProductIfFalse = value; }
            get { return excludeProductIfFalse; }
        }



        /// <summary>
        /// Assembly is a file path for Assembly.LoadFrom. The type name is looked up ignoring case,
        /// and a type that is not found throws. If the type has a public property named Mgr, its
        /// value is the target (the object passed is ignored for a static property); otherwise a
        /// public parameterless constructor builds one.
        /// </summary>
        private bool reflectMethod()
        {
            Assembly theAssembly = null;

            theAssembly = System.Reflection.Assembly.LoadFrom(this.Assembly);

            Type objType = theAssembly.GetType(ObjectType, true, true);

            MethodInfo methInfo = null;
            Type objAfterCastType = null;
            object castedInstancedObject = null;

            if (objType == null)
            {
                _log.LogErr("Could not retrieve object type info for relection for " + ObjectType + " !");
                return false;
            }

            // try to get the Mgr 
            PropertyInfo mgrInfo = objType.GetProperty("Mgr");
            if (mgrInfo != null)
            {
                // Get the static Mgr property
                castedInstancedObject = mgrInfo.GetValue(objType, null);
            }
            else
            {
                // create the instance
                castedInstancedObject = Activator.CreateInstance(objType);
            }
            objAfterCastType = castedInstancedObject.GetType();

            Type[] Parameters = new Type[] { };
            // Only a public method with no parameters matches; a missing method leaves the result
            // false, so the ExcludedFalse list applies.
            methInfo = objAfterCastType.GetMethod(_methodName, Parameters);

            bool retVal = false;
            if (methInfo != null)
            {
                // A void or non-bool return makes the cast throw, and determineFilterString's
                // catch turns that into a null filter.
                retVal = (bool)methInfo.Invoke(castedInstancedObject, null);
            }
            else
            {
                _log.LogErr("Could not retrieve method info!");
            }
            _log.LogDebug("Rule (" + Name + ") relecting method " + _methodName + " from assembly " + Assembly + " : result=" + retVal);
            return retVal;
        }

        /**
         * Fabricate a filter string from the result and criteria
         */
        public string determineFilterString()
        {
            try
            {
                if (reflectMethod())
                {
                    return buildFilterString(excludeProductIfTrue);
                }
                else
                {
                    return buildFilterString(excludeProductIfFalse);
                }
            }
            catch (Exception e)
            {
                // Load, type, construction or invocation failures end here; returning null drops
                // the rule from the combined filter.
                _log.LogDebug("Exception  in determineFilterString() for rule {0} : Exception:" + e.ToString(), _ruleName);
                return null;
            }
        }

        // clearly, soooo not linq like !
        private string buildFilterString(string[] list)
        {
            // For ['A', "O'B"] this builds ( ProductIdentifier NOT IN ('A','O''B') ): apostrophes
            // are doubled and null entries become ''. A null or empty list returns null so no
            // clause is added.
            StringBuilder sb = new StringBuilder();
            try
            {
                if ((list == null) || (list.Length <= 0))
                {
                    return null;
                }

                sb.Append("( ProductIdentifier NOT IN (");

                for (int i = 0; i < list.Length; i++)
                {
                    sb.Append("'" + (list[i] ?? string.Empty).Replace("'", "''") + "',");
                }
                // Every item appends a trailing comma, so exactly one is removed after the loop.
                sb.Remove(sb.Length - 1, 1); // remove the last comma

                sb.Append(") )");
                return sb.ToString();
            }
            catch (Exception e)
            {
                _log.LogDebug("Exception building rule filter string: str=" + sb.ToString() + " Ex:" + e.ToString());
                return null;
            }
        }
    }
}
