// Unity engine stand-in: Instantiate's copy of a hierarchy; fields that pointed inside the original point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original)
		{
			if (original == null)
				throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Unity's Instantiate copies other objects too, such as materials or scriptable
			// objects; here anything that is not a game object or component logs an error and
			// gives null.
			if (source == null)
			{
				Debug.LogError("Instantiate: only game objects and components are copied here, not " + original);
				return null;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, map);
			Engine.Adopt(new[] { copy });
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var d = new GameObject(s.name, true) { tag = s.tag, layer = s.layer };
			d.selfActive = s.selfActive;
			map[s] = d;
			map[s.transform] = d.transform;
			Transform t = d.transform;
			t.localPosition = s.transform.localPosition;
			t.localRotation = s.transform.localRotation;
			t.localScale = s.transform.localScale;
			if (parent != null)
				t.Attach(parent);
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = d;
				d.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
				if (c is Behaviour b)
					((Behaviour)n).enabled = b.enabled;
			}
			foreach (Transform child in s.transform.children)
				CopyTree(child.go, t, map, pairs);
			return d;
		}

		// Game and plugin scripts: the fields Unity would serialize. The engine's own components: all their data.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					// Private fields of game scripts are copied here as well as public ones; Unity
					// copies a private script field only when it carries SerializeField.
					if (!engineType && (f.IsInitOnly || !Serializable(f.FieldType)))
						continue;
					f.SetValue(to, Copy(f.GetValue(from), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IDictionary).IsAssignableFrom(t));
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value == null)
				return null;
			if (value is Object uo)
				return map.TryGetValue(uo, out object mapped) ? mapped : uo;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string || value is Type)
				return value;
			if (map.TryGetValue(value, out object done))
				return done;
			if (value is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[value] = n;
				for (int i = 0; i < a.Length; i++)
					n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && (value is IList || value is IDictionary))
			{
				object n = Activator.CreateInstance(t);
				map[value] = n;
				if (value is IList list)
					foreach (object item in list)
						((IList)n).Add(Copy(item, map));
				else
					foreach (DictionaryEntry e in (IDictionary)value)
						((IDictionary)n)[Copy(e.Key, map)] = Copy(e.Value, map);
				return n;
			}
			if (typeof(Delegate).IsAssignableFrom(t))
				return null;
			if (!t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly)
				return value;
			object o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			map[value] = o;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Fields))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						f.SetValue(o, Copy(f.GetValue(value), map));
			return o;
		}
	}
}
