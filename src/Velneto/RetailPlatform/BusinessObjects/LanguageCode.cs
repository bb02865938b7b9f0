/*
 * Enumerates language and region codes numbered by position, from unknown at 0 to fr_CA at 27, so
 * inserting a member renumbers every member after it.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("F7743570-A214-4690-BF37-63BDF738DFDE")]
    public enum LanguageCode
    {
        unknown,
        ar_AR,
        cs_CZ,
        da_DK,
        de_DE,
        el_GR,
        en_GB,
        en_US,
        es_ES,
        fi_FI,
        fr_FR,
        it_IT,
        hu_HU,
        ko_KR,
        ms_MY,
        nb_NO,
        nl_NL,
        pl_PL,
        pt_BR,
        pt_PT,
        ru_RU,
        sv_SE,
        th_TH,
        tr_TR,
        zh_CHS,
        zh_CHT,
        en_CA,
        fr_CA,
        /// <summary>
        /// ALL is pinned at 999, apart from the positional run.
        /// </summary>
        ALL = 999 
    }
}
