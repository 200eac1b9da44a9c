// Stand-in for the CLRSharp script runtime: the table of delegate types the scripts may make. Scripts run as .NET code here, so their delegates are .NET delegates already.
using System;
using System.Collections.Generic;

namespace CLRSharp
{
	public interface IDelegate_BindTool
	{
	}

	public class Delegate_BindTool : IDelegate_BindTool
	{
	}

	public class Delegate_BindTool<T> : IDelegate_BindTool
	{
	}

	public class Delegate_BindTool<T1, T2> : IDelegate_BindTool
	{
	}

	public static class Delegate_Binder
	{
		static Dictionary<Type, IDelegate_BindTool> binds = new Dictionary<Type, IDelegate_BindTool>();

		public static void RegBind(Type deleType, IDelegate_BindTool bindTool)
		{
			binds[deleType] = bindTool;
		}
	}
}
