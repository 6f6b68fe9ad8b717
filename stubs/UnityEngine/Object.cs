// Engine stand-in (UnityEngine): Object, with Unity's "destroyed equals null", Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		string m_Name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? string.Empty; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!(obj is null) && !obj.destroyed) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// The root of any hierarchy is marked persistent, even when a child is passed; Unity
			// applies DontDestroyOnLoad only to root GameObjects and components on them.
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.SetWorld(position ?? source.transform.position, rotation ?? source.transform.rotation, source.transform.lossyScale);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			Engine.Register(clone);
			if (original is GameObject) return clone;
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfRaw = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.AttachRaw(go.transform);
			}
			return go;
		}

		// Serialized state goes across: public and [SerializeField] fields of scripts, every field of engine components.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabledRaw = b.enabledRaw;
			to.OnCloned(from);
		}

		/// <summary>
		/// Only references to objects inside the copied hierarchy, and arrays of Object, are
		/// remapped; any other reference, such as a List or a serializable class instance, is
		/// shared by original and clone, whereas Unity's serialized copy gives the clone its own.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
