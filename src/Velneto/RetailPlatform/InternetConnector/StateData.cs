namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// The state data class to be used by different IState implementations.
    /// </summary>
    public class StateData
    {
        /// <summary>
        /// The only constructor.
        /// </summary>
        public StateData(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// the name of this state data.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// the value of this state data.
        /// </summary>
        public string Value { get; private set; }
    }

}
