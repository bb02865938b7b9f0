// Stand-in for what the DLX model (DLXEntities, Entity Framework 4) has on Windows and lacks here: SQL Server under it
// and the metadata schemas of .NET's System.Data.Entity. Here the model runs over the DLX database of the SQL Server
// stand-in (SQLite, {sql-server-data}\DLX.db) through System.Data.SQLite.Linq (the EF4 provider, invariant
// System.Data.SQLite in the programs' configs). Mono's System.Data.Entity is the EF4 runtime without its resources: the
// XSD schemas it validates the model's csdl/ssdl/msl with are read from EntityFramework.dll (EF6, the same schema
// files), which the build copies beside the programs. SQL Server's int identity columns are SQLite's INTEGER PRIMARY
// KEY columns in the stand-in: their values are read as the model's Int32. EF4 reads every type of the model's assembly
// (this library), and Mono has no WPF: the WPF types that the library's classes derive from or implement are given,
// where a program runs the model, as empty shells in assemblies of WPF's names made at run time.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace Velneto.RetailPlatform.BusinessObjects
{
    internal static class EntityFrameworkSQLite
    {
        private static bool _prepared;

        /// <summary>
        /// Makes the library's types readable, the EF4 schemas readable, |DataDirectory| (the DLXEntities connection string's folder) the SQL Server
        /// stand-in's data folder, and SQLite's integer columns the model's Int32 on each connection the provider opens.
        /// </summary>
        internal static void Prepare()
        {
            if (_prepared)
            {
                return;
            }
            _prepared = true;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => WpfShellAssembly(new AssemblyName(args.Name).Name);
            AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
            if (AppDomain.CurrentDomain.GetData("DataDirectory") == null)
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", Velneto.RetailPlatform.Config.PathAccessor.Qualify("{sql-server-data}").Replace('\\', Path.DirectorySeparatorChar));
            }
            SQLiteConnection.Changed += OnConnectionChanged;
        }

        // The WPF types that classes of the library derive from or implement (in the assembly each is in), parents first.
        private static readonly string[][] WpfShells =
        {
            new[] { "PresentationFramework", "System.Windows.FrameworkElement", null },
            new[] { "PresentationFramework", "System.Windows.Controls.Control", "System.Windows.FrameworkElement" },
            new[] { "PresentationFramework", "System.Windows.Controls.ContentControl", "System.Windows.Controls.Control" },
            new[] { "PresentationFramework", "System.Windows.Controls.UserControl", "System.Windows.Controls.ContentControl" },
            new[] { "PresentationFramework", "System.Windows.Window", "System.Windows.Controls.ContentControl" },
            new[] { "PresentationFramework", "System.Windows.Controls.Primitives.ButtonBase", "System.Windows.Controls.ContentControl" },
            new[] { "PresentationFramework", "System.Windows.Controls.Button", "System.Windows.Controls.Primitives.ButtonBase" },
            new[] { "PresentationFramework", "System.Windows.Controls.Primitives.ToggleButton", "System.Windows.Controls.Primitives.ButtonBase" },
            new[] { "PresentationFramework", "System.Windows.Controls.RadioButton", "System.Windows.Controls.Primitives.ToggleButton" },
            new[] { "PresentationFramework", "System.Windows.Controls.Primitives.RepeatButton", "System.Windows.Controls.Primitives.ButtonBase" },
            new[] { "PresentationFramework", "System.Windows.Controls.ItemsControl", "System.Windows.Controls.Control" },
            new[] { "PresentationFramework", "System.Windows.Controls.Primitives.Selector", "System.Windows.Controls.ItemsControl" },
            new[] { "PresentationFramework", "System.Windows.Controls.ListBox", "System.Windows.Controls.Primitives.Selector" },
            new[] { "PresentationFramework", "System.Windows.Controls.ComboBox", "System.Windows.Controls.Primitives.Selector" },
            new[] { "PresentationFramework", "System.Windows.Controls.Primitives.RangeBase", "System.Windows.Controls.Control" },
            new[] { "PresentationFramework", "System.Windows.Controls.Slider", "System.Windows.Controls.Primitives.RangeBase" },
            new[] { "PresentationFramework", "System.Windows.Controls.ProgressBar", "System.Windows.Controls.Primitives.RangeBase" },
            new[] { "PresentationFramework", "System.Windows.Controls.Panel", "System.Windows.FrameworkElement" },
            new[] { "PresentationFramework", "System.Windows.Controls.StackPanel", "System.Windows.Controls.Panel" },
            new[] { "PresentationFramework", "System.Windows.Controls.Grid", "System.Windows.Controls.Panel" },
            new[] { "PresentationFramework", "System.Windows.Controls.VirtualizingPanel", "System.Windows.Controls.Panel" },
            new[] { "PresentationFramework", "System.Windows.Controls.TextBlock", "System.Windows.FrameworkElement" },
            new[] { "PresentationFramework", "System.Windows.Controls.MediaElement", "System.Windows.FrameworkElement" },
            new[] { "PresentationFramework", "System.Windows.ResourceDictionary", null },
            new[] { "PresentationFramework", "System.Windows.Automation.Peers.ButtonAutomationPeer", null },
            new[] { "PresentationFramework", "System.Windows.Data.IValueConverter", "interface" },
            new[] { "PresentationFramework", "System.Windows.Data.IMultiValueConverter", "interface" },
            new[] { "PresentationFramework", "System.Windows.Markup.IStyleConnector", "interface" },
            new[] { "PresentationFramework", "System.Windows.Controls.Primitives.IScrollInfo", "interface" },
            new[] { "WindowsFormsIntegration", "System.Windows.Forms.Integration.ElementHost", "System.Windows.Forms.Control" },
        };
        private static readonly Dictionary<string, Assembly> _wpfShellAssemblies = new Dictionary<string, Assembly>();

        // The shells of a WPF assembly that Mono lacks: an assembly of that name made here with the types above.
        private static Assembly WpfShellAssembly(string name)
        {
            lock (_wpfShellAssemblies)
            {
                Assembly made;
                if (_wpfShellAssemblies.TryGetValue(name, out made))
                    return made;
                if (!Array.Exists(WpfShells, s => s[0] == name))
                    return null;
                AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run);
                ModuleBuilder module = assembly.DefineDynamicModule(name);
                var types = new Dictionary<string, Type>();
                foreach (string[] shell in WpfShells)
                {
                    if (shell[0] != name)
                        continue;
                    TypeBuilder type = shell[2] == "interface"
                        ? module.DefineType(shell[1], TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract)
                        : module.DefineType(shell[1], TypeAttributes.Public | TypeAttributes.Class,
                            shell[2] == null ? typeof(object) : types.ContainsKey(shell[2]) ? types[shell[2]] : Type.GetType(shell[2] + ", System.Windows.Forms", true));
                    types[shell[1]] = type.CreateType();
                }
                _wpfShellAssemblies[name] = assembly;
                return assembly;
            }
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name == null || !args.Name.StartsWith("System.Data.Resources.", StringComparison.Ordinal))
            {
                return null;
            }
            string schemas = Path.Combine(Path.GetDirectoryName(typeof(EntityFrameworkSQLite).Assembly.Location), "EntityFramework.dll");
            return File.Exists(schemas) ? Assembly.LoadFrom(schemas) : null;
        }

        private static void OnConnectionChanged(object sender, ConnectionEventArgs e)
        {
            SQLiteConnection connection = sender as SQLiteConnection;
            if (connection != null && e.EventType == SQLiteConnectionEventType.Opened)
            {
                connection.Flags |= SQLiteConnectionFlags.UseConnectionTypes;
                connection.AddTypeMapping("integer", DbType.Int32, false);
            }
        }
    }
}
