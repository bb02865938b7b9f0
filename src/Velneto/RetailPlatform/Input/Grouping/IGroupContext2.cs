using System.Collections;
using Velneto.RetailPlatform.Device.IPR;

namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>
    /// The sources a capture device found, and the groups they fall into (implemented by GroupContext): it finds the
    /// files under a search root, makes their sources, sorts and groups them, and takes sources an IPR device adds.
    /// </summary>
    public interface IGroupContext2
    {
        /// <summary>Empties the context for reuse.</summary>
        void Clear();

        /// <summary>Folder names left out when searching.</summary>
        ArrayList ExclusionFilterList { get; set; }

        /// <summary>The file extensions searched for.</summary>
        ArrayList ExtensionsList { get; set; }

        /// <summary>The medium the sources are read from.</summary>
        IInputMedia Media { get; set; }

        /// <summary>The folder searched.</summary>
        string SearchRoot { get; set; }

        /// <summary>The configuration key that maps file extensions to source types.</summary>
        string FileExtensionsMappingsKey { get; set; }

        /// <summary>How many of the sources are pictures.</summary>
        int TotalNumberOfImages { get; }

        /// <summary>How many sources there are.</summary>
        int TotalNumberOfSources { get; }

        /// <summary>How many groups hold at least one source.</summary>
        int TotalNumberOfGroupsWithSources { get; }

        /// <summary>The sources found (ISource).</summary>
        ArrayList SourceList { get; }

        /// <summary>Raised as finding the sources starts, progresses, fails and completes.</summary>
        event FindSourcesEventHandler FindSourcesEvent;

        /// <summary>The source at <paramref name="index"/>.</summary>
        ISource this[int index] { get; }

        /// <summary>The root of the groups by folder.</summary>
        IGroupInfo RootGroup { get; }

        /// <summary>Starts finding the sources under SearchRoot on a thread.</summary>
        bool FindSources();

        /// <summary>Adds the source of one file; returns its index, -1 when it was not added.</summary>
        int AddFile(string fName);

        /// <summary>Sorts the sources by name and groups them again.</summary>
        void ReOrganize();

        /// <summary>Sorts the sources by date and groups them again.</summary>
        void ReOrganizeByDate();

        /// <summary>Sorts the sources newest first and groups them again.</summary>
        void ReOrganizeByReverseDate();

        /// <summary>The name of the device the context belongs to.</summary>
        string DeviceName { get; set; }

        /// <summary>Adds a source an IPR device found; returns its index.</summary>
        int AddIPRSource(IIPRSource source, IPRItemType itemType);
    }
}
