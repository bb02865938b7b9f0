/*
 * Forwards the three callbacks of _TalnorioTwainEvents to delegates held in public fields, and
 * drops a callback when no delegate is assigned. Code in this assembly creates the helper and then
 * fills those fields. An enum lists three units of measure.
 */
namespace SelnoTo {


using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;


/// <summary>
/// With ClassInterfaceType.None, COM callers reach this object only through the interfaces it
/// implements, and FHidden marks it hidden in a type library.
/// </summary>
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
public sealed class _TalnorioTwainEvents_SinkHelper : _TalnorioTwainEvents
{
    /// <summary>
    /// Being internal, only this assembly can construct it.
    /// </summary>
    internal _TalnorioTwainEvents_SinkHelper()
    {
        m_dwCookie = 0;
        m_ProgressDelegate = null;
        m_OperationStartDelegate = null;
        m_OperationCompleteDelegate = null;
    }

    /// <summary>
    /// The short value is passed on unchanged.
    /// </summary>
    public void Progress(short a)
    {
        if (m_ProgressDelegate != null)
            m_ProgressDelegate(a);
        else
            return;

    }

    public void OperationStart()
    {
        if (m_OperationStartDelegate != null)
            m_OperationStartDelegate();
        else
            return;

    }

    public void OperationComplete()
    {
        if (m_OperationCompleteDelegate != null)
            m_OperationCompleteDelegate();
        else
            return;

    }

    public _TalnorioTwainEvents_ProgressEventHandler m_ProgressDelegate;

    public _TalnorioTwainEvents_OperationStartEventHandler m_OperationStartDelegate;

    public _TalnorioTwainEvents_OperationCompleteEventHandler m_OperationCompleteDelegate;

    public int m_dwCookie;
}


/// <summary>
/// The values 0 to 2 are set explicitly, so their numbers stay fixed when passed as integers.
/// </summary>
public enum COM_UNITOFMEASURE
{
    TALNORIO_INCHES = 0,
    TALNORIO_CENTIMETERS = 1,
    TALNORIO_PIXELS = 2,
}

}
