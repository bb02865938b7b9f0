/*
 * Declares the managed view of a COM dispatch interface for a database client, so .NET code can
 * call an unmanaged implementation through interop. Nothing here has a managed body: every member
 * is an InternalCall that the runtime forwards to the COM object behind a runtime-callable
 * wrapper. Strings cross as BSTRs, objects as either raw IUnknown pointers or VARIANTs, and each
 * member carries a DispId for late-bound IDispatch callers. Because the interface has no
 * InterfaceType attribute it defaults to dual, so early-bound calls also depend on the order in
 * which members are declared.
 */
namespace EPPDATABASECLIENTLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport plus the Guid makes the runtime match this interface against the COM object by IID
    /// rather than create it. TypeLibTypeFlags 0x1040 combines FDispatchable (0x1000) and FDual
    /// (0x40). Since the interface is dual, vtable slots follow declaration order, so inserting,
    /// removing or reordering members shifts every later slot and misroutes early-bound calls.
    /// </summary>
    [ComImport, Guid("01f4420a-46c4-11d4-a767-0004ac963d1f"), TypeLibType((short) 0x1040)]
    public interface IDatabaseClientDisp
    {
        /// <summary>
        /// The DispId on the property and the one on each accessor must agree, because IDispatch
        /// callers use the property's id for both get and set. Values cross as BSTRs in both
        /// directions.
        /// </summary>
        [DispId(1)]
        string DataFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// MethodImplOptions.InternalCall marks a member with no managed body. Calling it goes
        /// straight through the COM wrapper, and a failing HRESULT from the unmanaged side surfaces
        /// as a .NET exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void init();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void reset();
        /// <summary>
        /// An IUnknown return hands back a bare COM object wrapped in a runtime-callable wrapper.
        /// The caller must cast it to whatever interface it expects, and that cast performs a
        /// QueryInterface that throws if the object does not support the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)][return: MarshalAs(UnmanagedType.IUnknown)]
        object GetImageClipboard();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)][return: MarshalAs(UnmanagedType.IUnknown)]
        object GetGuestService();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void AssociateImageAndGuest([In] int imageID, [In] int guestID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void AssociateImageAndNewGuest([In] int imageID);
        /// <summary>
        /// bool parameters on a COM interface method are marshaled by default as VARIANT_BOOL,
        /// where true is -1 and false is 0, not as a four-byte Win32 BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void DisassociateImageAndGuest([In] int imageID, [In] int guestID, [In] bool deleteImage, [In] bool deleteGuest);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void DisassociateImagesFromGuest([In] int guestID, [In] bool deleteImage, [In] bool deleteGuest);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void DisassociateGuestsFromImage([In] int imageID, [In] bool deleteImage, [In] bool deleteGuest);
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT. The result arrives as whatever
        /// managed type the marshaler maps that VARIANT's contents to, so callers should test its
        /// runtime type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)][return: MarshalAs(UnmanagedType.Struct)]
        object GetAssociatedImages([In] int guestID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)][return: MarshalAs(UnmanagedType.Struct)]
        object GetAssociatedGuests([In] int imageID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void RemoveDataOlderThan([In] int days, [In] int hours, [In] bool deleteImages, [In] bool deleteGuests);
        /// <summary>
        /// The DispIds jump from 13 to 0x17 here. Ids are written in a mix of hex and decimal, and
        /// what matters at runtime is the numeric value, not the notation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)]
        int add([In, MarshalAs(UnmanagedType.IUnknown)] object @object);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x18)][return: MarshalAs(UnmanagedType.IUnknown)]
        object get([In] int ID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)]
        void save([In] int ID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)]
        void saveAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)]
        void release([In] int ID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)]
        void releaseAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)]
        void remove([In] int ID);
        /// <summary>
        /// The id 30 is decimal and equals 0x1e, so it continues the hex run from 0x1d to 0x1f
        /// without a gap or clash.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
        void removeAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)]
        void setType([In] int ID, [In] int type);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)]
        int getType([In] int ID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
        void associateID([In] int ID, [In] int assocID);
        /// <summary>
        /// A managed value passed where UnmanagedType.Struct is declared becomes a VARIANT. An
        /// int[] becomes a SAFEARRAY of four-byte integers inside it, and a single int becomes a
        /// plain integer VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x22)]
        void associateIDs([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object assocIDs);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)][return: MarshalAs(UnmanagedType.Struct)]
        object getIDs([In] int type);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)][return: MarshalAs(UnmanagedType.Struct)]
        object getAssociatedIDs([In] int ID, [In] int type);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x25)]
        void disassociateID([In] int ID, [In] int disassocID, [In] bool bidirectional);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x26)]
        void disassociateIDs([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object disassocIDs, [In] bool bidirectional);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x27)]
        void setAttribute([In] int ID, [In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object attributeValue);
        /// <summary>
        /// The attribute name travels as a BSTR and the value comes back as a VARIANT, so its .NET
        /// type depends on what the unmanaged side stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(40)][return: MarshalAs(UnmanagedType.Struct)]
        object getAttribute([In] int ID, [In, MarshalAs(UnmanagedType.BStr)] string attributeName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x29)][return: MarshalAs(UnmanagedType.Struct)]
        object getIDsForAttribute([In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object attributeValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2a)][return: MarshalAs(UnmanagedType.Struct)]
        object getIDsForAttributeRange([In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object attributeStartValue, [In, MarshalAs(UnmanagedType.Struct)] object attributeEndValue);
        /// <summary>
        /// attributePositionActual and attributeValueActual are out parameters that the unmanaged
        /// method writes through pointers. The value one is a VARIANT, so it can come back as any
        /// VARIANT-compatible type, including null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)][return: MarshalAs(UnmanagedType.Struct)]
        object getIDsSurroundingAttribute([In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object attributeValue, [In] bool useClosestAttributeValue, [In] int attributePosition, [In] int maxNumOfIDs, out int attributePositionActual, [MarshalAs(UnmanagedType.Struct), Out] out object attributeValueActual);
        /// <summary>
        /// Connection exchanges a raw IUnknown in both directions. Assigning it passes a COM
        /// reference to the unmanaged object instead of copying data.
        /// </summary>
        [DispId(0x2d)]
        object Connection { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)][return: MarshalAs(UnmanagedType.IUnknown)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)][param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        /// <summary>
        /// Like the bool parameters, this property crosses as a VARIANT_BOOL.
        /// </summary>
        [DispId(0x2e)]
        bool AllowDuplicateAssignedNumbers { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2e)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2e)][param: In] set; }

        [DispId(0x33)]
        string IDFieldName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x33)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x33)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// OpenConnection and CloseConnection take no arguments, so whatever they act on must
        /// already be held by the COM object, for example through Connection or DataFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x35)]
        void OpenConnection();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)]
        void CloseConnection();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x38)]
        void AddNewTable([MarshalAs(UnmanagedType.BStr)] string tableName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x39)]
        void DeleteTable([MarshalAs(UnmanagedType.BStr)] string tableName);
        /// <summary>
        /// Optional on the VARIANT parameters lets C# callers omit fieldName and fieldValue.
        /// Omitted arguments are passed as Type.Missing, which reaches COM as the standard
        /// "parameter not found" error VARIANT rather than as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3a)]
        void RecordsetQuery1([In, MarshalAs(UnmanagedType.BStr)] string table, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fieldName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fieldValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3b)]
        void RecordsetQuery2([In, MarshalAs(UnmanagedType.BStr)] string query);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(60)]
        void OpenRecordset();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3d)]
        void CloseRecordset();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3e)]
        int AddNewRecord();
        /// <summary>
        /// A single int serves as the cursorOrID argument. How the unmanaged side tells a cursor
        /// from an ID is not visible in this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f)]
        void MoveToRecord([In] int cursorOrID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40)]
        int GetCurrentRecord();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x41)]
        void DeleteRecord([In] int ID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x42)]
        void DeleteAllRecords();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x44)]
        int GetRecord([In, MarshalAs(UnmanagedType.BStr)] string fieldName, [In, MarshalAs(UnmanagedType.Struct)] object fieldValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x45)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRecords([In, MarshalAs(UnmanagedType.BStr)] string fieldName, [In, MarshalAs(UnmanagedType.Struct)] object fieldValue);
        /// <summary>
        /// This property has only a getter, so callers cannot assign it. The same holds for
        /// NumberOfFields and the indexer at the end.
        /// </summary>
        [DispId(70)]
        int NumberOfRecords { [MethodImpl(MethodImplOptions.InternalCall), DispId(70)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x47)]
        void AddNewField([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In, MarshalAs(UnmanagedType.BStr)] string fieldName, [In, MarshalAs(UnmanagedType.BStr)] string fieldTypeSQL, [In, MarshalAs(UnmanagedType.BStr)] string fieldValueDefault);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x48)]
        void DeleteField([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In, MarshalAs(UnmanagedType.BStr)] string fieldName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x49)]
        void SetFieldValue([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object fieldIndexName, [In, MarshalAs(UnmanagedType.Struct)] object fieldValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4a)][return: MarshalAs(UnmanagedType.Struct)]
        object GetFieldValue([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object fieldIndexName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4b)][return: MarshalAs(UnmanagedType.Struct)]
        object GetFieldValues([In, MarshalAs(UnmanagedType.Struct)] object fieldIndexName);
        /// <summary>
        /// GetField returns its results only through out parameters: fieldName as a BSTR and
        /// fieldValue as a VARIANT. Both must be declared as variables at the call site, and
        /// neither has a return value to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4c)]
        void GetField([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object fieldIndexName, [MarshalAs(UnmanagedType.BStr), Out] out string fieldName, [MarshalAs(UnmanagedType.Struct), Out] out object fieldValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4d)]
        int GetFieldAttributes([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object fieldIndexName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4e)]
        int GetFieldType([In] int ID, [In, MarshalAs(UnmanagedType.Struct)] object fieldIndexName);
        /// <summary>
        /// fieldNames and fieldValues are separate VARIANT outputs. Their types and how they line
        /// up are set by the unmanaged implementation, so check them at runtime before indexing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4f)]
        void GetFields([In] int ID, [MarshalAs(UnmanagedType.Struct), Out] out object fieldNames, [MarshalAs(UnmanagedType.Struct), Out] out object fieldValues);
        [DispId(80)]
        int NumberOfFields { [MethodImpl(MethodImplOptions.InternalCall), DispId(80)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x51)]
        void Update();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x52)]
        void CancelUpdate();
        /// <summary>
        /// CursorLocation, CursorType and LockType cross as plain four-byte integers. No enum
        /// constrains them here, so any int can be assigned, and range checks, if any, happen on
        /// the unmanaged side.
        /// </summary>
        [DispId(0x53)]
        int CursorLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x53)][param: In] set; }

        [DispId(0x54)]
        int CursorType { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x54)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x54)][param: In] set; }

        [DispId(0x55)]
        int LockType { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)][param: In] set; }

        /// <summary>
        /// The object parameter has no In attribute, but by-value parameters default to in-only
        /// marshaling, so this behaves the same as its neighbours.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)]
        void save2([In] int ID, [MarshalAs(UnmanagedType.IUnknown)] object @object);
        /// <summary>
        /// objectToStream and streamToObject both exchange raw IUnknown pointers. The caller must
        /// cast the result to the expected interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x57)][return: MarshalAs(UnmanagedType.IUnknown)]
        object objectToStream([In, MarshalAs(UnmanagedType.IUnknown)] object @object);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x58)][return: MarshalAs(UnmanagedType.IUnknown)]
        object streamToObject([In, MarshalAs(UnmanagedType.IUnknown)] object stream);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5b)]
        int AddRecord([In, MarshalAs(UnmanagedType.BStr)] string tableName);
        /// <summary>
        /// AddRecord2 takes names and values as two independent VARIANT arguments, and each can be
        /// built as a managed array as described for associateIDs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5c)]
        int AddRecord2([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In, MarshalAs(UnmanagedType.Struct)] object attributeNames, [In, MarshalAs(UnmanagedType.Struct)] object attributeValues);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5d)]
        void RemoveRecord([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int recordID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5e)]
        void RemoveAllRecords([In, MarshalAs(UnmanagedType.BStr)] string tableName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5f)]
        void SetRecordAttribute([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int recordID, [In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object attributeValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60)]
        void SetRecordAttributes([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int recordID, [In, MarshalAs(UnmanagedType.Struct)] object attributeNames, [In, MarshalAs(UnmanagedType.Struct)] object attributeValues);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRecordAttribute([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int recordID, [In, MarshalAs(UnmanagedType.BStr)] string attributeName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRecordAttributes([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int recordID, [In, MarshalAs(UnmanagedType.Struct)] object attributeNames);
        /// <summary>
        /// GetRecordAttributes2 uses out parameters instead of a return value, unlike
        /// GetRecordAttributes with the same id family. Callers supply no attribute list and get
        /// both names and values back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63)]
        void GetRecordAttributes2([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int recordID, [MarshalAs(UnmanagedType.Struct), Out] out object attributeNames, [MarshalAs(UnmanagedType.Struct), Out] out object attributeValues);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRecordIDsForQuery([In, MarshalAs(UnmanagedType.BStr)] string query);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRecordAttributesForQuery([In, MarshalAs(UnmanagedType.BStr)] string query, [In, MarshalAs(UnmanagedType.Struct)] object attributeNames);
        /// <summary>
        /// Nine positional parameters include four adjacent bools of the same type. The compiler
        /// cannot catch swapped flags, so named arguments at call sites guard against silent
        /// mix-ups.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)][return: MarshalAs(UnmanagedType.Struct)]
        object GetRecordIDsForAttributes([In, MarshalAs(UnmanagedType.BStr)] string tableName, [In] int maxNumIDs, [In] int startID, [In] bool sortIDsByAttributes, [In] bool sortAscending, [In] bool allAttributeConditionsMustBeMet, [In, MarshalAs(UnmanagedType.Struct)] object attributeNames, [In, MarshalAs(UnmanagedType.Struct)] object attributeValues, [In, MarshalAs(UnmanagedType.Struct)] object attributeOperators);
        [DispId(0x67)]
        string EventSelected { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67)][param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// EventsForGetImageIDs is a read/write VARIANT property. Whatever managed value is
        /// assigned must be convertible to a VARIANT by the marshaler.
        /// </summary>
        [DispId(0x68)]
        object EventsForGetImageIDs { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)][param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// IndexerName gives the C# indexer the COM name EventImageRecordCount. C# callers write
        /// client[eventID], while late-bound or other-language callers use the named parameterized
        /// property with DispId 0x69. It is read-only and takes its key as a BSTR.
        /// </summary>
        [IndexerName("EventImageRecordCount"), DispId(0x69)]
        int this[[In, MarshalAs(UnmanagedType.BStr)] string eventID] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)] get; }
    }
}
