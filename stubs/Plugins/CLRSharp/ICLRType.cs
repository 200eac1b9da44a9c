// Stand-in for the CLRSharp script runtime: types, methods and fields of the loaded modules, handed on to .NET reflection.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace CLRSharp
{
	public interface ICLRType
	{
		string FullName { get; }
		Type TypeForSystem { get; }
		ICLRType[] SubTypes { get; }
		CLRSharp_Method GetMethod(string funcname, MethodParamList types);
		string[] GetFieldNames();
		CLRSharp_Field GetField(string name);
	}

	public interface ICLRType_Sharp : ICLRType
	{
	}

	public class Type_Common_CLRSharp : ICLRType_Sharp
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		CLRSharp_Environment env;
		Type type;

		public Type_Common_CLRSharp(CLRSharp_Environment env, Type type)
		{
			this.env = env;
			this.type = type;
		}

		public string FullName { get { return type.FullName; } }

		public Type TypeForSystem { get { return type; } }

		/// <summary>
		/// The generic arguments, or the element type of an array.
		/// </summary>
		public ICLRType[] SubTypes
		{
			get
			{
				Type[] subs = type.IsArray ? new Type[] { type.GetElementType() } : type.GetGenericArguments();
				return Array.ConvertAll(subs, t => env.GetType(t));
			}
		}

		/// <summary>
		/// The method (".ctor" for a constructor) whose parameters are exactly these types; null when there is none.
		/// </summary>
		public CLRSharp_Method GetMethod(string funcname, MethodParamList types)
		{
			Type[] paramTypes = types.ToTypes();
			MethodBase method;
			if (funcname == ".ctor")
			{
				method = type.GetConstructor(All & ~BindingFlags.Static, null, paramTypes, null);
			}
			else
			{
				method = type.GetMethod(funcname, All, null, paramTypes, null);
			}
			return method == null ? null : new CLRSharp_Method(method);
		}

		public string[] GetFieldNames()
		{
			return Array.ConvertAll(type.GetFields(All), f => f.Name);
		}

		public CLRSharp_Field GetField(string name)
		{
			FieldInfo field = type.GetField(name, All);
			return field == null ? null : new CLRSharp_Field(env, field);
		}
	}

	public class MethodParamList
	{
		static MethodParamList empty = new MethodParamList(new ICLRType[0]);

		ICLRType[] types;

		MethodParamList(ICLRType[] types)
		{
			this.types = types;
		}

		public static MethodParamList constEmpty()
		{
			return empty;
		}

		public static MethodParamList Make(params ICLRType[] types)
		{
			return new MethodParamList(types);
		}

		public Type[] ToTypes()
		{
			return Array.ConvertAll(types, t => t.TypeForSystem);
		}
	}

	public class CLRSharp_Method
	{
		MethodBase method;

		public CLRSharp_Method(MethodBase method)
		{
			this.method = method;
		}

		/// <summary>
		/// A constructor the scripts keep to themselves: the class makes its one instance itself.
		/// </summary>
		public bool isSingleInstance { get { return method.IsConstructor && !method.IsPublic; } }

		public object Invoke(ThreadContext context, object _this, object[] _params)
		{
			return Invoke(context, _this, _params, true);
		}

		/// <summary>
		/// Calls the method; a constructor with no object makes a new one, and run on a script instance it
		/// fills the instance's fields with what the constructor sets.
		/// </summary>
		public object Invoke(ThreadContext context, object _this, object[] _params, bool bVisual)
		{
			try
			{
				ConstructorInfo ctor = method as ConstructorInfo;
				if (ctor != null && _this == null)
				{
					return ctor.Invoke(_params);
				}
				CLRSharp_Instance instance = _this as CLRSharp_Instance;
				if (ctor != null && instance != null)
				{
					object made = ctor.Invoke(_params);
					foreach (FieldInfo field in made.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					{
						instance.Fields[field.Name] = field.GetValue(made);
					}
					return null;
				}
				return method.Invoke(_this, _params);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class CLRSharp_Field
	{
		CLRSharp_Environment env;
		FieldInfo info;

		public CLRSharp_Field(CLRSharp_Environment env, FieldInfo field)
		{
			this.env = env;
			info = field;
		}

		public bool isStatic { get { return info.IsStatic; } }

		public ICLRType FieldType { get { return env.GetType(info.FieldType); } }
	}
}
