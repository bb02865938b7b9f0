using System;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// The ISoftwareID of a manifest entry: its title, and its version as a string, a decimal or a date
    /// (the type of the Version value given is its VersionType), with a free version string beside it.
    /// </summary>
    public class SoftwareID : ISoftwareID
    {
        public SoftwareID(string title)
        {
            Title = title;
        }

        public string Title { get; set; }

        private object mVersion;
        public object Version
        {
            get { return mVersion; }
            set { mVersion = value; }
        }

        public VersionType VersionType
        {
            get
            {
                if (mVersion is string)
                    return VersionType.String;
                if (mVersion is decimal)
                    return VersionType.Decimal;
                if (mVersion is DateTime)
                    return VersionType.DateTime;
                return VersionType.NA;
            }
        }

        public string VersionStr { get; set; }

        public string DisplayNameOverride { get; set; }

        public string Classification { get; set; }

        /// <summary>The override when one is set, else the title.</summary>
        public string DisplayableName
        {
            get { return String.IsNullOrEmpty(DisplayNameOverride) ? Title : DisplayNameOverride; }
        }

        public string DevHistoryLogString
        {
            get { return String.Format("Title={0},Version={1},VersionStr={2}", Title, mVersion, VersionStr); }
        }

        /// <summary>
        /// 0 when both name the same title and version; else the order of their versions (through the
        /// version strings when the versions are of different types or missing).
        /// </summary>
        public int Compare(ISoftwareID a, ISoftwareID b)
        {
            int result = String.Compare(a.Title, b.Title, StringComparison.OrdinalIgnoreCase);
            if (result != 0)
                return result;
            if (a.Version != null && b.Version != null && a.VersionType == b.VersionType)
                result = ((IComparable)a.Version).CompareTo(b.Version);
            else if ((a.Version == null) != (b.Version == null))
                result = (a.Version == null) ? -1 : 1;
            if (result != 0)
                return result;
            return String.Compare(a.VersionStr, b.VersionStr, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            ISoftwareID other = obj as ISoftwareID;
            return other != null && Compare(this, other) == 0;
        }

        public override int GetHashCode()
        {
            return (Title ?? "").ToLowerInvariant().GetHashCode();
        }
    }
}
