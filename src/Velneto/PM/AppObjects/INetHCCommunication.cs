namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Interface to let NetWorkHC to change connection mode(wired or wireless).
	/// </summary>
	public interface INetWorkHCCommunication
	{
		bool ping( string value );
		bool TestConnection( string value );	// Check what mode is been used.
		bool ShouldShowOnNHC();
	}

    /// <summary>
    /// This interface is implemented by device classes that provide NetworkHC support.  This interface
    /// only defines the setter for the EnablerName property of the object, which returns relevent
    /// integer value based on device type.  Note that this value must be known a priori by the
    /// NetworkHC web application.
    /// </summary>    
    public interface INetWorkHCCommunication2
    {
        string EnablerName
        {
            set;
        }
    }

    /// <summary>
    /// Defines the DeviceName property, which must be implemented by device classes that provide
    /// Network HC support.  This interface is used by the NetworkHCService to set the name of the
    /// object based on the name defined in the registry.  This is necessary because between installs,
    /// the registry entry key names may have changed (for example, the addition of an "_" in the key name),
    /// and we must track the method call to the correct device class by using the entire registry key name, since
    /// there may be more than 1 device of a given type installed on the machine, and we want to insure we call
    /// the correct one.
    /// </summary>
    public interface INetWorkHCCommunication3
    {
        string DeviceName
        {
            set;
        }
    }
}
