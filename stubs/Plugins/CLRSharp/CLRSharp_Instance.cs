// Stand-in for the CLRSharp script runtime: an instance of a script class, its fields kept by name.
using System.Collections.Generic;

namespace CLRSharp
{
	public class CLRSharp_Instance
	{
		public ICLRType_Sharp type;

		public Dictionary<string, object> Fields = new Dictionary<string, object>();

		public CLRSharp_Instance(ICLRType_Sharp type)
		{
			this.type = type;
		}
	}

	/// <summary>
	/// A value the runtime hands back boxed.
	/// </summary>
	public class VBox
	{
		public object v;

		public object BoxStack()
		{
			return v;
		}
	}
}
