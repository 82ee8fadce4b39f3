// Scene-building helpers for the host: objects, components, prefabs, and serialized fields filled as an
// inspector would hold them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Build {
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// AddComponent, set the named fields (name, value, name, value...), then fill the rest.
	public static T Add<T>(GameObject go, params object[] fields) where T : Component {
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
		Fill(c);
		return c;
	}

	public static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	public static T Child<T>(GameObject parent, string name) where T : Component { return Add<T>(Obj(name, parent)); }

	public static GameObject Prefab(string path) { return Engine.NewPrefab(path); }

	// Every still-null serialized field holding an object gets a new child named after the field, carrying
	// the field's component type.
	public static void Fill(Component c) {
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Fields)) {
				if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
				if ((UnityEngine.Object)f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
				else if (f.FieldType == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) {
					Component made = Obj(f.Name, c.gameObject).AddComponent(f.FieldType);
					f.SetValue(c, made);
					Fill(made);
				}
			}
	}

	public static void Set(object target, string field, object value) { Find(target, field).SetValue(target, value); }
	public static T Get<T>(object target, string field) { return (T)Find(target, field).GetValue(target); }
	static FieldInfo Find(object target, string field) {
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, Fields);
			if (f != null) return f;
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + field);
	}
}
