// Stand-in for Unity's ContextMenu attribute (UnityEngine): marks editor helper methods; nothing reads it here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name) { }
	}
}
