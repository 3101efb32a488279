using System;
using System.Collections.Generic;

namespace OBTAVEL {
	/// <summary>
	/// Marks a static method run once at launch by OBTAVELInitializer; early ones run first.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class AwakeStatic : Attribute {
		internal static readonly HashSet<Type> done = new HashSet<Type>();
		public readonly bool early;

		public AwakeStatic(bool early = true) {
			this.early = early;
		}

		/// <summary>
		/// Marks the type's static start as done, so it is not run again.
		/// </summary>
		public static void Done(Type type) {
			done.Add(type);
		}
	}
}
