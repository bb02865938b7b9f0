/*
 * The settings for a connection check are given as strings, next to a bool test call and its error
 * text.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public interface IIPRTestConnection
    {
        String CfgServerTestURLKey { get;}
        String CfgServerTestURLValue { get;}
        /// <summary>
        /// The timeout is a string, so the caller must parse it as seconds.
        /// </summary>
        String CfgServerTestTimeoutSecondsValue { get;}
        String TestErrorMessage { get;}
        bool TestConnection();
    }
}
