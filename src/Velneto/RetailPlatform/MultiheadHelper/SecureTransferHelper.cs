/*
 * Moves an order's customer asset files between a KPK satellite and its host. Files are encrypted
 * on export and decrypted on import. The class also encrypts or decrypts single scan data files
 * and rewrites path settings in the pathaccessor XML. On export, an exclusion list flags each
 * asset file 0 (passed as is) or 1 (encrypted) by extension, a manifest maps each source path to
 * its destination, two worker threads drain a shared queue of encryption jobs, and the written
 * paths are recorded on the order's first product. On import, the host reads the same manifest and
 * exclusion list over the slot's share, copies flag-0 files and queues flag-1 lines for two
 * decrypting threads that restore each file to its original path. Queues, locks, stop and failure
 * flags and the reference list are instance fields reset at the start of each run, and both sides
 * derive the AES key and IV the same way so the host can read what the KPK wrote.
 */
using Velneto.RetailPlatform.Network;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using System.Linq;
using System.Security;
using System.Security.Cryptography;

namespace Velneto.RetailPlatform.MultiheadHelper
{
    /// <summary>
    /// This class is responsible for copying the files from APEX to Node and from Node to APEX for KPK machines
    /// </summary>
    public class SecureTransferHelper : ISecureTransferHelper, ISecureTransferHostHelper, ISecureScanDataTransferSupport
    {
        /// <summary>
        /// Config section name; with the two keys below it is read through Config.Cfg by the
        /// SecureFileTransfer and ExportExclusionList getters.
        /// </summary>
        private static string _CFG_FILE_NAME = "Multihead";
        private static string _CFG_SECURE_FILE_TRANSFER_VALUE = "SecureFileTransfer";
        private static string _CFG_EXPORT_EXCLUSION_LIST = "ExportExclusionList";

        /// <summary>
        /// Fixed location of the path accessor XML; each of the three Change...Paths methods loads
        /// this file, edits two Path entries and saves it back in place.
        /// </summary>
        private static string pathaccessorpath = @"E:\ZALSALIO\config\pathaccessor.xml";
        /// <summary>
        /// Export root below a drive or share: prefixed with E: for local cleanup in
        /// CleanUpKPKResources, and with \\slot for the per-order export folder reached over the
        /// network.
        /// </summary>
        private static string OUTPUT_FILE_PATH = "\\CustomerAssets\\Export";

        /// <summary>
        /// Salt passed with AES_PASSWORD to PasswordDeriveBytes; encryption and decryption must use
        /// the same salt and password, otherwise the derived key and IV differ and decryption
        /// fails.
        /// </summary>
        private byte[] _aesSalt = new byte[] { 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Name of the per-order manifest inside the export folder; each line is a source path, a
        /// comma, then a destination path.
        /// </summary>
        private static string MANIFEST_FILE_NAME = "EncryptedFilesManifest.txt";
        /// <summary>
        /// Extensions that ExportScanData gives to the scan manifest and the encrypted scan file,
        /// both placed in the caller's output folder next to each other.
        /// </summary>
        private static string SCAN_DATA_MANIFEST_FILE_EXTENSION = ".scm";
        private static string ENCRYPTED_SCAN_DATA_FILE_EXTENSION = ".enc";
        /// <summary>
        /// Per-order exclusion list file, written by CreateExportList and read by both export and
        /// import; each line is a path, a comma and a flag of 0 or 1.
        /// </summary>
        private static string EXPORT_EXCLUSION_LIST_FILE_NAME = "\\exportExclusionList.txt";
        private static string AES_PASSWORD = "<AES_PASSWORD>";

        /// <summary>
        /// Work queues of manifest lines for the export and import worker threads; each is created
        /// at the start of a run and set to null when the run ends.
        /// </summary>
        protected ConcurrentQueue<string> _fileStack;
        protected ConcurrentQueue<string> _importFileStack;
        /// <summary>
        /// Export and import each have their own lock, queue, stop flag and failure flag, so the
        /// two processes never share work items.
        /// </summary>
        protected object _lockObject = new object();
        protected object _importLockObject = new object();
        /// <summary>
        /// Stop flags polled by the worker loops; a worker checks its flag only between items, so a
        /// file in progress is finished before the thread exits.
        /// </summary>
        protected bool _cancelFileThread = false;
        protected bool _importCancelFileThread = false;
        /// <summary>
        /// Set by any worker whose file fails and checked only after all workers have joined, so
        /// one failed file fails the whole run.
        /// </summary>
        private volatile bool _exportFileFailed = false;
        private volatile bool _importFileFailed = false;

        /// <summary>
        /// private
        /// </summary>
        private List<string> _extFileRefs = new List<string>();
        private LoggingHelper _logger;


        public SecureTransferHelper()
        {
            _logger = new LoggingHelper("SecureTransferHelper");
        }

        /// <summary>
        /// property that returns whether or not we enable the secure transfer of files (for host (apex) or slave (kpk))
        /// </summary>
        public bool IsSecureTransferEnabledOnKPK
        {
            // True when this machine is either a satellite or a host and the SecureFileTransfer
            // setting is on; every other role returns false.
            get
            {
                if (MultiheadHelper.IsSatellite || MultiheadHelper.IsHost)
                {
                    _logger.LogInfo("We are a satellite to an apex with value for encryption being:" + SecureFileTransfer);
                    return SecureFileTransfer;
                }
                else
                {
                    _logger.LogWarn("Not a satellite!");
                    return false;
                }
            }
        }

        /// <summary>
        /// Called on the KPK to encrypt the files from customerassets
        /// </summary>
        /// <param name="boId">the bo id. </param>
        /// <returns></returns>
        public bool ExportSecureTransferFiles(int boId)
        {
            try
            {
                // IsExportRequired returns false only when an earlier export for this order is
                // complete and still matches the current asset files; then nothing is redone and
                // the method still returns true. When it decides to redo the export, it deletes
                // the stale export folder first.
                if (IsExportRequired(boId))
                {
                    DateTime timeBeforeExport = DateTime.Now;
                    // Reset per-run state, since _extFileRefs and the failure flag are instance
                    // fields that would otherwise carry values over from the previous order.
                    _extFileRefs.Clear();
                    _exportFileFailed = false;

                    // Writes the exclusion list that the loop below reads back, so it has to run
                    // before the manifest is built.
                    CreateExportList(boId);
                    _fileStack = new ConcurrentQueue<string>();
                    // The counter advances for every exclusion list line, including flag-0 lines,
                    // so encrypted file names can skip numbers; the third line becomes 00003 even
                    // if lines one and two were not encrypted.
                    int counter = 1;

                    lock (_lockObject)
                    {
                        // ManifestPathBuilder and ExportPathBuilder both create the export folder
                        // when it is missing, so the writer can open the manifest even on a first
                        // export.
                        using (StreamWriter sw = new StreamWriter(ManifestPathBuilder(boId)))
                        {
                            using (StreamReader sr = new StreamReader(ExportPathBuilder(boId) + EXPORT_EXCLUSION_LIST_FILE_NAME))
                            {
                                string line;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    // Split at the last comma so source paths that contain commas
                                    // stay whole: for E:\a,b\c.jpg,1 the path is E:\a,b\c.jpg and
                                    // the flag is 1. A line without any comma makes Substring
                                    // throw, which fails the export through the outer catch.
                                    string[] parts = new string[] { line.Substring(0, line.LastIndexOf(',')), line.Substring(line.LastIndexOf(',') + 1) };

                                    // part[1] is either 0 = don't encrypt and copy file over  or 1 = encrypt file
                                    if (Convert.ToInt32(parts[1]) == 0)
                                    {
                                        // Flag-0 files are not copied here; the manifest only
                                        // records the same file addressed through the slot's
                                        // share, and the host copies it from there during import.
                                        sw.WriteLine(parts[0] + "," + ExportAsIsBuilder(parts[0], boId));
                                    }
                                    else
                                    {
                                        // Encrypted files get a numbered name in the export
                                        // folder: for order 42 on slot KPK2 and counter 3 this is
                                        // \\KPK2\CustomerAssets\Export\Order_42\00003.
                                        StringBuilder scrambleOutputFile = new StringBuilder();
                                        scrambleOutputFile.Append(ExportPathBuilder(boId));
                                        scrambleOutputFile.Append(counter.ToString("00000"));
                                        sw.WriteLine(parts[0] + "," + scrambleOutputFile.ToString());
                                        // The same source,destination pair goes to the manifest,
                                        // the work queue and the reference list, so all three stay
                                        // in step.
                                        _fileStack.Enqueue(parts[0] + "," + scrambleOutputFile.ToString());
                                        _extFileRefs.Add(scrambleOutputFile.ToString());
                                    }
                                    counter++;
                                }
                            }
                        }
                    }

                    // Clear the stop flag before starting the workers; a flag still set from the
                    // previous run would make them exit at once.
                    _cancelFileThread = false;
                    List<Thread> fileThreadList = new List<Thread>();

                    // Start the thread pool
                    for (int index = 0; index < 2; ++index)
                    {
                        // Two workers drain the queue in parallel, each encrypting whole files,
                        // taking the next line from _fileStack under _lockObject.
                        Thread fileThread = new Thread(new ThreadStart(FileExportThread));
                        fileThread.Name = "File thread" + (index).ToString();
                        // Background threads do not keep the process alive if it shuts down during
                        // a run.
                        fileThread.IsBackground = true;
                        fileThread.SetApartmentState(ApartmentState.STA);
                        fileThread.Priority = ThreadPriority.Normal;
                        fileThreadList.Add(fileThread);
                        fileThread.Start();
                    }
                    // Poll every 500 ms until the queue is empty. An empty queue only means every
                    // item was taken, not that every file is written, which is why the Join below
                    // follows.
                    while (_fileStack.Count > 0)
                    {
                        Thread.Sleep(500);
                    }

                    // Raise the stop flag, then wait for each worker to finish its current file
                    // and leave its loop.
                    _cancelFileThread = true;
                    foreach (Thread exportThread in fileThreadList)
                    {
                        exportThread.Join();
                    }
                    // StopFileThread joins again with a timeout and aborts any thread still alive;
                    // after the unbounded Join above, every thread has already ended.
                    StopFileThread(fileThreadList);
                    // Throwing here sends a failed file to the catch, which returns false and
                    // skips AddToFileRefTable.
                    if (_exportFileFailed)
                    {
                        throw new IOException("One or more export files could not be encrypted");
                    }
                    fileThreadList.Clear();
                    _fileStack = null;
                    // Reached only when every queued file was encrypted; it stores the written
                    // paths on the order.
                    AddToFileRefTable(boId);

                    TimeSpan executionTime = DateTime.Now - timeBeforeExport;
                    _logger.LogInfo("Time it took to do export for encrypted files: " + executionTime.TotalMilliseconds);
                }
            }
            catch (Exception e)
            {
                // Any failure ends here, from reading the exclusion list to a worker error, and
                // the caller only sees false.
                _logger.LogErr("Error exporting and encrypting files " + e.Message);
                return false;
            }
            finally
            {
                // Drop the queue on every exit path so no ended run keeps lines it did not
                // process.
                _fileStack = null;
            }
            return true;
        }

        /// <summary>
        /// after send to host, this is called on KPK to delete the order specific file directories that are stored in the KPK's customer assets folder
        /// </summary>
        ///<param name="boID">the order being processed</param>
        /// <returns>success/fail</returns>
        public bool CleanUpKPKSecureTransferFiles(int boID)
        {
            try
            {
                _logger.LogInfo("Clean up KPK files directory path : " + ExportDirectoryPathBuilder(boID));
                // Deletes the whole export folder for the order, with its contents, over the
                // slot's share; a folder that does not exist makes Delete throw, and the method
                // returns false.
                Directory.Delete(ExportDirectoryPathBuilder(boID), true);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception on cleanup KPK {0}", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// called after export to all nodes is done. This removes empty output folders and directories.
        /// </summary>
        public bool CleanUpKPKResources()
        {
            try
            {
                // Starts at the local export root on drive E; only empty subfolders under it are
                // removed, never the root itself or any folder still holding files.
                processDirectory(@"E:" + OUTPUT_FILE_PATH);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception on cleanup KPK {0}", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method that return whether or not we should be enabled on the host (neces config value for enable and the manifest on the KPK).
        /// </summary>
        /// <returns></returns>
        public bool IsSecureTranferEnabledOnHost(int boID)
        {
            // Host or DPS machines only. With the setting on, the answer is whether the KPK's
            // manifest for this order exists, meaning an export ran for it. Building the manifest
            // path also creates the export folder if it is missing.
            if (MultiheadHelper.IsHost || MultiheadHelper.IsDPS)
            {
                if (SecureFileTransfer)
                {
                    _logger.LogInfo("it is a host or APEX with value for enabled: {0}", File.Exists(ManifestPathBuilder(boID)));

                    return File.Exists(ManifestPathBuilder(boID));
                }
                else
                {
                    // With the setting off, this branch falls through, and the role warning below
                    // is logged as well.
                    _logger.LogInfo("Multihead.xml has value {0} for SecureFileTransfer so we are not enabled", SecureFileTransfer);
                }
            }
            _logger.LogWarn("Not host or APEX");
            return false;
        }

        /// <summary>
        /// Import the files from the output directory of the KPK onto the host
        /// </summary>
        /// <param name="boId">the boid</param>
        /// <returns></returns>
        public bool ImportSecureTransferFiles(int boId)
        {
            // The import queue is created before the try, so the workers always start with a fresh
            // queue and the finally block always has one to clear.
            DateTime timeBeforeImport = DateTime.Now;
            _importFileStack = new ConcurrentQueue<string>();

            try
            {
                lock (_importLockObject)
                {
                    // The manifest is read from the KPK's export folder over the slot's share, at
                    // the same path the export wrote it to.
                    using (StreamReader sr = new StreamReader(ManifestPathBuilder(boId)))
                    {
                        string manifestLine;
                        while ((manifestLine = sr.ReadLine()) != null)
                        {
                            // each manifest line has the form:
                            // abs/path/from/kpk/file,rel/path/to/file

                            using (StreamReader exclusionListReader = new StreamReader(ExportPathBuilder(boId) + EXPORT_EXCLUSION_LIST_FILE_NAME))
                            {
                                // For each manifest line the whole exclusion list is reread from
                                // the start until its first matching entry. Lines with no matching
                                // entry, or with a flag other than 0 or 1, are skipped; a flag
                                // that is not a number makes Convert.ToInt32 throw and fails the
                                // import.
                                string exclusionListLine;
                                while ((exclusionListLine = exclusionListReader.ReadLine()) != null)
                                {
                                    string[] exclusionListParts = new string[] { exclusionListLine.Substring(0, exclusionListLine.LastIndexOf(',')), exclusionListLine.Substring(exclusionListLine.LastIndexOf(',') + 1) };
                                    // If the manifest line begins with the exclusion path and a
                                    // comma, the destination is everything after that prefix,
                                    // which keeps paths with commas intact. Otherwise Split is
                                    // used, and parts[0] can match only comma-free paths.
                                    string[] manifestParts = manifestLine.StartsWith(exclusionListParts[0] + ",") ? new string[] { exclusionListParts[0], manifestLine.Substring(exclusionListParts[0].Length + 1) } : manifestLine.Split(',');

                                    // if manifest matches up exclusion list and excluded flag is 0 (not encrypted) then just copy over
                                    if (manifestParts[0].Equals(exclusionListParts[0]) && Convert.ToInt32(exclusionListParts[1]) == 0)
                                    {
                                        // The copy source is the share path from the manifest and
                                        // the target is the original KPK path, so the file lands
                                        // at the same absolute path on the host. A copy error is
                                        // logged inside CopyFileToHost and the import goes on with
                                        // the next line.
                                        CopyFileToHost(manifestParts[1], manifestParts[0]);
                                        break;
                                    }
                                    // if manifest matches up exclusion list and excluded flag is 1 (encrypt) then add full manifest line to queue
                                    else if (manifestParts[0].Equals(exclusionListParts[0]) && Convert.ToInt32(exclusionListParts[1]) == 1)
                                    {
                                        // The whole line is queued; FileImportThread splits it at
                                        // the last comma and decrypts the numbered file back into
                                        // the original path.
                                        _importFileStack.Enqueue(manifestLine);
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }

                // Reset both flags before the workers start, so a stop request or failure left
                // from a previous run has no effect.
                _importCancelFileThread = false;
                _importFileFailed = false;
                List<Thread> importThreadList = new List<Thread>();

                // Start the thread pool
                for (int index = 0; index < 2; ++index)
                {
                    // Two import workers, started the same way as on export but working on their
                    // own queue, lock and flags.
                    Thread fileThread = new Thread(new ThreadStart(FileImportThread));
                    fileThread.Name = "File thread" + (index).ToString();
                    fileThread.IsBackground = true;
                    fileThread.SetApartmentState(ApartmentState.STA);
                    fileThread.Priority = ThreadPriority.Normal;
                    importThreadList.Add(fileThread);
                    fileThread.Start();
                }
                // Wait until every queued line has been taken; the Join below then waits for the
                // last files to be written.
                while (_importFileStack.Count > 0)
                {
                    Thread.Sleep(500);
                }

                _importCancelFileThread = true;
                foreach (Thread importThread in importThreadList)
                {
                    importThread.Join();
                }
                StopFileThread(importThreadList);
                // One failed decryption fails the whole import; files that were already decrypted
                // stay where they were written.
                if (_importFileFailed)
                {
                    throw new IOException("One or more imported files could not be decrypted");
                }
                importThreadList.Clear();
                _importFileStack = null;

                TimeSpan executionTime = DateTime.Now - timeBeforeImport;
                _logger.LogInfo("Time it took to do import for encrypted files: " + executionTime.TotalMilliseconds);
            }
            catch (Exception e)
            {
                // Errors in reading the manifest or exclusion list, a bad flag value, or a failed
                // decryption all end here with false.
                _logger.LogErr("Error on import Method Exception = {0}", e);
                return false;
            }
            finally
            {
                _importFileStack = null;
            }
            return true;
        }

        /// <summary>
        /// this method will clean up the directories created on the host in the customer-assets folder
        /// </summary>
        /// <param name="boID"></param>
        /// <returns></returns>
        public bool CleanUpHostSecureTransferFiles(int boID)
        {
            try
            {
                _logger.LogInfo("Clean up Host files directory path : " + CustomerAssetsOrderPathBuilder(boID));
                // Removes the order's folder under the qualified customer-assets root, with all
                // its contents; a folder that does not exist makes Delete throw, and the method
                // returns false.
                Directory.Delete(CustomerAssetsOrderPathBuilder(boID), true);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception on cleanup APEX {0}", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites the pathaccessor file so customer assets are local and embedded profiles are saved over UNC.
        /// </summary>
        public void ChangeUNCPathForEncryptionOn()
        {
            // Customer assets point to the local system base, while embedded-profile saves go
            // through the machine's own share; the brace tokens stay in the file as written.
            XmlDocument pathAccessor = new XmlDocument();
            pathAccessor.Load(pathaccessorpath);
            XmlNodeList paths = pathAccessor.SelectNodes("//configuration/Path");
            foreach (XmlNode node in paths)
            {
                // Every Path element must carry a Name attribute; one without it makes this lookup
                // throw before anything is saved.
                if (node.Attributes["Name"].Value.Equals("customer-assets-root"))
                {
                    node.InnerText = "{system-base-root}\\CustomerAssets";
                }
                else if (node.Attributes["Name"].Value.Equals("embedded-profiles-root-save"))
                {
                    node.InnerText = "\\\\{system-name}\\CustomerAssets\\EmbeddedProfiles";
                }
            }
            // Saving overwrites the file in place; Path elements with other names keep their
            // values.
            pathAccessor.Save(pathaccessorpath);
        }

        /// <summary>
        /// Rewrites the pathaccessor file so customer assets are reached over UNC.
        /// </summary>
        public void ChangeUNCPathForEncryptionOff()
        {
            // Reverse of the encryption-on layout: customer assets are reached through the
            // machine's share, and embedded-profile saves sit under whatever customer-assets-root
            // resolves to.
            XmlDocument pathAccessor = new XmlDocument();
            pathAccessor.Load(pathaccessorpath);
            XmlNodeList paths = pathAccessor.SelectNodes("//configuration/Path");
            foreach (XmlNode node in paths)
            {
                if (node.Attributes["Name"].Value.Equals("customer-assets-root"))
                {
                    node.InnerText = "\\\\{system-name}\\CustomerAssets";
                }
                else if (node.Attributes["Name"].Value.Equals("embedded-profiles-root-save"))
                {
                    node.InnerText = "{customer-assets-root}\\EmbeddedProfiles";
                }
            }
            pathAccessor.Save(pathaccessorpath);
        }

        /// <summary>
        /// Rewrites the pathaccessor file so customer assets and embedded profiles use local paths.
        /// </summary>
        public void ChangeLocalPathsForEncryption()
        {
            // Both entries become local: customer assets under the system base, and
            // embedded-profile saves under customer-assets-root, which now names that local
            // folder.
            XmlDocument pathAccessor = new XmlDocument();
            pathAccessor.Load(pathaccessorpath);
            XmlNodeList paths = pathAccessor.SelectNodes("//configuration/Path");
            foreach (XmlNode node in paths)
            {
                if (node.Attributes["Name"].Value.Equals("customer-assets-root"))
                {
                    node.InnerText = "{system-base-root}\\CustomerAssets";
                }

                else if (node.Attributes["Name"].Value.Equals("embedded-profiles-root-save"))
                {
                    node.InnerText = "{customer-assets-root}\\EmbeddedProfiles";
                }
            }
            pathAccessor.Save(pathaccessorpath);
        }

        /// <summary>
        /// Take the plain text scandata file specified in "pathToScanDataFileToEncrypt" and do the following:
        /// 1) encrypt the file, writing the encrypted scan data file to outputPath
        /// 2) create a manifest file that contains the path to the plain text file and encrypted scan data file, path specfied
        /// by the outParam "scanDataManifestFilePath"
        /// 3) delete the plain text file
        /// </summary>
        /// <param name="pathToScanDataFileToEncrypt">full path to the plain text scan data file to encrypt</param>
        /// <param name="outputPath">full output path of the encrypted scan data file</param>
        /// <param name="scanDataManifestFilePath">outParam that contains the full path of the scan manifest file</param>
        /// <returns>success/fail</returns>
        public bool ExportScanData(string pathToScanDataFileToEncrypt, string outputPath, out string scanDataManifestFilePath)
        {
            // On an exception the out path is reset to null. When encryption only returns false,
            // the out path still holds the planned manifest name, although no manifest was
            // written.
            bool retVal = true;
            scanDataManifestFilePath = null;

            try
            {
                string scanDataFileToEncrypt = Path.GetFileName(pathToScanDataFileToEncrypt);

                // Example: for D:\scan\job7.dat and output F:\out, the manifest is F:\out\job7.scm
                // and the encrypted file is F:\out\job7.enc, so both keep the scan file's base
                // name.
                scanDataManifestFilePath = ScanDataManifestPathBuilder(outputPath, scanDataFileToEncrypt);

                string fullEncryptedFilePath = Path.Combine(outputPath, scanDataFileToEncrypt);
                fullEncryptedFilePath = Path.ChangeExtension(fullEncryptedFilePath, ENCRYPTED_SCAN_DATA_FILE_EXTENSION);

                _logger.LogInfo("ExportScanData: encrypting data in file {0}, writing encrypted data to file {1}", pathToScanDataFileToEncrypt, fullEncryptedFilePath);

                // The whole file is encrypted in memory and written in one step; if that fails, no
                // manifest is written and the plaintext file is kept.
                retVal = this.EncryptFileUsingAes(pathToScanDataFileToEncrypt, fullEncryptedFilePath);
                if (retVal)
                {
                    // only need to create this export list file
                    // if we successfully encrypt the scan data file
                    using (StreamWriter sw = new StreamWriter(scanDataManifestFilePath))
                    {
                        // One line holds the plaintext path, a comma and the encrypted path;
                        // ImportScanData splits it on the comma and decrypts back into the first
                        // path.
                        sw.WriteLine(pathToScanDataFileToEncrypt + "," + fullEncryptedFilePath);
                    }

                    // Delete the plaintext scan data file
                    File.Delete(pathToScanDataFileToEncrypt);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("ExportScanData: Exception during processing, exception = {0}", e);
                scanDataManifestFilePath = null;
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Take the scan data manifest file in the specified path and do the following:
        /// 1) gets the decrypted file name and encrypted file name from the manifest file
        /// 2) decrypt the encrypted scan data file, writing the plaintext scan data file to the decrypted file name
        /// 3) delete the encrypted scan data file
        /// 4) delete the scan data manifest file
        /// </summary>
        /// <param name="scanDataManifestFilePath">full path of the scan data manifest file used to store the encrypted and plain text filenames</param>
        /// <param name="importedScanDataFilePath">outParam the final imported scan data file name</param>
        /// <returns>success/fail</returns>
        public bool ImportScanData(string scanDataManifestFilePath, out string importedScanDataFilePath)
        {
            bool retVal = true;
            importedScanDataFilePath = null;

            try
            {
                // Counts manifest lines; one is normal, and more than one is logged as a warning
                // after the loop.
                int counter = 0;

                using (StreamReader sr = new StreamReader(scanDataManifestFilePath))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Split on every comma, so the first two fields must be the plaintext path
                        // and the encrypted path.
                        string[] parts = line.Split(',');
                        // Decrypt into the original plaintext path, creating its folder if needed;
                        // a failure throws, so the encrypted file and the manifest are both kept.
                        if (!this.DecryptFileUsingAes(parts[1], parts[0]))
                        {
                            throw new IOException("Scan data file could not be decrypted: " + parts[1]);
                        }
                        // With several lines, the out value ends up holding the last path that was
                        // decrypted.
                        importedScanDataFilePath = parts[0];

                        // Delete the encrypted scan data file
                        File.Delete(parts[1]);
                        ++counter;
                    }
                }

                if (counter > 1)
                {
                    _logger.LogWarn("ImportScanData: processed {0} lines in the scan manifest file with name {1}", counter, scanDataManifestFilePath);
                }

                // Remove the Scan Data manifest file
                File.Delete(scanDataManifestFilePath);
            }
            catch (Exception e)
            {
                // On any failure the manifest stays on disk; the out value may already hold a path
                // that was decrypted before the failure.
                _logger.LogErr("ExportScanData: Exception during processing, exception = {0}", e);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// getter that returns whether or not we're actually doing encryption
        /// </summary>
        public bool SecureFileTransfer
        {
            get
            {
                return Config.Cfg.GetBool(_CFG_FILE_NAME, _CFG_SECURE_FILE_TRANSFER_VALUE);
            }
        }

        /// <summary>
        /// getter that returns the file type/extensions that aren't to be encrypted
        /// </summary>
        private string ExportExclusionList
        {
            get
            {
                // Comma-separated extensions are compared with FileInfo.Extension, so each entry
                // needs its leading dot, as in .xml; the comparison is case sensitive, and spaces
                // around commas prevent a match.
                return Config.Cfg.GetString(_CFG_FILE_NAME, _CFG_EXPORT_EXCLUSION_LIST);
            }
        }

        /// <summary>
        /// after the KPK has sent the files to the Host, this method is called to save the export file paths in the order table
        /// helps  with archive, delete, restore scenarios of the apex
        /// </summary>
        /// <param name="boID">the orderId</param>
        private void AddToFileRefTable(int boID)
        {
            // The exclusion list and the manifest are stored along with the encrypted files, so
            // every file the export created is referenced.
            _extFileRefs.Add(ExportPathBuilder(boID) + EXPORT_EXCLUSION_LIST_FILE_NAME);
            _extFileRefs.Add(ManifestPathBuilder(boID));
            try
            {
                IBOFactory factory = new BOFactory();

                // Loads the order and its product collection; the references are attached only to
                // the first product.
                IRow odr = (IRow)factory.GetBO("Order", boID);
                IRowCollection prodCollection = (IRowCollection)odr.GetChild("ProductCollection", true);
                IRow product = ((IRowCollectionBase)prodCollection)[0];

                if (product != null)
                {
                    IRowCollection fileExtRef = (IRowCollection)product.GetChild("ExternalFileRefCollection", true);
                    foreach (string fileExtension in _extFileRefs)
                    {
                        // Null or empty entries are skipped rather than stored as blank rows.
                        if (fileExtension != null && fileExtension.Length > 0)
                        {
                            IRow newFileExt = fileExtRef.AddRow();
                            newFileExt["FullFileName"] = fileExtension;
                        }
                    }

                    ((IBusinessObj)fileExtRef).Update(true);
                }
                else
                {
                    _logger.LogErr("No products in the order were found while trying to add files to external ref table");
                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the export still returns true even when
                // no references were stored.
                _logger.LogErr("error adding to file ref table: {0}", e);
            }
        }

        /// <summary>
        /// Key and IV both come from the UTF-16 bytes of the password; any exception, including one
        /// from a key or IV size that Rijndael rejects, is logged and returns false.
        /// </summary>
        private bool EncryptFileUsingRijndael(string inputFile, string outputFile, string password)
        {
            bool retVal = true;

            FileStream originalFile = null;
            CryptoStream cryptostream = null;
            FileStream fsCrypt = null;

            try
            {
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes(password);

                string cryptFile = outputFile;

                fsCrypt = new FileStream(cryptFile, FileMode.Create);
                RijndaelManaged RMCrypto = new RijndaelManaged();

                RMCrypto.Padding = PaddingMode.PKCS7;

                cryptostream = new CryptoStream(fsCrypt, RMCrypto.CreateEncryptor(key, key), CryptoStreamMode.Write);

                originalFile = new FileStream(inputFile, FileMode.Open);

                // copy to (destination stream)
                originalFile.CopyTo(fsCrypt);

                int data;
                while ((data = originalFile.ReadByte()) != -1)
                {
                    fsCrypt.WriteByte((byte)data);
                }

            }
            catch (Exception e)
            {
                _logger.LogErr("EncryptFileUsingRijndael failed! Exception = " + e);
                retVal = false;
            }
            finally
            {
                if (originalFile != null)
                {
                    originalFile.Close();
                }
                if (cryptostream != null)
                {
                    cryptostream.Close();
                }
                if (fsCrypt != null)
                {
                    fsCrypt.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Creates the output folder first, outside the try, so a failure there reaches the caller
        /// as an exception instead of a false result.
        /// </summary>
        private bool DecryptFileUsingRijndael(string inputFile, string outputFile, string password)
        {
            bool retVal = true;

            string directory = Path.GetDirectoryName(outputFile);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            FileStream fsCrypt = null;
            CryptoStream cryptostream = null;
            FileStream fsOut = null;

            try
            {
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes(password);

                fsCrypt = new FileStream(inputFile, FileMode.Open);

                RijndaelManaged RMCrypto = new RijndaelManaged();

                RMCrypto.Padding = PaddingMode.PKCS7;

                cryptostream = new CryptoStream(fsCrypt, RMCrypto.CreateDecryptor(key, key), CryptoStreamMode.Read);

                fsOut = new FileStream(outputFile, FileMode.Create);

                fsCrypt.CopyTo(fsOut);

                int data;
                while ((data = fsCrypt.ReadByte()) != -1)
                {
                    fsOut.WriteByte((byte)data);
                }

            }
            catch (Exception e)
            {
                _logger.LogErr("DecryptFileUsingRijndael failed! Exception = " + e);
                retVal = false;
            }
            finally
            {
                if (fsOut != null)
                {
                    fsOut.Close();
                }
                if (cryptostream != null)
                {
                    cryptostream.Close();
                }
                if (fsCrypt != null)
                {
                    fsCrypt.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the whole input into memory, encrypts it with a key and IV derived from
        /// AES_PASSWORD and _aesSalt, and writes the result in one call; the output folder must
        /// already exist.
        /// </summary>
        private bool EncryptFileUsingAes(string inputFile, string outputFile)
        {
            bool retVal = true;

            CryptoStream cs = null;

            try
            {
                byte[] plaintext = File.ReadAllBytes(inputFile);

                // PasswordDeriveBytes returns successive bytes on successive GetBytes calls, so
                // the first call gives the key and the second gives the IV; decryption repeats the
                // same two calls in the same order to get the same values.
                var key = new PasswordDeriveBytes(AES_PASSWORD, _aesSalt);

                MemoryStream ms = new MemoryStream();

                using (var aes = new AesManaged())
                {
                    // AesManaged defaults to a 256-bit key and a 128-bit block, so this takes 32
                    // key bytes, then 16 IV bytes.
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    aes.IV = key.GetBytes(aes.BlockSize / 8);

                    cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);
                    cs.Write(plaintext, 0, plaintext.Length);
                    // FlushFinalBlock adds PKCS7 padding, the AesManaged default, so the output is
                    // always a multiple of 16 bytes; a 16-byte plaintext grows to 32.
                    cs.FlushFinalBlock();

                    // The output is written only after encryption has completed, so a failure
                    // leaves no partial file behind.
                    File.WriteAllBytes(outputFile, ms.ToArray());
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("EncryptFileUsingAes failed! Exception = " + e);
                retVal = false;

            }
            finally
            {
                if (cs != null)
                {
                    cs.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Mirror of EncryptFileUsingAes. The output folder is created first, outside the try, so
        /// an error there reaches the caller as an exception.
        /// </summary>
        private bool DecryptFileUsingAes(string inputFile, string outputFile)
        {
            bool retVal = true;

            string directory = Path.GetDirectoryName(outputFile);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            CryptoStream cs = null;
            try
            {
                byte[] ciphertext = File.ReadAllBytes(inputFile);
                var key = new PasswordDeriveBytes(AES_PASSWORD, _aesSalt);

                MemoryStream ms = new MemoryStream();

                using (var aes = new AesManaged())
                {
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    aes.IV = key.GetBytes(aes.BlockSize / 8);

                    // Decrypting through a write-mode stream into memory means FlushFinalBlock
                    // checks and strips the padding. A wrong key or a damaged file normally fails
                    // that check there, before any output is written.
                    cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);
                    cs.Write(ciphertext, 0, ciphertext.Length);
                    cs.FlushFinalBlock();

                    File.WriteAllBytes(outputFile, ms.ToArray());
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("DecryptFileUsingAes failed! Exception = " + e);
                retVal = false;

            }
            finally
            {
                if (cs != null)
                {
                    cs.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Splits the input byte by byte into two files: odd positions go to outputFile plus 01,
        /// even positions to outputFile plus 00. For bytes A B C D E, the 01 file holds A C E and
        /// the 00 file holds B D, so the 01 file is never shorter and at most one byte longer.
        /// </summary>
        private bool ScrambleFile(string inputFile, string outputFile)
        {
            bool retVal = true;

            FileStream inFile = null;
            FileStream oddFile = null;
            FileStream evenFile = null;

            try
            {
                inFile = new FileStream(inputFile, FileMode.Open);

                string oddFileName = outputFile + "01";
                oddFile = new FileStream(oddFileName, FileMode.Create);

                string evenFileName = outputFile + "00";
                evenFile = new FileStream(evenFileName, FileMode.Create);

                // The counter starts at 1, so the first byte counts as odd and goes to the 01
                // file.
                int counter = 1;
                int data;
                while ((data = inFile.ReadByte()) != -1)
                {
                    if (counter % 2 == 0)
                    {
                        evenFile.WriteByte((byte)data);
                    }
                    else
                    {
                        oddFile.WriteByte((byte)data);
                    }
                    counter++;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("ScrambleFile failed! Exception = " + e);
                retVal = false;
            }
            finally
            {
                if (inFile != null)
                {
                    inFile.Close();
                }

                if (oddFile != null)
                {
                    oddFile.Close();
                }

                if (evenFile != null)
                {
                    evenFile.Close();
                }

            }

            return retVal;
        }

        /// <summary>
        /// Rebuilds a file split by ScrambleFile by reading alternately from the 01 and 00 files,
        /// starting with 01, into outputFile after creating its folder.
        /// </summary>
        private bool ReassembleFile(string inputFile, string outputFile)
        {
            bool retVal = true;

            string directory = Path.GetDirectoryName(outputFile);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            FileStream outfile = null;
            FileStream oddFile = null;
            FileStream evenFile = null;

            try
            {
                outfile = new FileStream(outputFile, FileMode.Create);

                string oddFileName = inputFile + "01";
                oddFile = new FileStream(oddFileName, FileMode.Open);

                string evenFileName = inputFile + "00";
                evenFile = new FileStream(evenFileName, FileMode.Open);

                int counter = 1;
                int oddData = 0;
                int evenData = 0;
                // The loop stops at the first read that hits end of file on either side. For 01 =
                // A C E and 00 = B D, the reads give A B C D E, then the 00 read returns -1 and
                // the loop ends; for an even-length split the 01 read runs out first, after the
                // last 00 byte is written.
                while (oddData != -1 && evenData != -1)
                {
                    if (counter % 2 == 0)
                    {
                        // even
                        evenData = evenFile.ReadByte();
                        if (evenData != -1)
                        {
                            outfile.WriteByte((byte)evenData);
                        }

                    }
                    else
                    {
                        // odd
                        oddData = oddFile.ReadByte();
                        if (oddData != -1)
                        {
                            outfile.WriteByte((byte)oddData);
                        }
                    }

                    counter++;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("ReassembleFile failed! Exception = " + e);
                retVal = false;
            }
            finally
            {
                if (outfile != null)
                {
                    outfile.Close();
                }

                if (oddFile != null)
                {
                    oddFile.Close();
                }

                if (evenFile != null)
                {
                    evenFile.Close();
                }

            }

            return retVal;
        }

        /// <summary>
        /// Lists only the files directly in the order's asset folder, not in subfolders. It writes
        /// one line per file: the full path, a comma, then 0 when the extension is in
        /// ExportExclusionList, else 1. With the list .xml,.txt, a.xml gets 0 and b.jpg gets 1.
        /// </summary>
        private bool CreateExportList(int boId)
        {
            try
            {
                string directory = Source.GetAssetStorageFolder(boId);

                var files = Directory.EnumerateFiles(directory);

                string[] exclusionListFilter = ExportExclusionList.Split(',');

                //write to text file to copy over
                using (StreamWriter sw = new StreamWriter(ExportPathBuilder(boId) + EXPORT_EXCLUSION_LIST_FILE_NAME))
                {
                    foreach (string currentFile in files)
                    {
                        FileInfo fInfo = new FileInfo(currentFile);

                        if (exclusionListFilter.Contains(fInfo.Extension))
                        {
                            sw.WriteLine(currentFile + ",0");
                        }
                        else
                        {
                            sw.WriteLine(currentFile + ",1");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception Creating Export List: {0}", e);
                return false;
            }

            return true;
        }


        /// <summary>
        /// allow files if cached data is valid (does it exist) and if the file list is identical.
        /// </summary>
        private bool IsExportRequired(int boId)
        {
            // Starts true, so a missing export folder or manifest means export again; only a
            // complete earlier export that matches the current assets turns the result false.
            bool retVal = true;

            try
            {
                string exportFolderPath = ExportDirectoryPathBuilder(boId);

                _logger.LogDebug("Export folder path = {0}", exportFolderPath);
                // Checking if the export folder exists
                if (Directory.Exists(exportFolderPath))
                {
                    string manifestFilePath = ManifestPathBuilder(boId);

                    _logger.LogDebug("Manifest file path = {0}", manifestFilePath);
                    // Checking if manifest file exists ( if yes, then the export was already performed )
                    if (File.Exists(manifestFilePath))
                    {
                        // Extracting the names of encrypted file names from the manifest
                        List<string> encrytpedFileNames = new List<string>();
                        List<string> originalFileNames = new List<string>();
                        // The manifest is read under _lockObject, the same lock export holds while
                        // writing the manifest.
                        lock (_lockObject)
                        {
                            using (StreamReader sr = new StreamReader(manifestFilePath))
                            {
                                string line;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    string[] parts = line.Split(',');
                                    originalFileNames.Add(parts[0]);
                                    encrytpedFileNames.Add(parts[1]);
                                }
                            }
                        }

                        // Checking if the encrypted files in the manifest still exist in the export folder
                        retVal = false;
                        foreach (string encrytpedFileName in encrytpedFileNames)
                        {
                            if (!File.Exists(encrytpedFileName))
                            {
                                _logger.LogDebug("Exported data file = {0} does not exist in the export folder", encrytpedFileName);
                                retVal = true;
                                break;
                            }
                        }

                        // If all the encrypted files listed in the manifest still exist in the export folder
                        // Check to see if the set of original files match
                        if (!retVal)
                        {
                            // Every current asset file must appear among the manifest's originals,
                            // and the counts must match. With 3 originals in the manifest and 2
                            // current files that are both listed, the count check still forces a
                            // new export.
                            string directory = Source.GetAssetStorageFolder(boId);
                            var files = Directory.EnumerateFiles(directory);

                            int origFileCount = 0;
                            foreach (string currentFile in files)
                            {
                                ++origFileCount;
                                // Check to see if the current file matches an original file
                                if (!originalFileNames.Contains(currentFile))
                                {
                                    _logger.LogDebug("Forcing order with ID = {0} to be exported again since at least one file in the current order assets isn't in the list of the original files in the export manifest", boId);
                                    retVal = true;
                                    break;
                                }
                            }

                            if (!retVal && origFileCount < originalFileNames.Count)
                            {
                                _logger.LogDebug("Forcing order with ID = {0} to be exported again since the number of current order asset files ({1}) is less than the number of original files in the export manifest ({2})", boId, origFileCount, originalFileNames.Count);
                                retVal = true;
                            }
                        }

                        // A stale export folder is deleted whole before the new export rebuilds
                        // it; CleanUpKPKSecureTransferFiles logs its own failures and does not
                        // rethrow them.
                        if (retVal)
                        {
                            CleanUpKPKSecureTransferFiles(boId);
                            _logger.LogDebug("Deleted existing order export folder for order ID = {0}", boId);
                        }
                    }
                    else
                    {
                        _logger.LogDebug("Export manifest file = {0} does not exist", manifestFilePath);
                    }
                }
                else
                {
                    _logger.LogDebug("Export folder = {0} does not exist", exportFolderPath);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("IsExportRequired: exception during processing, exception = {0}", e);
                // Any error here means export again, so an unreadable earlier state leads to a
                // fresh export rather than reuse.
                retVal = true;
            }

            _logger.LogInfo("IsExportRequired: returning {0}", retVal);
            return retVal;
        }

        /// <summary>
        /// Creates the target folder outside the try, so an error there propagates to the caller.
        /// File.Copy does not overwrite, so an existing target file makes the copy fail and return
        /// false.
        /// </summary>
        private bool CopyFileToHost(string inputFile, string outputFile)
        {
            bool retVal = true;

            string directory = Path.GetDirectoryName(outputFile);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            try
            {
                File.Copy(inputFile, outputFile);
            }
            catch (Exception e)
            {
                _logger.LogErr("copy of non encrypted file failed! Exception = " + e);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the qualified customer-assets root followed by Order_ and the id, for example
        /// the root plus \Order_42 for order 42.
        /// </summary>
        private string CustomerAssetsOrderPathBuilder(int nOrderID)
        {
            string slot;
            uint harshID;
            MultiheadHelper mhh = new MultiheadHelper();
            mhh.SlotInfoFromBoId(nOrderID, out harshID, out slot);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(global::Velneto.RetailPlatform.Config.PathAccessor.Qualify("{customer-assets-root}"));
            sb.Append("\\Order_");
            sb.Append(nOrderID.ToString());

            return sb.ToString();
        }


        /// <summary>
        /// Builds the order's export folder on the slot's share: slot KPK2 and order 42 give
        /// \\KPK2\CustomerAssets\Export\Order_42, with no trailing separator and without creating
        /// the folder.
        /// </summary>
        private string ExportDirectoryPathBuilder(int nOrderID)
        {
            string slot;
            uint harshID;
            MultiheadHelper mhh = new MultiheadHelper();
            mhh.SlotInfoFromBoId(nOrderID, out harshID, out slot);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(@"\\");
            sb.Append(slot);
            sb.Append(OUTPUT_FILE_PATH);
            sb.Append("\\Order_");
            sb.Append(nOrderID.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Rewrites a local path to the same path on the slot's share by dropping everything before
        /// the first backslash: E:\CustomerAssets\a.jpg on slot KPK2 becomes
        /// \\KPK2\CustomerAssets\a.jpg. A path without a backslash makes Substring throw.
        /// </summary>
        private string ExportAsIsBuilder(string currentFile, int nOrderID)
        {
            string slot;
            uint harshID;
            MultiheadHelper mhh = new MultiheadHelper();
            mhh.SlotInfoFromBoId(nOrderID, out harshID, out slot);

            string pathAfterRoot = currentFile.Substring(currentFile.IndexOf("\\"));

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(@"\\");
            sb.Append(slot);
            sb.Append(pathAfterRoot);

            return sb.ToString();
        }

        /// <summary>
        /// Adds a trailing separator to the export folder and creates the folder if missing; every
        /// manifest or exclusion list path is built through here and so creates the folder as a
        /// side effect.
        /// </summary>
        private string ExportPathBuilder(int nOrderID)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(ExportDirectoryPathBuilder(nOrderID));
            sb.Append("\\");
            Directory.CreateDirectory(sb.ToString());


            return sb.ToString();
        }

        /// <summary>
        /// The export folder followed by the manifest name; calling this creates the export folder
        /// if it does not exist.
        /// </summary>
        private string ManifestPathBuilder(int boID)
        {
            System.Text.StringBuilder sb = new StringBuilder();
            sb.Append(ExportPathBuilder(boID));
            sb.Append(MANIFEST_FILE_NAME);

            return sb.ToString();
        }

        /// <summary>
        /// Creates the full pathname for teh scan data manifest file.
        /// </summary>
        /// <param name="outputPath">Base directory for the scan data manifest path.</param>
        /// <param name="scanDataFileToEncrypt">Filename only of the scan data file to encrypt.</param>
        /// <returns>The full pathname of the scan data manifest file.</returns>
        private string ScanDataManifestPathBuilder(string outputPath, string scanDataFileToEncrypt)
        {
            // A separator is added only when outputPath lacks one; ChangeExtension then replaces
            // the scan file's extension with .scm, or adds .scm when the file has none.
            string scanDataManifestFilePath = outputPath;

            if (!outputPath.EndsWith("\\"))
                scanDataManifestFilePath += "\\";

            scanDataManifestFilePath += scanDataFileToEncrypt;
            scanDataManifestFilePath = Path.ChangeExtension(scanDataManifestFilePath, SCAN_DATA_MANIFEST_FILE_EXTENSION);

            return scanDataManifestFilePath;
        }

        /// <summary>
        /// Walks depth first: children are cleaned before their parent is tested, so a chain of
        /// empty folders goes in one pass. With Export\Order_5\tmp both empty, tmp is deleted, then
        /// Order_5. The starting folder itself is never deleted.
        /// </summary>
        private void processDirectory(string startLocation)
        {
            _logger.LogInfo("processing directory {0} and deleting if empty", startLocation);

            foreach (var directory in Directory.GetDirectories(startLocation))
            {
                processDirectory(directory.ToString());
                if (Directory.GetFiles(directory).Length == 0 &&
                    Directory.GetDirectories(directory).Length == 0)
                {
                    Directory.Delete(directory, false);
                }
            }
        }

        /// <summary>
        /// thread for queue that is used for files awaiting encryption...how this process works is:
        /// treadmill thread: this method, is always running and doing work only when it's work in the stack
        /// file thread: threads are called from export to all nodes after iterating over all the files in the customer assets.
        ///     Sending each file to a queue
        ///  back to file thread: this is called by export all files to nodes whenever what it determines is a file and not an excluded file
        ///  back to file thread: file threads wait for all work to be processed over then they close. In switch to wait for all files to close 
        ///  back to file export: export all to files writes to manifest file and closes
        /// </summary>
        protected void FileExportThread()
        {
            try
            {
                // Keeps looping until the stop flag is set, whether or not there is work; with an
                // empty queue, TryDequeue just returns false and the loop goes around again.
                while (!_cancelFileThread)
                {
                    string workLine = null;
                    bool yesWork = false;
                    lock (_lockObject)
                    {
                        // Dequeue happens under _lockObject, the same lock export holds while
                        // filling the queue and writing the manifest.
                        yesWork = _fileStack.TryDequeue(out workLine);
                    }
                    if (yesWork && (workLine != null))
                    {
                        _logger.LogDebug("FileExportThread processing line {0}", workLine);

                        // Split at the last comma: the source path before it, and the numbered
                        // destination after it.
                        string[] parts = new string[] { workLine.Substring(0, workLine.LastIndexOf(',')), workLine.Substring(workLine.LastIndexOf(',') + 1) };

                        //write the file
                        if (!EncryptFileUsingAes(parts[0], parts[1]))
                        {
                            // A failure does not stop this worker; it records the failure and
                            // takes the next item, and the run fails once all workers have joined.
                            _exportFileFailed = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An abort from StopFileThread is reset so the thread ends without the exception
                // being rethrown; any other exception ends only this worker and is logged.
                if (e is ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                else
                    _logger.LogErr("Exception in FileExportThread : {0}", e);
            }
        }

        /// <summary>
        /// file import thread.
        /// seperate thread stack because this is a sepereate process entirely...we don't want to mix these together
        /// </summary>
        protected void FileImportThread()
        {
            try
            {
                while (!_importCancelFileThread)
                {
                    string workLine = null;
                    bool yesWork = false;
                    lock (_importLockObject)
                    {
                        // Import workers use their own lock and queue, so an import never takes
                        // export work.
                        yesWork = _importFileStack.TryDequeue(out workLine);
                    }
                    if (yesWork && (workLine != null))
                    {
                        _logger.LogDebug("FileImportThread processing line {0}", workLine);

                        // A manifest line holds the original path, a comma and the numbered file;
                        // the numbered file is decrypted into the original path, the reverse of
                        // export.
                        string[] parts = new string[] { workLine.Substring(0, workLine.LastIndexOf(',')), workLine.Substring(workLine.LastIndexOf(',') + 1) };

                        //write the file
                        if (!DecryptFileUsingAes(parts[1], parts[0]))
                        {
                            // As on export, the failure is recorded and the worker keeps taking
                            // items until told to stop.
                            _importFileFailed = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e is ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                else
                    _logger.LogErr("Exception in FileimportThread : {0}", e);
            }
        }

        /// <summary>
        /// closes a set of alive threads after they're no longer being used by export or import
        /// </summary>
        protected void StopFileThread(List<Thread> threadList)
        {
            // Null lists are ignored. Each thread gets up to 5 seconds to end before Thread.Abort
            // is used, and an error for one thread is logged while the rest are still handled.
            if (threadList != null)
            {
                foreach (Thread thr in threadList)
                {
                    try
                    {
                        Thread thrTemp = thr;
                        thrTemp.Join(5000);
                        if (thrTemp.IsAlive)
                        {
                            // Abort raises ThreadAbortException in the worker, whose catch block
                            // calls ResetAbort and lets the thread end.
                            thrTemp.Abort("Aborting the file thread");
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("StopAlarmProcessorThread: exception during processing, exception = {0}", e);
                    }
                }
            }
        }
    }
}
