/*
 * Extends a row so that fields with configured handler info are read and written through custom
 * code, while all other fields fall through to the base row. Handler info is looked up by field
 * name in the BO info. A configured field either calls named static methods on a type, or goes to
 * a handler object created by reflection on first use and cached per field index. Under the row's
 * sync lock, cached handlers are cleaned up on dispose, asked to drop image chain references, and
 * give their table update info before the row's own.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public class SpecialFieldRow : Row, IRowWithImageChains
    {
        /// <summary>
        /// Handler instances keyed by field index, filled lazily by GetFieldHandler; only fields in
        /// instance mode ever get an entry.
        /// </summary>
        private HybridDictionary m_fieldHandlers;

        public SpecialFieldRow(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot, bool insertNeeded) : base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot, insertNeeded)
        {
            this.m_fieldHandlers = new HybridDictionary();
        }

        public override void DisposeBO(bool useDeleteList, BODeleteList deleteList)
        {
            lock (this.m_syncRoot)
            {
                // Each cached handler is cleaned up first and the base disposal runs after; fields
                // never accessed have no handler to clean.
                foreach (DictionaryEntry entry in this.m_fieldHandlers)
                {
                    ((FieldHandlerBase) entry.Value).Cleanup();
                }
                base.DisposeBO(useDeleteList, deleteList);
            }
        }

        public void DropManagedImageChainReferences()
        {
            lock (this.m_syncRoot)
            {
                foreach (DictionaryEntry entry in this.m_fieldHandlers)
                {
                    ((FieldHandlerBase) entry.Value).DropManagedImageChainReferences();
                }
            }
        }

        protected override object GetField(int fieldIndex)
        {
            // Index-based access resolves the name first because handler info is keyed by field
            // name.
            FieldHandlerInfo fieldHandlerInfo = this.GetFieldHandlerInfo(base.GetFieldName(fieldIndex));
            if (fieldHandlerInfo == null)
            {
                return base.GetField(fieldIndex);
            }
            return this.GetSpecialField(fieldHandlerInfo, fieldIndex);
        }

        protected override object GetField(string fieldName)
        {
            FieldHandlerInfo fieldHandlerInfo = this.GetFieldHandlerInfo(fieldName);
            if (fieldHandlerInfo == null)
            {
                return base.GetField(fieldName);
            }
            return this.GetSpecialField(fieldHandlerInfo, base.GetFieldIndex(fieldName));
        }

        protected FieldHandlerInfo GetFieldHandlerInfo(string fieldName)
        {
            return base.m_boInfo.GetFieldHandlerInfo(fieldName);
        }

        protected FieldHandlerBase GetFieldHandler(FieldHandlerInfo fieldHandlerInfo, int fieldIndex)
        {
            // Reuse the handler made on an earlier access, so each field index gets at most one
            // handler instance per row.
            if (this.m_fieldHandlers.Contains(fieldIndex))
            {
                return (FieldHandlerBase) this.m_fieldHandlers[fieldIndex];
            }
            FieldHandlerBase base2 = null;
            // These are the constructor arguments in order; the handler class needs a constructor
            // accepting factory, BO info, data row, field index and handler info.
            object[] args = new object[] { base.m_factory, base.m_boInfo, base.m_dataRow, fieldIndex, fieldHandlerInfo };
            Assembly assembly = fieldHandlerInfo.m_assembly;
            try
            {
                // The class name is matched case-sensitively (ignoreCase false); construction
                // failures are rewrapped with the class name.
                base2 = (FieldHandlerBase) assembly.CreateInstance(fieldHandlerInfo.m_className, false, BindingFlags.CreateInstance, null, args, CultureInfo.CurrentCulture, null);
            }
            catch (Exception exception)
            {
                throw new Exception("Failed to create field handler instance " + fieldHandlerInfo.m_className, exception);
            }
            this.m_fieldHandlers.Add(fieldIndex, base2);
            return base2;
        }

        protected object GetSpecialField(FieldHandlerInfo fieldHandlerInfo, int fieldIndex)
        {
            // Static mode: m_arg1 names a static method on m_type, called with row, data row and
            // field index, whose return is the field value; no handler is created or cached.
            if (fieldHandlerInfo.m_staticMethods)
            {
                object[] parameters = new object[] { this, base.m_dataRow, fieldIndex };
                return fieldHandlerInfo.m_type.InvokeMember((string) fieldHandlerInfo.m_arg1, BindingFlags.InvokeMethod, null, null, parameters);
            }
            return this.GetFieldHandler(fieldHandlerInfo, fieldIndex).GetField(this);
        }

        public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
        {
            lock (this.m_syncRoot)
            {
                // Handlers contribute first and always with updateTree true, whatever the caller
                // passed; the row's own info follows with the caller's flag.
                foreach (DictionaryEntry entry in this.m_fieldHandlers)
                {
                    ((FieldHandlerBase) entry.Value).GetTableUpdateInfo(insertList, tableUpdateInfoList, true);
                }
                base.GetTableUpdateInfo(insertList, tableUpdateInfoList, updateTree);
            }
        }

        protected override void SetField(int fieldIndex, object value)
        {
            FieldHandlerInfo fieldHandlerInfo = this.GetFieldHandlerInfo(base.GetFieldName(fieldIndex));
            if (fieldHandlerInfo == null)
            {
                base.SetField(fieldIndex, value);
            }
            else
            {
                this.SetSpecialField(fieldHandlerInfo, value, fieldIndex);
            }
        }

        protected override void SetField(string fieldName, object value)
        {
            FieldHandlerInfo fieldHandlerInfo = this.GetFieldHandlerInfo(fieldName);
            if (fieldHandlerInfo == null)
            {
                base.SetField(fieldName, value);
            }
            else
            {
                this.SetSpecialField(fieldHandlerInfo, value, base.GetFieldIndex(fieldName));
            }
        }

        protected void SetSpecialField(FieldHandlerInfo fieldHandlerInfo, object value, int fieldIndex)
        {
            // True when the setter reports a change; only then is the field marked for update.
            bool flag;
            if (fieldHandlerInfo.m_staticMethods)
            {
                object[] parameters = new object[] { this, base.m_dataRow, fieldIndex, value };
                // The static setter named by m_arg2 gets the value as a fourth argument and must
                // return a bool, or the cast throws.
                flag = (bool) fieldHandlerInfo.m_type.InvokeMember((string) fieldHandlerInfo.m_arg2, BindingFlags.InvokeMethod, null, null, parameters);
            }
            else
            {
                flag = this.GetFieldHandler(fieldHandlerInfo, fieldIndex).SetField(this, value);
            }
            // Flags the field in the base row's update list and marks the row changed; a false
            // result leaves both untouched.
            if (flag)
            {
                base.m_updateList[fieldIndex] = true;
                base.m_changedSinceLastUpdate = true;
            }
        }
    }
}
