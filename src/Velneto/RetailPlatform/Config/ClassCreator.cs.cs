/*
 * Creates an object of a named type from an assembly file and returns null with a message instead
 * of throwing. NewInstance qualifies the path through PathAccessor, reuses an already loaded
 * assembly whose simple name matches the file name, and otherwise loads the file. The static
 * constructor hooks AssemblyResolve, so dependencies the runtime cannot find are looked up along
 * the PATH directories.
 */
using System;
using System.IO;
using System.Reflection;

namespace Velneto.RetailPlatform.Config
{
	public class ClassCreator
	{
		static ClassCreator()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		public static object NewInstance(string assemblyName, string typeName, out string message)
		{
			try
			{
				message = null;
				string qualifiedPath = PathAccessor.Qualify(assemblyName);
				Assembly assembly = LoadedAssembly(qualifiedPath) ?? Assembly.LoadFile(qualifiedPath);
				if (assembly == null)
				{
					message = "Could not load configset assembly file: " + qualifiedPath;
					return null;
				}

				Type type = assembly.GetType(typeName);
				if (type == null)
				{
					message = "Could not get configset type: " + typeName;
					return null;
				}

				// Needs a public parameterless constructor; any failure here lands in the catch
				// and comes back as message.
				object obj = Activator.CreateInstance(type);

				return obj;
			}
			catch(Exception e1)
			{
				message = e1.Message;
				return null;
			}
		}

		// The assembly of that file name when it is loaded already (the configset types are in the one library):
		// loading its file a second time would give a second copy of every type.
		private static Assembly LoadedAssembly(string path)
		{
			string name = Path.GetFileNameWithoutExtension(path);
			foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (string.Equals(loaded.GetName().Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return loaded;
				}
			}
			return null;
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = args.Name;
			string[] strs = name.Split(new char[] {','});
			// Keeps only the simple name, so "Foo.Bar, Culture=neutral, PublicKeyToken=null"
			// becomes Foo.Bar.dll.
			string assemblyname = strs[0] + ".dll";

			string path = SearchPath(assemblyname);
			if (path == null)
			{
				// Returning null tells the runtime that this handler could not resolve the
				// assembly.
				return null;
			}

			try
			{
				Assembly assembly = Assembly.LoadFile(path);
				return assembly;
			}
			catch
			{
				return null;
			}
		}


		private static string SearchPath(string fileName)
		{
			string path = Environment.GetEnvironmentVariable("PATH");
			// Directories are tried in PATH order and the first one containing the file wins.
			string[] paths = path.Split(new char[] {';'});
			foreach (string p in paths)
			{
				string full_path = Path.Combine(p, fileName);
				if (File.Exists(full_path))
				{
					return full_path;
				}
			}
			return null;
		}
	}
}
