// Unity engine stand-in: the Android bridge; a Java class name is the FullName of a .NET type (the Java-side stand-ins), reached by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly Type type;
		internal readonly object instance;

		internal AndroidJavaObject(Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		// The loaded assemblies first, then the Plugins assembly that holds the Java-side stand-ins.
		internal static Type FindClass(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null)
				?? Assembly.Load("Plugins").GetType(className);
			if (t == null)
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			return t;
		}

		static object[] Unwrap(object[] args)
		{
			return args.Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray();
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
			return (T)value;
		}

		object Invoke(string methodName, object target, BindingFlags kind, object[] args)
		{
			object[] values = Unwrap(args);
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | kind))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name == methodName && ps.Length == values.Length && ps.Zip(values, (p, v) => v == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(v)).All(ok => ok))
					return m.Invoke(target, values);
			}
			// Unity reports a Java error as an AndroidJavaException; this stub throws a plain
			// Exception whose message only looks like the Java one.
			throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
		}

		object Read(string fieldName, object target, BindingFlags kind)
		{
			FieldInfo f = type.GetField(fieldName, BindingFlags.Public | kind);
			if (f != null)
				return f.GetValue(target);
			PropertyInfo p = type.GetProperty(fieldName, BindingFlags.Public | kind);
			if (p != null)
				return p.GetValue(target);
			throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
		}

		/// <summary>
		/// This class has only these four calls; Unity's AndroidJavaObject also has
		/// Call&lt;ReturnType&gt;, Get, Set, SetStatic and Dispose.
		/// </summary>
		public void Call(string methodName, params object[] args) { Invoke(methodName, instance, BindingFlags.Instance, args); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, null, BindingFlags.Static, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Wrap<ReturnType>(Invoke(methodName, null, BindingFlags.Static, args)); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Wrap<FieldType>(Read(fieldName, null, BindingFlags.Static)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindClass(className), null) { }
	}

	public static class AndroidJNI
	{
		// Threads need no attaching here.
		public static int AttachCurrentThread() { return 0; }
	}
}
