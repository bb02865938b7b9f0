/*
 * Defines an exception that keeps its reason code in the base Exception.Data dictionary under the
 * MODULE_EX_REASON key instead of in a field. Both constructors and the Reason property read and
 * write that single entry.
 */
using Velneto.RetailPlatform.Logging;
using System;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    public class ModuleException : Exception
    {
        public ModuleException()
            : this(SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "")
        {
        }

        public ModuleException(SharedModuleStatics.ModuleExceptionReason reason, string msg)
            : base(msg)
        {
            base.Data[SharedModuleStatics.MODULE_EX_REASON] = reason;
        }

        public SharedModuleStatics.ModuleExceptionReason Reason
        {
            get
            {
                // If the entry has been removed from Data, the getter returns UNDEFINED instead of
                // attempting the unboxing cast on null.
                object e = base.Data[SharedModuleStatics.MODULE_EX_REASON];
                if (e == null)
                {
                    return SharedModuleStatics.ModuleExceptionReason.UNDEFINED;
                }
                return (SharedModuleStatics.ModuleExceptionReason)e;
            }
            set
            {
                base.Data[SharedModuleStatics.MODULE_EX_REASON] = value;
            }
        }
    }
}
