/*
 * Reports and toggles whether the LocalDVD and ArchiveDVD destinations are enabled, with the
 * shared DestinationMgr.Mgr instance as the only state. Each getter asks the manager for the
 * current list of enabled destination names and looks for an exact match. Each setter reads its
 * own getter first, so the manager is asked to enable or disable a destination only when its state
 * actually differs.
 */
using System.Collections.Specialized;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.DestinationSupport;


namespace Velneto.DPS.AppObjects
{
    public class PictureDVDHelper
   {
       public static bool PictureDVDMovieEnabled
       {
           get
           {
               bool retVal = false;
               // The manager assigns this through the out parameter, so the empty collection
               // created here is replaced. An empty result leaves retVal false.
               StringCollection enabledDestinations = new StringCollection();
               DestinationMgr.Mgr.DestinationEnabled(out enabledDestinations);

               foreach (string destName in enabledDestinations)
               {
                   // Matching is exact and case-sensitive, so a name such as localdvd would not
                   // count.
                   if (destName == "LocalDVD")
                   {
                       retVal = true;
                       break;
                   }
               }

               return retVal;
           }
           set
           {
               if (value == true)
               {
                   if (!PictureDVDMovieEnabled)
                       DestinationMgr.Mgr.EnableDestination("LocalDVD");
               }
               else
               {
                   if (PictureDVDMovieEnabled)
                       DestinationMgr.Mgr.DisableDestination("LocalDVD");
               }
           }
       }

       public static bool PictureDVDArchiveEnabled
       {
           get
           {
               bool retVal = false;
               StringCollection enabledDestinations = new StringCollection();
               DestinationMgr.Mgr.DestinationEnabled(out enabledDestinations);

               foreach (string destName in enabledDestinations)
               {
                   if (destName == "ArchiveDVD")
                   {
                       retVal = true;
                       break;
                   }
               }

               return retVal;
           }
           set
           {
               if (value == true)
               {
                   if (!PictureDVDArchiveEnabled)
                       DestinationMgr.Mgr.EnableDestination("ArchiveDVD");
               }
               else
               {
                   if (PictureDVDArchiveEnabled)
                       DestinationMgr.Mgr.DisableDestination("ArchiveDVD");
               }
           }
       }
      

   }
}
