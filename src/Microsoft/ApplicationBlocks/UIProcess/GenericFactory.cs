using System;
using System.Reflection;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Creates the objects that the UIP configuration names by type.
	/// A type is looked up by its full name in the loaded assemblies; an
	/// assembly part ("Type, Assembly") is used when that assembly can be
	/// loaded and ignored otherwise (the kiosk's classes are all in one library).
	/// </summary>
	public sealed class GenericFactory
	{
		private GenericFactory()
		{
		}

		public static object Create(ObjectTypeSettings settings)
		{
			return Create(settings, new object[0]);
		}

		public static object Create(ObjectTypeSettings settings, object[] args)
		{
			Type type = GetType(settings.Type);
			try
			{
				return Activator.CreateInstance(type, args);
			}
			catch (TargetInvocationException e)
			{
				throw new UIPException("Cannot create " + settings.Name + " (" + type.FullName + "): " + e.InnerException.Message, e.InnerException);
			}
			catch (MissingMethodException e)
			{
				throw new UIPException("Cannot create " + settings.Name + " (" + type.FullName + "): " + e.Message, e);
			}
		}

		/// <summary>The type that a configuration names ("Namespace.Class[, Assembly...]").</summary>
		public static Type GetType(string typeName)
		{
			Type type = null;
			if (typeName != null && typeName.Length > 0)
			{
				string name = typeName;
				int comma = typeName.IndexOf(',');
				if (comma >= 0)
				{
					name = typeName.Substring(0, comma).Trim();
					try
					{
						type = Type.GetType(typeName, false);
					}
					catch (Exception)
					{
						type = null;
					}
				}
				if (type == null)
					type = Type.GetType(name, false);
				if (type == null)
				{
					foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						type = assembly.GetType(name, false);
						if (type != null)
							break;
					}
				}
			}
			if (type == null)
				throw new UIPException("UIP configuration: type \"" + typeName + "\" not found.");
			return type;
		}
	}
}
