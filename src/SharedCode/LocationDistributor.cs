/*
 * Hands out storage locations, each a file path paired with a URL from configuration, cycling
 * through them in turn, and builds full paths and URLs from a chosen location. On first use,
 * LocationDistributor loads one LocationRoot per configuration subkey under its root. NextLocation
 * then returns the entry at the current index and advances it, wrapping to zero past the end. The
 * starting index is random, so separate instances don't all begin with the first root. One static
 * lock guards the index and the lazy list load for every instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Instrumentation;

namespace SharedCode
{
    public class LocationRoot
    {
        public string Path { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// The key passed in is the distributor's root joined with one subkey name, so each subkey
        /// supplies one Path and URL pair.
        /// </summary>
        public LocationRoot(string key)
        {
            Path = Cfg.GetString(key, "Path");
            URL = Cfg.GetString(key, "URL");
        }
    }

    public class LocationDistributor
    {
        /// <summary>
        /// Stays null until the LocationRoots property is first read, and is set back to null if
        /// loading fails so the next read tries again.
        /// </summary>
        private List<LocationRoot> mLocationRoots = null;
        private string mCfgRoot;
        private ITraceLoggingHelper mLog = null;

        public LocationDistributor(ITraceLoggingHelper Log, string cfgRoot)
        {
            mLog = Log;
            mCfgRoot = cfgRoot;
        }

        public void NextLocation(out string path, out string url)
        {
            LocationRoot loc;

            // Reading and advancing the index under one lock keeps two callers from getting the
            // same location for the same step. Monitor locks are reentrant, so the nested locks in
            // the NextIndex and LocationRoots accessors don't deadlock.
            lock (mLock)
            {
                loc = LocationRoots[NextIndex];
                path = loc.Path;
                url = loc.URL;

                NextIndex++;
            }
        }

        public void FullLocation(string url, string path, out string fullurl, out string fullpath, string subfolder = null, string filenameWithExt = null)
        {
            // With no url or path there is nothing to join onto, so both come back unchanged and
            // subfolder and filename are ignored.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(path))
            {
                fullpath = path;
                fullurl = url;
                return;
            }

            bool pathEndsWithBackSlash  = path.EndsWith("\\");
            bool urlEndsWithForwardslash = url.EndsWith("/");

            // Ok to have subfolder null otherwise format according to subfolder and subfoldeBrowser http standards
            if (!String.IsNullOrEmpty(subfolder))
            {
                string subfolderWindow = subfolder;
                string subfolderBrowser = subfolder;
                if (subfolder.Contains("\\"))
                { // Windows paths may use backslash and convert to brower form, which uses fwd slash
                    subfolderBrowser = subfolder.Replace('\\', '/');
                }
                if (subfolder.Contains("/"))
                {   // Browsers may use fowardslash and convert to window form, which uses backslash
                    subfolderWindow = subfolder.Replace('/', '\\');
                }
                // Only trailing separators are removed; leading ones are kept as given.
                char[] backslash_forwordslash = { '/', '\\' };          // remove any trailing \ or / from both forms if present
                subfolderWindow = subfolderWindow.TrimEnd(backslash_forwordslash);
                subfolderBrowser = subfolderBrowser.TrimEnd(backslash_forwordslash);

                // Example: path "D:\img", url "/img", subfolder "a\b\" and filename "x.jpg" give
                // "D:\img\a\b\x.jpg" and "/img/a/b/x.jpg". A separator is added after the root
                // only when it doesn't already end with one.
                if (!string.IsNullOrEmpty(filenameWithExt))
                {
                    fullpath = string.Format("{0}{1}{2}\\{3}", path, pathEndsWithBackSlash ? "" : "\\", subfolderWindow, filenameWithExt);
                    fullurl = string.Format("{0}{1}{2}/{3}", url, urlEndsWithForwardslash ? "" : "/", subfolderBrowser, filenameWithExt);
                }
                else
                {
                    fullpath = string.Format("{0}{1}{2}", path, pathEndsWithBackSlash ? "" : "\\", subfolderWindow);
                    fullurl = string.Format("{0}{1}{2}", url, urlEndsWithForwardslash ? "" : "/", subfolderBrowser);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(filenameWithExt))
                {
                    fullpath = string.Format("{0}{1}{2}", path, pathEndsWithBackSlash ? "" : "\\", filenameWithExt);
                    fullurl = string.Format("{0}{1}{2}", url, urlEndsWithForwardslash ? "" : "/", filenameWithExt);
                }
                else
                {
                    fullpath = path;
                    fullurl = url;
                }
            }
        }   // FullLocation

        #region Private

        /// <summary>
        /// Static, so all instances share this one lock even though each has its own index and
        /// list.
        /// </summary>
        static private object mLock = new object();
        /// <summary>
        /// -1 means no starting index has been chosen yet.
        /// </summary>
        private int mNextIndex = -1;

        private int NextIndex
        {
            get
            {
                if (mNextIndex == -1)
                {
                    lock (mLock)
                    {
                        if (mNextIndex == -1)
                        {
                            // Random.Next excludes its upper bound, so with three roots the start
                            // is 0, 1 or 2.
                            mNextIndex = new Random().Next(0, LocationRoots.Count);
                        }
                    }
                }
                return mNextIndex;
            }
            set
            {
                lock (mLock)
                {
                    mNextIndex = value;
                    // Wraps back to the first root: with three roots, setting 3 stores 0.
                    if (mNextIndex >= LocationRoots.Count)
                    {
                        mNextIndex = 0;
                    }
                }
            }
        }

        private List<LocationRoot> LocationRoots
        {
            get
            {
                if (mLocationRoots == null)
                {
                    lock (mLock)
                    {
                        if (mLocationRoots == null)
                        {
                            try
                            {
                                mLocationRoots = new List<LocationRoot>();

                                string[] nodes = Cfg.GetSubKeyNames(mCfgRoot);
                                // An empty or missing root counts as an error, so NextLocation
                                // never indexes into an empty list.
                                if (nodes == null || nodes.Length == 0)
                                {
                                    mLog.LogErr("No subkeys under {0}", mCfgRoot);
                                    throw new Exception("Missing configuration data");
                                }

                                foreach (string node in nodes)
                                {
                                    string cfgName = string.Format(@"{0}\{1}", mCfgRoot, node);
                                    LocationRoot loc = new LocationRoot(cfgName);
                                    mLog.LogDebug("{0} = {1}", loc.Path, loc.URL);
                                    mLocationRoots.Add(loc);
                                }

                                mLog.LogDebug("Done getting LocationRoots list (root = {0}, count = {1})", mCfgRoot, mLocationRoots.Count);
                            }
                            catch (Exception ex)
                            {
                                // Any failure drops the whole list and surfaces only as a generic
                                // configuration error; the details go to the log.
                                mLocationRoots = null;
                                mLog.LogException(ex, "Exception when getting LocationRoots list");
                                throw new Exception("Configuration error");
                            }
                        }
                    }
                }

                return mLocationRoots;
            }
        }

        #endregion
    }   // LocationDistributor
}
