/*
 * Finds WinINet URL cache entries that match the cookie search pattern and deletes those whose
 * source URL and optional cookie file text match the caller's filters. GetCacheCookieEntryInfo
 * moves a find handle forward one cookie entry per call. Each call uses a two-step pattern: it
 * first asks for the needed size with no buffer, then allocates a buffer and reads the entry into
 * it. DeleteCacheCookies owns the handle and every entry buffer: it frees each buffer after
 * inspecting the entry, and it closes the handle after the deletions. Matching URLs are collected
 * first and deleted only after enumeration ends. DeleteAllCacheCookies passes nulls so every
 * cookie entry matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using INTERNET_CACHE_ENTRY_INFOA = Velneto.RetailPlatform.Gui.Web.INTERNET_CACHE_ENTRY_INFOA;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Static-only helper; the only shared state is the logger.
    /// </summary>
    public class InternetCacheWrapper
    {
        private static ILoggingHelper _log = new LoggingHelper( "InternetCacheWrapper" );

        #region Entry point declarations

        /// <summary>
        /// Win32 error returned when the supplied buffer is too small; the required size is written
        /// back through the size argument.
        /// </summary>
        const int ERROR_INSUFFICIENT_BUFFER = 122;
        /// <summary>
        /// Win32 error that marks the end of the enumeration.
        /// </summary>
        const int ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Starts an enumeration and returns the handle later used by FindNextUrlCacheEntry; with a
        /// zero buffer pointer it only reports the size it needs.
        /// </summary>
        [DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "FindFirstUrlCacheEntry" )]
        static extern IntPtr FindFirstUrlCacheEntry(
            [MarshalAs(UnmanagedType.LPTStr)] string searchPattern, 
            IntPtr ptrCacheEntryInfo, 
            ref int cacheEntryInfoSize);
            
        [DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "FindNextUrlCacheEntry", CallingConvention = CallingConvention.StdCall)]
        static extern bool FindNextUrlCacheEntry(
            IntPtr ptrCacheHandler, 
            IntPtr ptrCacheEntryInfo, 
            ref int cacheEntryInfoSize);

        /// <summary>
        /// Releases the enumeration handle; called once, at the end of DeleteCacheCookies.
        /// </summary>
        [DllImport("wininet", SetLastError = true, EntryPoint = "FindCloseUrlCache", CallingConvention = CallingConvention.StdCall)]
        static extern bool FindCloseUrlCache(IntPtr ptrCacheEntryInfo);

        /// <summary>
        /// Takes a pointer to the URL text; callers marshal the string with StringToHGlobalAuto.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "DeleteUrlCacheEntry", CallingConvention = CallingConvention.StdCall)]
        static extern bool DeleteUrlCacheEntry(IntPtr lpszUrlName);

        #endregion

        #region Constant declarations

        /// <summary>
        /// Bit tested in CacheEntryType to accept an entry as a cookie.
        /// </summary>
        const uint COOKIE_CACHE_ENTRY = 0x00100000;
        const uint NORMAL_CACHE_ENTRY = 0x00000001;
        const string _COOKIE_SEARCH_PATTERN = "cookie:";
        #endregion Constant declarations

        #region Cache Wrappers

        /// <summary>
        /// Returns true with ptrCacheEntryInfo pointing at an allocated buffer and cacheEntryInfo
        /// copied from it, and the caller must free that buffer. Returns false when no entries
        /// remain or on any other error. A zero ptrCacheHandle means the enumeration has not
        /// started yet.
        /// </summary>
        private static bool GetCacheCookieEntryInfo(
            ref IntPtr ptrCacheHandle,
            ref IntPtr ptrCacheEntryInfo, 
            ref INTERNET_CACHE_ENTRY_INFOA cacheEntryInfo)
        {
            bool done = false;

            do
            {
                // A null buffer makes the next call fail with ERROR_INSUFFICIENT_BUFFER and report
                // the size it needs.
                ptrCacheEntryInfo = IntPtr.Zero;
                int cacheEntryInfoSize = 0;

                // get the buffer size required for the entry info.
                if (IntPtr.Zero == ptrCacheHandle)
                {
                    FindFirstUrlCacheEntry(_COOKIE_SEARCH_PATTERN, ptrCacheEntryInfo, ref cacheEntryInfoSize);
                }
                else
                {
                    FindNextUrlCacheEntry(ptrCacheHandle, ptrCacheEntryInfo, ref cacheEntryInfoSize);
                }
                // Read at once, before any other call can overwrite the last error; SetLastError =
                // true makes it available here.
                int error = Marshal.GetLastWin32Error();

                // check the loop termination condition
                if (ERROR_NO_MORE_ITEMS == error)
                {
                    _log.LogDebug("GetCacheCookieEntryInfo - no more entries, exit.");
                    return false;
                }

                // check if the buffer size is okay.
                if (1 <= cacheEntryInfoSize || ERROR_INSUFFICIENT_BUFFER != error)
                {
                    // the buffer size was invalid, let's allocate enough space and retry the call
                    if (ERROR_INSUFFICIENT_BUFFER == error)
                    {
                        // get an entry info buffer large enough to handle the result
                        ptrCacheEntryInfo = Marshal.AllocHGlobal(cacheEntryInfoSize);

                        // get the info for the entry
                        if (IntPtr.Zero == ptrCacheHandle)
                        {
                            // The handle is captured only here; the sizing call's return value is
                            // discarded, so FindNext is used only after the first entry has been
                            // read.
                            ptrCacheHandle = FindFirstUrlCacheEntry(_COOKIE_SEARCH_PATTERN, ptrCacheEntryInfo, ref cacheEntryInfoSize);
                        }
                        else
                        {
                            FindNextUrlCacheEntry(ptrCacheHandle, ptrCacheEntryInfo, ref cacheEntryInfoSize);
                        }
                        // Only the fixed fields are copied; the string fields stay pointers into
                        // the unmanaged buffer and are valid only until it is freed.
                        cacheEntryInfo = (INTERNET_CACHE_ENTRY_INFOA)Marshal.PtrToStructure(ptrCacheEntryInfo, typeof(INTERNET_CACHE_ENTRY_INFOA));

                        // does the structure contain the expected info 
                        done = COOKIE_CACHE_ENTRY == (cacheEntryInfo.CacheEntryType & COOKIE_CACHE_ENTRY);
                        _log.LogDebug("GetCacheCookieEntryInfo - entry type: " + 
                            cacheEntryInfo.CacheEntryType.ToString("X") + 
                            ", url: " + Marshal.PtrToStringAuto(cacheEntryInfo.lpszSourceUrlName));
                        // A rejected entry's buffer is freed here; an accepted one is left for the
                        // caller to free.
                        if (!done)
                        {
                            // if not then cleanup and loop around again
                            Marshal.FreeHGlobal(ptrCacheEntryInfo);
                        }
                    }
                    else
                    {
                        // Any other error ends the enumeration the same way as running out of
                        // entries.
                        _log.LogWarn("GetCacheCookieEntryInfo - error '{0}' occurred while invoking \"FindFirstUrlCacheEntry\" or \"FindNextUrlCacheEntry\".", error);
                        return false;
                    }
                }

            } while (false == done);

            return done;
        }

        /// <summary>
        /// On .NET Framework 4 and later, this lets the AccessViolationException handler below
        /// receive corrupted-state exceptions.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void DeleteCacheCookies(
            Uri cacheUri, 
            bool ignoreCase,
            Regex matchInCookieData )
        {
            _log.LogDebug("DeleteCacheCookies - enter.");

            IntPtr ptrCacheHandle = IntPtr.Zero;
            INTERNET_CACHE_ENTRY_INFOA cacheEntryInfo = new INTERNET_CACHE_ENTRY_INFOA();
            IntPtr ptrCacheEntryInfo = IntPtr.Zero;

            bool gotCacheEntry = false;

            // Matching source URLs are held here and deleted only after the enumeration loop has
            // finished.
            List<string> matchedEntries = new List<string>();

            do
            {
                try
                {
                    gotCacheEntry = GetCacheCookieEntryInfo(ref ptrCacheHandle, ref ptrCacheEntryInfo, ref cacheEntryInfo);
                }
                catch (AccessViolationException ave)
                {
                    gotCacheEntry = false;
                    _log.LogErr("DeleteCacheCookies - ACCESS VIOLATION invoking GetCacheCookieEntryInfo.{0}{1}", Environment.NewLine, ave);
                    // Leaves the loop at once; a handle already obtained is still closed in the
                    // cleanup below.
                    break;
                }
                catch (Exception ex)
                {
                    gotCacheEntry = false;
                    // No break is needed, because gotCacheEntry is false and the do-while ends.
                    _log.LogErr("DeleteCacheCookies - exception invoking GetCacheCookieEntryInfo.{0}{1}", Environment.NewLine, ex);
                }

                if (gotCacheEntry)
                {
                    try
                    {
                        bool isCookieMatch = false;
                        // Read before the finally block frees the buffer that this pointer refers
                        // to.
                        string urlName = Marshal.PtrToStringAuto(cacheEntryInfo.lpszSourceUrlName);

                        if (cacheUri != null)
                        {
                            _log.LogDebug("DeleteCacheCookies - got a cookie entry for '{0}'. Does it contain '{1}'?", urlName, cacheUri.Host);
                            if (ignoreCase == true)
                            {
                                // This is a substring test, so any source URL containing the host
                                // text matches, for example host "example.com" in a URL ending
                                // "@example.com/".
                                isCookieMatch = urlName.ToLower().Contains(cacheUri.Host.ToLower());
                            }
                            else
                            {
                                isCookieMatch = urlName.Contains(cacheUri.Host);
                            }
                        }
                        else
                        {
                            isCookieMatch = true;
                        }

                        if (isCookieMatch && matchInCookieData != null)
                        {
                            var localFileName = Marshal.PtrToStringAuto(cacheEntryInfo.lpszLocalFileName);
                            // If the local cookie file no longer exists, the entry does not match.
                            if (System.IO.File.Exists(localFileName))
                            {
                                var cookieText = System.IO.File.ReadAllText(localFileName);
                                _log.LogDebug("DeleteCacheCookies - need to find a match in the cookie data of '{0}'.", localFileName);
                                isCookieMatch = matchInCookieData.IsMatch(cookieText);
                            }
                            else
                            {
                                isCookieMatch = false;
                            }
                        }

                        _log.LogDebug("DeleteCacheCookies - entry " + (isCookieMatch ? "was" : "was not") + " found. URL: " + urlName);
                        if (isCookieMatch)
                        {
                            matchedEntries.Add(urlName);
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("DeleteCacheCookies - exception working with a cookie entry.{0}{1}", Environment.NewLine, ex);
                    }
                    finally
                    {
                        // always free the info buffer memory.
                        if (IntPtr.Zero != ptrCacheEntryInfo)
                        {
                            Marshal.FreeHGlobal(ptrCacheEntryInfo);
                        }
                    }
                }

            } while (gotCacheEntry);

            foreach (string matchedEntry in matchedEntries)
            {
                try
                {
                    // If the first delete fails, it blocks for 250 ms by joining the current
                    // thread with a timeout, then tries once more.
                    if (!DeleteUrlCacheEntry(Marshal.StringToHGlobalAuto(matchedEntry)))
                    {
                        Thread.CurrentThread.Join( 250 );
                        if( !DeleteUrlCacheEntry( Marshal.StringToHGlobalAuto( matchedEntry ) ) )
                        {
                            // Read right after the second failed attempt, so it reflects that
                            // call.
                            var delerror = Marshal.GetLastWin32Error();
                            _log.LogWarn("DeleteCacheCookies - error {0} occurred deleting cache entry '{1}' for host '{2}'.", delerror, matchedEntry, cacheUri != null ? cacheUri.Host : string.Empty);
                        }
                        else
                        {
                            _log.LogWarn("DeleteCacheCookies - deleted cache entry for " + matchedEntry);
                        }
                    }
                    else
                    {
                        _log.LogWarn("DeleteCacheCookies - deleted cache entry for " + matchedEntry);
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("DeleteCacheCookies - while deleting cache entry {0} exception: {1}", matchedEntry, ex);
                }
            }

            // Cleanup
            if (IntPtr.Zero != ptrCacheHandle)
            {
                try
                {
                    FindCloseUrlCache(ptrCacheHandle);
                }
                catch (Exception ex)
                {
                    _log.LogErr("DeleteCacheCookies - exception closing the cache.{0}{1}", Environment.NewLine, ex);
                }
                finally
                {
                    // Reset so the local can no longer refer to a closed handle.
                    ptrCacheHandle = IntPtr.Zero;
                }
            }

            _log.LogDebug("DeleteCacheCookies - exit.");
        }

        public static void DeleteAllCacheCookies()
        {
            // Null URI and null regex make every cookie entry match; ignoreCase has no effect
            // without a URI.
            DeleteCacheCookies(null, true, null);
        }

        #endregion
    }
}
