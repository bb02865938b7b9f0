/*
 * Manages named input source collections: creating and deleting them, adding capture sources under
 * a collection and workflow name, listing or purging them, and copying their files. Collections
 * are addressed by their name string in every call except the ArrayList overload of
 * CopyInputSourceFiles.
 */
using System.Collections;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;


namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface IInputSourceMgmt
    /// </summary>
    public interface IInputSourceMgmt
    {
        event CopyInputSourceFilesEventHandler OnCopyInputSourceFilesEvent;
        void CreateInputSourceCollection(string sourceCollectionName, bool reuseAllowed, bool purgeAllowed, IDevice captureDevice);
        void DeleteInputSourceCollection(string sourceCollectionName);
        string[] EnumInputSourceCollections();
        IInputSourceCollection GetInputSourceCollection(string sourceCollectionName);
        void AddSources(ISource[] sourcesArray, string sourceCollection, string workflowName);
        void DeleteSource(IInputSource sourceToDelete, string sourceCollectionName);
        InputSourceFilter InputTypesFilter { get; set; }
        int NumberOfSources(string sourceCollectionName);
        IInputSource[] GetSources(string sourceCollectionName);
        void PurgeInputSources(string sourceCollectionName);
        int NumberOfFilesToCopy(string sourceCollectionName);
        void CopyInputSourceFiles(string sourceCollectionName);
        void CopyInputSourceFiles(ArrayList collectionsToCopy);
        /// <summary>
        /// Returns the sources for a client to copy one at a time; pass that array and an index to
        /// CopySingleInputSourceFile, whose result has the same CopyInputSourceFilesEventArgs type
        /// the copy event carries.
        /// </summary>
        ISource[] PrepareForClientDrivenInputSourceFileCopy(string sourceCollectionName);
        CopyInputSourceFilesEventArgs CopySingleInputSourceFile(ISource[] sources, int index);
        void SetupToCopyFileForSource(IInputSource inputSource);
		IDevice GetSourceCollectionCaptureDevice(string sourceCollectionName);
		bool BackgroundFileCopyingActive { get; set; }

    }
}
