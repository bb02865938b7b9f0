/*
 * Chooses which IUpsellConfig implementation to build for an upsell name. It reads the optional
 * ConfigInfoType setting from the same section UpsellConfig uses. If that setting names a type,
 * the factory creates it through its constructor that takes the name. Otherwise, or when creation
 * fails, it uses UpsellConfig.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Upsells
{
    /// <summary>
    /// Creates Upsell config info instance based on configuration
    /// </summary>
    public static class UpsellConfigFactory
    {
        private const string CONFIG_INFO_TYPE = "ConfigInfoType";

        public static IUpsellConfig Create(string name)
        {
            string fullName = @"UpsellCross-sellPrivate\ConfigInstanceFactory\ConfigTagsList\" + name;
            string upsellConfigInfoString = Cfg.GetString(fullName, CONFIG_INFO_TYPE);
            if(!string.IsNullOrEmpty(upsellConfigInfoString))
            {
                try
                {
                    // A name that Type.GetType cannot resolve gives null, which makes
                    // CreateInstance throw. That case, a missing string constructor or a failed
                    // cast all land in the catch block.
                    return (IUpsellConfig)Activator.CreateInstance(Type.GetType(upsellConfigInfoString), new object[] { name });
                }
                catch(Exception ex)
                {
                    // The error is logged and not rethrown, so control falls through to the
                    // default UpsellConfig.
                    new LoggingHelper(typeof (UpsellConfigFactory).Name).LogErr("Error creating instance " + upsellConfigInfoString + " " + ex.Message);
                }
            }

            return new UpsellConfig(name);
        }
    }
}
