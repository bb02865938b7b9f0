/*
 * Keeps one LifePics session per instance: BeginTheSession opens it on the shared secure client
 * and stores the returned SessionID, and EndSession closes it with that id, so it must follow a
 * successful BeginTheSession. The two static clients are built from the configured URLs by
 * UpdateURLs, first from the static constructor. Transport failures become an EIAException with
 * the link-down code.
 */
using System.Xml;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using System.Net;

namespace Velneto.RetailPlatform.LifePics
{
    public class LifePicsCommunicationMgr
    {
        protected static LifePicsWebServices.LPWebService s_secureWS; // for sensitive info like customer & session id etc
        protected static LifePicsWebServices.LPWebService s_WS; // for non-sensitive stuff like updating albums
        protected static object s_lock;
        protected string m_sessionId;

        static LifePicsCommunicationMgr()
        {
            // Must be set before UpdateURLs runs, because locking on a null object throws.
            s_lock = new object();
            UpdateURLs();
        }

        public void BeginTheSession()
        {
            XmlNode rootElem = null;
            try
            {
                // uses secure web server for starting session
                rootElem = (XmlNode)s_secureWS.BeginSession( LifePicsConfigData.Instance.LocationId, LifePicsConfigData.Instance.Password);
            }
            catch (WebException e)
            {
                EIAException EIAe = new EIAException(EIAError.c_CommunictationLinkDown, "BeginSession Failed!", e);
                throw (EIAe);
            }

            LifePicsWebServicesErrors.CheckForErrors(rootElem);
            Logger.S_LogXmlInfo(XmlNodeConverter.XmlNodeToString(rootElem, 0).ToString());
            try
            {
                // The indexer returns null when the reply has no SessionID child, so InnerText
                // then throws, and that is rewrapped as an unknown LifePics error.
                m_sessionId = rootElem["SessionID"].InnerText.ToString();
            }
            catch (System.Exception e) 
            {
                throw new EIAException(EIAError.c_UnknownLifePicsError, "Invalid XML (SessionID) returned from LifePics!", e);
            }


        }
        public void EndSession() {
            XmlNode rootElem = null;
            try
            {
                rootElem = (XmlNode)s_secureWS.EndSession(m_sessionId); // uses secure web server for ending session
            }
            catch (WebException e)
            {
                EIAException EIAe = new EIAException(EIAError.c_CommunictationLinkDown, "EndSession Failed!", e);
                throw (EIAe);
            }

            LifePicsWebServicesErrors.CheckForErrors(rootElem);
            Logger.S_LogXmlInfo(XmlNodeConverter.XmlNodeToString(rootElem, 0).ToString());
        }

        /// <summary>
        /// Replaces both clients under the lock, so a concurrent UpdateURLs cannot leave one client
        /// on an old URL and the other on a new one.
        /// </summary>
        public static void UpdateURLs()
        {
            lock (s_lock)
            {
                string secureURL;
                string insecureURL;

                LifePicsConfigData.Instance.GetOrderExportURLs(out secureURL, out insecureURL);
                s_secureWS = new LifePicsWebServices.LPWebService(secureURL);
                s_WS = new LifePicsWebServices.LPWebService(insecureURL);
            }

        }
    }
}
