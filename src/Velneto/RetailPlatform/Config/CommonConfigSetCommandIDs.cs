/*
 * Shared command ID string constants, each equal to its own name.
 */
namespace Velneto.RetailPlatform.Config
{
	public class CommonConfigSetCommandIDs
	{
		public const string SuspendAutoSave = "SuspendAutoSave";
		public const string ResumeAutoSave = "ResumeAutoSave";
	}
}
