/*
 * Prepares help-text lookup for alarms: after the base setup it swaps in a fresh text accessor on
 * the help-text database, with an optional configured table prefix and cache.
 */
using System;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.OnlineHelp;


namespace Velneto.DPS.Alarms
{
    public class DPSHelpMediaSupport : MediaSupport
    {
        protected override void Initialize()
        {
           base.Initialize();

            // Closes any earlier accessor so that re-initialization leaves no database open.
            if (m_txtAccessor != null)
            {
                m_txtAccessor.CloseDataBase("");
                m_txtAccessor = null;
            }

            m_txtAccessor = new TextAccessor();
            m_txtAccessor.ReplaceNewlines = true;

            if (Cfg.ValueExists("Velneto.RetailPlatform.Media\\Other Settings", "TextCategoryTablePrefix"))
            {
                m_txtAccessor.TextCategoryTablePrefix = Cfg.GetString("Velneto.RetailPlatform.Media\\Other Settings", "TextCategoryTablePrefix");
            }

            String dataBasePath = PathAccessor.GetPath("help-text-database");
            m_txtAccessor.OpenDataBase(dataBasePath);

            // A cache size of zero or less leaves m_txtCache as it was.
            if (m_txtCacheSize > 0)
            {
                m_txtCache = new HashQueue(m_txtCacheSize);
            }
        }
    }
}
