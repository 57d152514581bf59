// Stand-in for Unity's bridge to Android's Java side: there is no Java side here, so each call is
// written to the console as class.method(arguments).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		/// <summary>
		/// Java setters such as Intent's return the object itself.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return this is T self ? self : default;
		}

		public T GetStatic<T>(string fieldName)
		{
			string name = className + "." + fieldName;
			return typeof(T) == typeof(string) ? (T)(object)name : (T)(object)new AndroidJavaObject(name);
		}

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
