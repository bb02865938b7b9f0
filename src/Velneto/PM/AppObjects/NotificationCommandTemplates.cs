/*
 * Builds, per instance, a table with an HTTP method and a resource for every CommandId value, so
 * callers look a command up by id. A value set in the settings section named after the command
 * overrides a default taken from the command's name, so a new enum member gets an entry without
 * further code.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The cloud commands of the clerk notification service: each command is an HTTP method on a resource
    /// under the service's base URL. Method and resource are read from the settings
    /// (ClerkNotificationService\commands\COMMANDID: method, resource).
    /// </summary>
    public class NotificationCommandTemplates
    {
        public enum CommandId
        {
            ClearAllEvents,
            CreateHelpEvent,
            CreateErrorEvent,
            CreateAssembleEvent,
            GetStoreConfiguration,
            UpdateStoreConfiguration,
            CreateStoreConfiguration,
            SetStoreConfiguration,
        }

        public class CloudCommand
        {
            public CommandId commandId;
            public string method;
            public string resource;
        }

        private Dictionary<CommandId, CloudCommand> commands_ = new Dictionary<CommandId, CloudCommand>();

        public NotificationCommandTemplates()
        {
            foreach (CommandId id in Enum.GetValues(typeof(CommandId)))
            {
                string name = id.ToString();
                bool storeCommand = name.EndsWith("StoreConfiguration");
                // The default method comes from the name's prefix, checked in this order: Get
                // gives GET, Update or Set gives PUT, Clear gives DELETE, anything else POST. With
                // the resource default below, CreateStoreConfiguration becomes POST on
                // storeconfiguration and ClearAllEvents becomes DELETE on events.
                string method = name.StartsWith("Get") ? "GET"
                              : name.StartsWith("Update") || name.StartsWith("Set") ? "PUT"
                              : name.StartsWith("Clear") ? "DELETE" : "POST";
                string section = "ClerkNotificationService\\commands\\" + name;

                var command = new CloudCommand();
                command.commandId = id;
                command.method = Cfg.GetString(section, "method", method);
                command.resource = Cfg.GetString(section, "resource", storeCommand ? "storeconfiguration" : "events");
                commands_[id] = command;
            }
        }

        public CloudCommand GetCloudCommand(CommandId commandId)
        {
            // The constructor fills in every enum value, so only an id outside the enum's values
            // throws here.
            return commands_[commandId];
        }

        public IList<CloudCommand> GetCommandTemplates()
        {
            // The list is new, but its entries are the same objects the table holds, so changing
            // one changes what GetCloudCommand returns later.
            return new List<CloudCommand>(commands_.Values);
        }
    }
}
