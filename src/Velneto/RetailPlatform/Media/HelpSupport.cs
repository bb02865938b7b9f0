/*
 * Exposes help-screen queries through a single lazily created instance, which opens the help
 * database at the "help-database" path and forwards each call to a HelpDataAccessor. Each method
 * falls back to 0, false or an empty string when no accessor is present.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Media
{
    public class HelpSupport : IHelpSupport
    {
        private static HelpSupport m_help;
        private HelpDataAccessor m_helpAccess;
        private LoggingHelper m_log;

        public static IHelpSupport Instance
        {
            get
            {
                // The instance, and with it the opened database, is created on first access and
                // reused afterwards.
                if(m_help == null)
                {
                    m_help = new HelpSupport();
                }
                return (IHelpSupport)m_help;
            }
        }
        /// <summary>
        /// Being protected, the constructor can't be called from outside the class or derived
        /// types, so other code gets the object through Instance.
        /// </summary>
        protected HelpSupport()
        {
            m_helpAccess = new HelpDataAccessor();

            string helpdbPath = PathAccessor.GetPath("help-database");

            m_helpAccess.OpenDataBase(helpdbPath);
           
            m_log = new LoggingHelper("HelpSupport");
        }

        public int makeScreens(string helpType, int helpCode)
        {
            if (m_helpAccess != null)
            {
                return m_helpAccess.makeScreens(helpType, helpCode);
            }
            return 0;
        }

        public bool isHelpAvailable(string device, int helpCode)
        {
            if (m_helpAccess != null)
            {
                return m_helpAccess.isHelpAvailable(device, helpCode);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// These getters take no arguments, so their results come from state held inside the
        /// accessor rather than from the call.
        /// </summary>
        public string getAudioID()
        {
            if (m_helpAccess != null)
            {
                return m_helpAccess.getAudioID();
            }
            return "";
        }

        public string getAnimationID()
        {
            if (m_helpAccess != null)
            {
                return m_helpAccess.getAnimationID();
            }
            return "";
        }

        public string getPictureID()
        {
            if (m_helpAccess != null)
            {
                return m_helpAccess.getPictureID();
            }
            return "";
        }

        public string getTextID()
        {
            if (m_helpAccess != null)
            {
                return m_helpAccess.getTextID();
            }
            return "";
        }

        /// <summary>
        /// Without an accessor this call does nothing.
        /// </summary>
        public void setScreen(int screen)
        {
            if (m_helpAccess != null)
            {
                m_helpAccess.setScreen(screen);
            }
        }
    }
}
