// Stand-in for the scene and prefab data that Unity would deserialize into a component's fields:
// each null public or [SerializeField] field of a Unity object type gets a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneFill
	{
		/// <summary>Elements of each array field: enough for every index the code uses (49 castles).</summary>
		public const int ArrayCount = 49;
		static readonly Assembly engine_ = typeof(SceneFill).Assembly;

		internal static void Reset() { }

		static bool IsEngineType(Type t) { return t.Assembly == engine_; }

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
						yield return f;
		}

		internal static void Fill(Component owner)
		{
			if (IsEngineType(owner.GetType())) return;
			foreach (FieldInfo f in Fields(owner.GetType()))
			{
				if (f.GetValue(owner) != null) continue;
				Type ft = f.FieldType;
				string name = owner.gameObject.name + "." + f.Name;
				object value = null;
				if (ft == typeof(string)) value = "";
				else if (ft.IsArray && ft.GetArrayRank() == 1)
				{
					Type et = ft.GetElementType();
					Array arr = Array.CreateInstance(et, ArrayCount);
					if (typeof(Object).IsAssignableFrom(et))
						for (int i = 0; i < ArrayCount; i++) arr.SetValue(Make(owner, et, name + "[" + i + "]", true), i);
					value = arr;
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
				else if (typeof(Object).IsAssignableFrom(ft)) value = Make(owner, ft, name, false);
				if (value != null) f.SetValue(owner, value);
			}
		}

		/// <summary>A blank placeholder of a Unity object type; the project's own component types take the scene's instance unless fresh.</summary>
		static Object Make(Component owner, Type type, string name, bool fresh)
		{
			if (type == typeof(GameObject)) return Child(owner, name);
			if (type == typeof(Transform)) return Child(owner, name).transform;
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				if (!IsEngineType(type) && !fresh)
				{
					// A prefab's own component comes first (a card's event handler), then the scene's.
					Component existing = owner.gameObject.components_.FirstOrDefault(c => c.GetType() == type && !c.destroyed_) ?? FindInstance(type);
					if (existing != null) return existing;
					var go = new GameObject(type.Name) { placeholder_ = true };
					return go.AddComponent(type);
				}
				return Child(owner, name).AddComponent(type);
			}
			if (type == typeof(Object) || type.IsAbstract) return null;
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		static GameObject Child(Component owner, string name)
		{
			var go = new GameObject(name) { placeholder_ = true };
			go.transform.SetParent(owner.transform, false);
			return go;
		}

		/// <summary>The scene's existing instance of a type, active or not.</summary>
		public static Component FindInstance(Type type)
		{
			return Engine.ExactInstances(type).FirstOrDefault();
		}
	}
}
