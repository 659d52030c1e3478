// Stand-in for the Unity engine's Java bridge (host program, not rebuilt): there is no Java VM here,
// so every call is written to the log and answers the type's default.
using System;

namespace UnityEngine
{
	public struct jvalue { }

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("new", args); }
		protected void Record(string method, object[] args) { Debug.Log("Java " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { Record(fieldName, new object[0]); return default(T); }
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }
		public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[args.Length]; }
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Debug.Log("Java CallObjectMethod(" + args.Length + " arguments)");
			return IntPtr.Zero;
		}
	}
}
