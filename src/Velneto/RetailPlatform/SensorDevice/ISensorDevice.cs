namespace Velneto.RetailPlatform.SensorDevice
{
    public delegate void NewSignalsAvailableEventHandler(SignalInfo[] signals);
    public delegate void SignalsRemovedEventHandler(SignalInfo[] signals);
    public delegate void SignalChangedEventHandler(SignalInfo signal, int value);

    /// <summary>
    /// A device of input signals (sensors on I/O boards, such as the tray sensors of a print tower): the signals the boards
    /// offer, the names given to them, their last values, and events when a signal changes or boards come and go.
    /// </summary>
    public interface ISensorDevice
    {
        void DefineSignal(string name, string serialNumber, int bitPosition);
        void DefineSignal(string name, string formula);
        void UndefineSignal(string name);
        SignalInfo[] AvailableSignals();
        SignalInfo[] DefinedSignals();
        int GetLastSignalValue(string name);

        event NewSignalsAvailableEventHandler NewSignalsAvailable;
        event SignalsRemovedEventHandler SignalsRemoved;
        event SignalChangedEventHandler SignalChanged;
        event SignalChangedEventHandler UndefinedSignalChanged;
    }

    /// <summary>A device of named output commands (lights, relays on I/O boards) that are switched on and off.</summary>
    public interface ICommandDevice
    {
        void On(string commandName);
        void Off(string commandName);
        void DefineCommand(string name, string serialNumber, int bitPosition, string portNumber, bool onValue, bool offValue);
        System.Collections.Generic.List<CommandInfo> Commands { get; }
    }
}
