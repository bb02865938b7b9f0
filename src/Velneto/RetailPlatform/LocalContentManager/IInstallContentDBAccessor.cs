/*
 * Database access contract for content installation: the DLX entity context, raw SQL queries
 * returned as a DataTable, a table-existence check, and builders of content set objects.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Objects.DataClasses;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.LocalContentManager
{
    public interface IInstallContentDBAccessor : IBaseAccessor
    {
        DLXEntities DLX { get; set; }

        DataTable GetDataTableFromDatabase(string sql);
        /// <summary>
        /// The created-names list is passed by ref, so the method can read and replace the caller's
        /// list.
        /// </summary>
        ContentSetInfo GetContentSetInfoBO(int contentSetInfoRecId, string contentInfoIdentifier, int contentInfoRecId, ref List<string> contentSetInfosCreated);
        void GetContentSetItemBOs(EntityCollection<ContentSetItem> contentSetItemColl, int contentRecId, string contentInfoIdentifier, out List<string> contentSetInfosCreated);
        bool TableExists(string tableName);
    }
}
