/*
 * Three sink classes receive callbacks through the __PCCGiftCard, __PccVTECAuth and __PccCharge
 * interfaces and pass each callback on to a matching public delegate field. Each forwarding method
 * checks its field first, so a callback with no handler assigned is dropped without error. Code in
 * the same assembly creates the sinks through their internal constructors and then assigns the
 * delegate fields. Each class also keeps an integer cookie, which the shown code sets to zero and
 * never reads.
 */
namespace activeCharge
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so COM sees only the
    /// implemented interface; FHidden marks the type as hidden in type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PCCGiftCard_SinkHelper : __PCCGiftCard
    {
        public int m_dwCookie;
        public __PCCGiftCard_FinishEventHandler m_FinishDelegate;
        public __PCCGiftCard_ErrorEventHandler m_ErrorDelegate;
        public __PCCGiftCard_OnUpdateEventHandler m_OnUpdateDelegate;

        /// <summary>
        /// The explicit zero and null assignments match the field defaults, so each sink starts
        /// with no handlers attached.
        /// </summary>
        internal __PCCGiftCard_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_FinishDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_OnUpdateDelegate = null;
        }

        public void Finish()
        {
            // Without this null check, a Finish callback arriving before a handler is set would
            // throw NullReferenceException inside the callback.
            if (this.m_FinishDelegate != null)
            {
                this.m_FinishDelegate();
            }
        }

        public void Error()
        {
            if (this.m_ErrorDelegate != null)
            {
                this.m_ErrorDelegate();
            }
        }

        /// <summary>
        /// The value is passed by reference, so if a handler sets a to 5, the caller of OnUpdate
        /// sees 5; with no handler, a stays as passed.
        /// </summary>
        public void OnUpdate(ref int a)
        {
            if (this.m_OnUpdateDelegate != null)
            {
                this.m_OnUpdateDelegate(ref a);
            }
        }
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PccVTECAuth_SinkHelper : __PccVTECAuth
    {
        public int m_dwCookie;
        public __PccVTECAuth_FinishedEventHandler m_FinishedDelegate;
        public __PccVTECAuth_ErrorEventHandler m_ErrorDelegate;
        public __PccVTECAuth_StatusChangedEventHandler m_StatusChangedDelegate;

        internal __PccVTECAuth_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_FinishedDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_StatusChangedDelegate = null;
        }

        /// <summary>
        /// The string is forwarded unchanged, so a null argument reaches the handler as null.
        /// </summary>
        public void Finished(string a)
        {
            if (this.m_FinishedDelegate != null)
            {
                this.m_FinishedDelegate(a);
            }
        }

        public void Error(string a)
        {
            if (this.m_ErrorDelegate != null)
            {
                this.m_ErrorDelegate(a);
            }
        }

        public void StatusChanged(string a)
        {
            if (this.m_StatusChangedDelegate != null)
            {
                this.m_StatusChangedDelegate(a);
            }
        }
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PccCharge_SinkHelper : __PccCharge
    {
        public int m_dwCookie;
        public __PccCharge_FinishEventHandler m_FinishDelegate;
        public __PccCharge_ErrorEventHandler m_ErrorDelegate;
        public __PccCharge_OnUpdateEventHandler m_OnUpdateDelegate;
        public __PccCharge_MACEventHandler m_MACDelegate;

        internal __PccCharge_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_FinishDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_OnUpdateDelegate = null;
            this.m_MACDelegate = null;
        }

        public void Finish()
        {
            if (this.m_FinishDelegate != null)
            {
                this.m_FinishDelegate();
            }
        }

        public void Error()
        {
            if (this.m_ErrorDelegate != null)
            {
                this.m_ErrorDelegate();
            }
        }

        public void OnUpdate(ref int a)
        {
            if (this.m_OnUpdateDelegate != null)
            {
                this.m_OnUpdateDelegate(ref a);
            }
        }

        /// <summary>
        /// As with OnUpdate, any change a handler makes to the MACState flows back to the caller.
        /// </summary>
        public void MAC(ref MACState a)
        {
            if (this.m_MACDelegate != null)
            {
                this.m_MACDelegate(ref a);
            }
        }
    }
}
