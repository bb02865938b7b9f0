using System.Collections.Generic;

namespace Velneto.RetailPlatform.Config
{
	public enum ConfigSetCommandResult
	{
		Success,
		Failure,
		UnknownCommand,
		NotImplemented = UnknownCommand	// the border module's spelling: the set does not implement the command
	}

	public class ConfigSetCommand
	{
		public ConfigSetCommand(string commandID)
		{
			CommandID = commandID;
			Result = ConfigSetCommandResult.Failure;
		}
		public ConfigSetCommand(string commandID, Dictionary<string, object> args)
			: this(commandID)
		{
			Args = args;
		}

		public Dictionary<string, object> Args { get; private set; }
		public string CommandID { get; private set; }
		public ConfigSetCommandResult Result { get; set; } // success, failure, unknown command
		public string FailureMessage { get; set; }
	}
}
