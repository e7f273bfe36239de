// Stand-in for UnityEngine's Android bridge (AndroidJNI, AndroidJavaClass, AndroidJavaObject). There is no Java
// side here: the activity answers every call with nothing paid (the T store payment plug-in answers unpaid).
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaObject : IDisposable
	{
		public string className { get; }
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public T Call<T>(string method, params object[] args)
		{
			Debug.Log("AndroidJavaObject " + className + "." + method + ": unpaid");
			return default(T);
		}
		public void Call(string method, params object[] args) { Call<object>(method, args); }
		public T GetStatic<T>(string field)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
			return default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
