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

		/// <summary>Fills a new component's empty fields; a copy of a prefab's component keeps empty what the prefab leaves empty.</summary>
		internal static void Fill(Component owner, Component prefab = null)
		{
			if (IsEngineType(owner.GetType())) return;
			foreach (FieldInfo f in Fields(owner.GetType()))
			{
				if (f.GetValue(owner) != null || (prefab != null && f.GetValue(prefab) == null)) continue;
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
					// A prefab refers to nothing outside itself.
					bool prefab = InPrefab(owner.gameObject);
					Component existing = owner.gameObject.components_.FirstOrDefault(c => c.GetType() == type && !c.destroyed_) ?? (prefab ? null : FindInstance(type));
					if (existing != null || prefab) return existing;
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

		static GameObject prefabs_;

		/// <summary>
		/// Makes a placeholder a prefab of the scene's data: it is kept under an inactive holder, out of the running
		/// scene, what is added to it refers to nothing outside it, and a field it leaves empty stays empty in the copies
		/// that Instantiate makes (which are scene objects).
		/// </summary>
		public static void MakePrefab(GameObject go)
		{
			if (prefabs_ == null)
			{
				prefabs_ = new GameObject("prefabs");
				prefabs_.SetActive(false);
			}
			go.transform.SetParent(prefabs_.transform, false);
		}

		internal static bool InPrefab(GameObject go) { return prefabs_ != null && go.transform.root == prefabs_.transform; }

		/// <summary>The scene's existing instance of a type, active or not.</summary>
		public static Component FindInstance(Type type)
		{
			return Engine.ExactInstances(type).FirstOrDefault();
		}
	}
}
