// Stand-in for the game engine: loading from the game's Resources folder, the serialized-field
// filler (the engine's scene and prefab loading) and Instantiate's deep copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Reads the Resources folder shipped with the game. NAME.prefab is a blank placeholder prefab
	/// (one component type name a line); any other file is a blank Texture2D named after it.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			if (s_Loaded.TryGetValue(path, out Object loaded))
				return loaded;
			string prefab = Path.Combine(RootPath, path + ".prefab");
			if (File.Exists(prefab))
				loaded = LoadPrefab(path, File.ReadAllLines(prefab));
			else if (Directory.Exists(Path.GetDirectoryName(Path.Combine(RootPath, path)))
				&& Directory.GetFiles(Path.GetDirectoryName(Path.Combine(RootPath, path)), Path.GetFileName(path) + ".*").Length > 0)
				loaded = new Texture2D { name = Path.GetFileName(path) };
			if (loaded != null)
				s_Loaded[path] = loaded;
			return loaded;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object loaded = Load(path);
			return systemTypeInstance.IsInstanceOfType(loaded) ? loaded : null;
		}

		/// <summary>
		/// Lets go of every loaded asset; the next Load reads it again.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
			s_Loaded.Clear();
		}

		private static GameObject LoadPrefab(string path, string[] componentNames)
		{
			GameObject prefab = new GameObject(Path.GetFileName(path), true);
			foreach (string line in componentNames.Select(l => l.Trim()).Where(l => l.Length > 0))
			{
				Type type = FindType(line);
				if (type == null)
					Debug.LogError("Resources: no component type " + line + " in " + path);
				else
					SerializedFields.Fill(prefab.AddComponent(type));
			}
			return prefab;
		}

		private static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
				.FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
		}
	}

	/// <summary>
	/// Plays the part of the engine's scene and prefab loading: fills what the editor would have
	/// assigned with blank objects.
	/// </summary>
	public static class SerializedFields
	{
		public static void Fill(Component target)
		{
			Fill(target, target.gameObject);
		}

		/// <summary>
		/// Every null public field of target whose type is a GameObject or a component gets a new
		/// child of owner named after the field (its component filled in turn), an asset type a
		/// blank asset, and a null array an empty one.
		/// </summary>
		public static void Fill(object target, GameObject owner)
		{
			Fill(target, owner, new HashSet<Type> { target.GetType() });
		}

		private static void Fill(object target, GameObject owner, HashSet<Type> path)
		{
			foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
					continue;
				object value = field.GetValue(target);
				if (value is Object o ? o : value != null)
					continue;
				Type type = field.FieldType;
				if (type.IsArray)
				{
					field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (type == typeof(GameObject))
				{
					field.SetValue(target, NewChild(owner, field.Name));
				}
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !path.Contains(type))
				{
					GameObject child = NewChild(owner, field.Name);
					Component component = type == typeof(Transform) ? child.transform : child.AddComponent(type);
					field.SetValue(target, component);
					path.Add(type);
					Fill(component, child, path);
					path.Remove(type);
				}
				else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
				{
					Object asset = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
					asset.name = field.Name;
					field.SetValue(target, asset);
				}
			}
		}

		private static GameObject NewChild(GameObject owner, string name)
		{
			GameObject child = new GameObject(name, owner.m_IsAsset);
			child.transform.parent = owner.transform;
			return child;
		}
	}

	/// <summary>
	/// Instantiate: a deep copy of a game object tree with its components; fields that point inside
	/// the copied tree point at the copies.
	/// </summary>
	internal static class Cloner
	{
		public static Object Clone(Object original)
		{
			if (original is Component component)
				return ((GameObject)Clone(component.gameObject)).m_Components[component.gameObject.m_Components.IndexOf(component)];
			if (!(original is GameObject go))
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name;
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(go, map);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
				CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (root.activeInHierarchy)
				root.ActivationChanged(true);
			return root;
		}

		private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(false);
			copy.layer = original.layer;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.CopyFrom(original.transform);
			foreach (Component c in original.m_Components.Where(c => !(c is Transform)))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = copy;
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.Children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.CopyFrom(child);
			}
			// Set without messages: the whole tree wakes once it is complete.
			copy.SetActiveSilently(original.activeSelf);
			return copy;
		}

		private static void CopyFields(Component original, Component copy, Dictionary<Object, Object> map)
		{
			copy.CopyFrom(original);
			for (Type t = original.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
						continue;
					object value = field.GetValue(original);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					else if (value is Object[] array)
					{
						Array copied = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
						{
							if (array[i] != null && map.TryGetValue(array[i], out Object m))
								copied.SetValue(m, i);
						}
						value = copied;
					}
					field.SetValue(copy, value);
				}
			}
		}
	}
}
