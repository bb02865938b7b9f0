/*
 * Internal serializable holder for three untyped ArrayList collections: sources, product edits and
 * product item ids.
 */
namespace Velneto.PM.AppObjects
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    [Serializable]
    internal class LSHData
    {
        public ArrayList Sources { get; set; }
        public ArrayList ProductEdits { get; set; }
        public ArrayList ProductItemIds { get; set; }
    }
}
