using System.Collections;

namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>
    /// One group of the tree a grouping algorithm makes: its sub-groups and its sources (implemented by GenericGroup).
    /// </summary>
    public interface IGroupInfo
    {
        /// <summary>The group's name (e.g. a folder, or a year, month or day).</summary>
        string Name { get; }

        /// <summary>The group above this one; null for the root.</summary>
        IGroupInfo Parent { get; }

        /// <summary>How many groups this one holds.</summary>
        int NumberOfSubGroups { get; }

        /// <summary>The groups this one holds (IGroupInfo).</summary>
        ArrayList SubGroups { get; }

        /// <summary>How many sources this group holds.</summary>
        int NumberOfSources { get; }

        /// <summary>The sources of this group (ISource).</summary>
        ArrayList SourceList { get; }

        /// <summary>The source at <paramref name="index"/>.</summary>
        ISource this[int index] { get; }

        /// <summary>An object the client hangs on the group.</summary>
        object ClientObj { get; set; }

        /// <summary>An attribute the screens hang on the group; null when it was never set.</summary>
        object GetTrampAttribute(string name);

        /// <summary>Sets an attribute of the group.</summary>
        void SetTrampAttribute(string name, object val);

        /// <summary>Empties the group and all groups below it.</summary>
        void Clear();
    }
}
