/*
 * Groups a merge's settings in a value-type struct of public fields; a default instance holds null
 * strings and arrays and false for every flag.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("F91D20BE-54C4-45fb-8502-5243278F24FD")]
    public struct MergeBODataSpec
    {
        public string m_collectionName;
        public string m_filter;
        public bool m_mergeMissingRows;
        public bool m_mergeSingleRowMatches;
        public bool m_mergeMultiRowMatches;
        public string[] m_matchingFieldList;
        public string[] m_fieldUpdateList;
    }
}
