// Stand-in for what the DLX model (DLXEntities, Entity Framework 4) has on Windows and lacks here: SQL Server under it
// and the metadata schemas of .NET's System.Data.Entity. Here the model runs over the DLX database of the SQL Server
// stand-in (SQLite, {sql-server-data}\DLX.db) through System.Data.SQLite.Linq (the EF4 provider, invariant
// System.Data.SQLite in the programs' configs). Mono's System.Data.Entity is the EF4 runtime without its resources: the
// XSD schemas it validates the model's csdl/ssdl/msl with are read from EntityFramework.dll (EF6, the same schema
// files), which the build copies beside the programs. SQL Server's int identity columns are SQLite's INTEGER PRIMARY
// KEY columns in the stand-in: their values are read as the model's Int32.
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace Velneto.RetailPlatform.BusinessObjects
{
    internal static class EntityFrameworkSQLite
    {
        private static bool _prepared;

        /// <summary>
        /// Makes the EF4 schemas readable, |DataDirectory| (the DLXEntities connection string's folder) the SQL Server
        /// stand-in's data folder, and SQLite's integer columns the model's Int32 on each connection the provider opens.
        /// </summary>
        internal static void Prepare()
        {
            if (_prepared)
            {
                return;
            }
            _prepared = true;
            AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
            if (AppDomain.CurrentDomain.GetData("DataDirectory") == null)
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", Velneto.RetailPlatform.Config.PathAccessor.Qualify("{sql-server-data}").Replace('\\', Path.DirectorySeparatorChar));
            }
            SQLiteConnection.Changed += OnConnectionChanged;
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
