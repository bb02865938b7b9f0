using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// This is the implementation of the IManifestEntry interface.
    /// 
    /// This is an abstraction of a Manifest entry as described by the product's software. This class abstracts the
    /// various type and granularity of software into a single format which allows for ease of reporting and upgrade
    /// capabilities.
    /// </summary>
    public class ManifestEntry : IManifestEntry
    {

        /// <summary>
        /// Constructs a ManifestEntry object for the given software ID. The entry is retained on upgrade by default
        /// and its category and install mechanism are undefined.
        /// </summary>
        /// <param name="swid"></param>
        public ManifestEntry(ISoftwareID swid)
        {
            ISoftwareID = swid;
            RetainOnUpgrade = true;
            Category        = Category.UNDEFINED;
            InstallMechanism= InstallMechanism.UNDEFINED;
        }

        /// <summary>
        /// The IManifestEntry interface member AssociatedData. Please see that interface declaration for more information.
        /// </summary>
        public Dictionary<string, string> AssociatedData { get; set; }

        /// <summary>
        /// The IManifestEntry interface member Category. Please see that interface declaration for more information.
        /// </summary>
        public Category Category { get; set; }

        private static LoggingHelper mLog;

        /// <summary>
        /// The IManifestEntry interface member ISoftwareID. Please see that interface declaration for more information.
        /// </summary>
        private ISoftwareID mISoftwareID;
        public ISoftwareID ISoftwareID
        {
            get
            {
                return mISoftwareID;
            }
            set
            {
                if (value == null)
                {
                    string message = "ISoftwareID cannot be null";
                    LoggingHelper.LogErr(message);
                    throw new ArgumentException(message);
                }
                mISoftwareID = value;
            }
        }

        /// <summary>
        /// The IManifestEntry interface member InstallMechanism. Please see that interface declaration for more information.
        /// </summary>
        public InstallMechanism InstallMechanism { get; set; }

        /// <summary>
        /// The IManifestEntry interface member InstallMediaName. Please see that interface declaration for more information.
        /// </summary>
        public string InstallMediaName { get; set; }

        /// <summary>
        /// The IManifestEntry interface member RetainOnUpgrade. Please see that interface declaration for more information.
        /// </summary>
        public bool RetainOnUpgrade { get; set; }

        /// <summary>
        /// A public class method which will parse a string (case-insensitive) into an InstallMechanism value.
        /// 
        /// If the string is null or empty, or cannot be parsed, UNDEFINED is returned.
        /// </summary>
        /// <param name="installMechanismAsStr"></param>
        /// <returns></returns>
        public static InstallMechanism GetInstallMechanismType(string installMechanismAsStr)
        {
            // if the value is null then return undefined
            if (string.IsNullOrEmpty(installMechanismAsStr))
            {
                return InstallMechanism.UNDEFINED;
            }

            try
            {
                return (InstallMechanism)Enum.Parse(typeof(InstallMechanism), installMechanismAsStr, true);
            }

            catch (Exception eX)
            {
                ManifestEntry.LoggingHelper.LogErr("Enum.Parse for the InstallMechanism enum threw an exception : " + eX.ToString());
                return InstallMechanism.UNDEFINED;
            }

        }

        /// <summary>
        /// A public class method which will parse a string (case-insensitive) into a Category value.
        /// 
        /// If the string is null or empty, or cannot be parsed, UNDEFINED is returned.
        /// </summary>
        /// <param name="categoryAsStr"></param>
        /// <returns></returns>
        public static Category GetCategoryType(string categoryAsStr)
        {
            // if the value is null then return undefined
            if (string.IsNullOrEmpty(categoryAsStr))
            {
                return Category.UNDEFINED;
            }

            try
            {
                return (Category)Enum.Parse(typeof(Category), categoryAsStr, true);
            }

            catch (Exception eX)
            {
                ManifestEntry.LoggingHelper.LogErr("Enum.Parse for the Category enum threw an exception : " + eX.ToString());
                return Category.UNDEFINED;
            }

        }

        /// <summary>
        /// Retrieves all category types and returns them in a list structure.
        /// </summary>
        /// <returns></returns>
        public static List<Category> GetAllCategoryTypes()
        {
            string[] enumValueStrings = Enum.GetNames(typeof(Category));

            List<Category> enumValues = new List<Category>(enumValueStrings.Length);

            Category catValue;

            foreach (string catValueStr in enumValueStrings)
            {
                catValue = GetCategoryType(catValueStr);

                if (!enumValues.Contains(catValue))
                {
                    enumValues.Add(catValue);
                }
            }

            return enumValues;

        }

        /// <summary>
        /// Returns a hash code built from the member values compared by Equals.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = Category.GetHashCode();
                hash = hash * 31 + InstallMechanism.GetHashCode();
                hash = hash * 31 + (InstallMediaName == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(InstallMediaName));
                hash = hash * 31 + RetainOnUpgrade.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Compares this entry with another object of the same type by its member values.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // short-circuit the case where we are comparing the same class instances
            if (base.Equals(obj))
            {
                return true;
            }

            return MemberValuesAreEqual((ManifestEntry)obj);
        }

        /// <summary>
        /// Typed Equals method to be used in cases where we want to do a quicker equality comparison.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public bool Equals(ManifestEntry entry)
        {
            if (entry == null)
            {
                return false;
            }

            // short-circuit the case where we are comparing the same class instances
            if (object.ReferenceEquals(entry, this))
            {
                return true;
            }

            return MemberValuesAreEqual(entry);
        }

        /// <summary>
        /// A common member function for evaluating the exact equality of a number of member values between
        /// an object supplied in the argument as opposed to the "this" reference.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        private bool MemberValuesAreEqual(ManifestEntry entry)
        {
                return (entry.ISoftwareID.Equals(this.ISoftwareID) &&
                        (entry.Category == this.Category)          &&
                        (entry.InstallMechanism == this.InstallMechanism) &&
                        (String.Compare(entry.InstallMediaName, InstallMediaName, true) == 0) &&
                        (entry.RetainOnUpgrade == RetainOnUpgrade));
        }

        /// <summary>
        /// A private property designed to return the logging helper object for use within this class.
        /// </summary>
        private static LoggingHelper LoggingHelper
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(SoftwareManifestManager.LoggingSourceNameConst);
                }

                return mLog;

            }
        }

        /// <summary>
        /// A public property designed to return the entry's device history log string, made up of the
        /// category and the software ID's device history log string.
        /// </summary>
        public string DevHistoryLogString
        {
            get
            {
                StringBuilder swidDevStrBldr = new StringBuilder();
                swidDevStrBldr.AppendFormat("Category={0},{1}", Category.ToString(), ISoftwareID.DevHistoryLogString);

                return swidDevStrBldr.ToString();
            }
        }

    }
}
