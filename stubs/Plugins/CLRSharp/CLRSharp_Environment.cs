// Stand-in for the CLRSharp script runtime: the environment that loads script assemblies and finds their types, here through .NET reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Mono.Cecil.Cil;

namespace CLRSharp
{
	public interface ICLRSharp_Logger
	{
		void Log(string str);
		void Log_Warning(string str);
		void Log_Error(string str);
	}

	public class CLRSharp_Environment
	{
		public ICLRSharp_Logger logger;

		// Newest first, so a type loaded again is found in its latest module.
		List<Assembly> assemblies = new List<Assembly>();
		Dictionary<Type, ICLRType> types = new Dictionary<Type, ICLRType>();
		ScriptLoadContext loadContext = new ScriptLoadContext();

		public CLRSharp_Environment(ICLRSharp_Logger logger)
		{
			this.logger = logger;
		}

		/// <summary>
		/// Loads a module's bytes. .NET reads portable pdb symbols itself; mdb ones it cannot read, so they are left out.
		/// </summary>
		public void LoadModule(Stream dllStream, Stream pdbStream, ISymbolReaderProvider symbolProvider)
		{
			if (pdbStream == null || symbolProvider is Mono.Cecil.Mdb.MdbReaderProvider)
			{
				AddSerachAssembly(loadContext.LoadFromStream(dllStream));
			}
			else
			{
				AddSerachAssembly(loadContext.LoadFromStream(dllStream, pdbStream));
			}
		}

		public void AddSerachAssembly(Assembly assembly)
		{
			assemblies.Insert(0, assembly);
			logger.Log("CLRSharp load module: " + assembly.GetName().Name);
		}

		/// <summary>
		/// A type of the loaded modules by full name; null when none has it.
		/// </summary>
		public ICLRType GetType(string fullname)
		{
			foreach (Assembly assembly in assemblies)
			{
				Type type = assembly.GetType(fullname);
				if (type != null)
				{
					return GetType(type);
				}
			}
			return null;
		}

		public ICLRType GetType(Type type)
		{
			ICLRType clrType;
			if (!types.TryGetValue(type, out clrType))
			{
				clrType = new Type_Common_CLRSharp(this, type);
				types.Add(type, clrType);
			}
			return clrType;
		}

		/// <summary>
		/// Resolves a module's references to the assemblies the running program has already loaded, so the
		/// module sees the same types and statics as the program; one not loaded yet is left to the default context.
		/// </summary>
		class ScriptLoadContext : AssemblyLoadContext
		{
			protected override Assembly Load(AssemblyName assemblyName)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (assembly.GetName().Name == assemblyName.Name)
					{
						return assembly;
					}
				}
				return null;
			}
		}
	}

	public class ThreadContext
	{
		[ThreadStatic]
		public static ThreadContext activeContext;

		public CLRSharp_Environment environment;

		public ThreadContext(CLRSharp_Environment env)
		{
			environment = env;
			activeContext = this;
		}
	}
}
