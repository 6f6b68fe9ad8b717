/*
 * Builds scene objects in code. Two helpers create a named object at a world position or under a
 * parent. A third builds a prefab through Engine.BuildAsset. The rest are extension methods that
 * attach a collider, tag, scale, animation clip, texture or renderer and then return the object
 * they were given, so one chained line can set up an object, as in Kit.Obj("Quit", -4, 0).Box(3,
 * 0.8f).
 */
using System;
using UnityEngine;

// Small helpers for writing scenes as data: names, hierarchy, positions, colliders, tags, clips.
static class Kit
{
	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Child(this GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// Passing false keeps the local values, so the local position set next is measured from
		// the parent, wherever the parent sits in the world.
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A prefab (an asset): not in the scene until Instantiate clones it.
	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		return Engine.BuildAsset(() =>
		{
			var go = new GameObject(name);
			build(go);
			return go;
		});
	}

	public static GameObject Box(this GameObject go, float w = 1, float h = 1, float d = 1)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
		return go;
	}

	public static GameObject Sphere(this GameObject go, float radius)
	{
		go.AddComponent<SphereCollider>().radius = radius;
		return go;
	}

	public static GameObject Tagged(this GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	public static GameObject Scaled(this GameObject go, float x, float y, float z = 1)
	{
		go.transform.localScale = new Vector3(x, y, z);
		return go;
	}

	// A clip of the object's Animation: its length and the functions its events call.
	public static GameObject Clip(this GameObject go, string name, float length, params (float time, string function)[] events)
	{
		AnimationState state = go.GetComponent<Animation>().AddClip(name, length);
		foreach (var e in events) state.AddEvent(e.time, e.function);
		return go;
	}

	public static GameObject Texture(this GameObject go, string resource)
	{
		// Because of as, a loaded asset that is not a Texture leaves mainTexture null instead of
		// throwing.
		go.GetComponent<Renderer>().sharedMaterial = new Material { name = resource, mainTexture = Resources.Load(resource) as Texture };
		return go;
	}

	public static GameObject Visible(this GameObject go, float w = 1, float h = 1)
	{
		// The depth is fixed at 1; only width and height are chosen.
		go.AddComponent<MeshRenderer>().size = new Vector3(w, h, 1);
		return go;
	}
}
