// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI).
// There is no JVM: a Java class name is the full name of a C# stand-in class in this assembly, and
// calls go to its methods by name.
using System;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		internal readonly Type type;
		internal readonly object instance;

		public AndroidJavaObject(string className, params object[] args) : this(Find(className), null) {
			instance = Activator.CreateInstance(type, Unwrap(args));
		}

		internal AndroidJavaObject(Type type, object instance) {
			this.type = type;
			this.instance = instance;
		}

		public void Call(string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args) {
			return (T)Invoke(methodName, args);
		}

		/// <summary>
		/// Does nothing here; Unity's Dispose releases the Java object reference.
		/// </summary>
		public void Dispose() {
		}

		object Invoke(string methodName, object[] args) {
			try {
				return type.GetMethod(methodName).Invoke(instance, Unwrap(args));
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		internal static Type Find(string className) {
			Type t = typeof(AndroidJavaObject).Assembly.GetType(className);
			if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
			return t;
		}

		static object[] Unwrap(object[] args) {
			object[] plain = (object[])args.Clone();
			for (int i = 0; i < plain.Length; i++) {
				if (plain[i] is AndroidJavaObject) plain[i] = ((AndroidJavaObject)plain[i]).instance;
			}
			return plain;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(Find(className), null) {
		}

		public T GetStatic<T>(string fieldName) {
			object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
			if (typeof(T) == typeof(AndroidJavaObject)) value = new AndroidJavaObject(value.GetType(), value);
			return (T)value;
		}
	}

	public static class AndroidJNI {
		/// <summary>
		/// Both are empty here, as there is no JVM; in Unity they attach the thread to it and
		/// detach it.
		/// </summary>
		public static void AttachCurrentThread() {
		}

		public static void DetachCurrentThread() {
		}
	}
}
