// Stand-in for the NGUI kit's BetterList<T>: a growable list whose count is the public `size`.
using System.Collections.Generic;

public class BetterList<T> {
	private List<T> items = new List<T>();

	public int size { get { return items.Count; } }

	public T this[int i] {
		get { return items[i]; }
		set { items[i] = value; }
	}

	public void Add(T item) { items.Add(item); }
	public bool Contains(T item) { return items.Contains(item); }
	public void RemoveAt(int index) { items.RemoveAt(index); }
	public void Clear() { items.Clear(); }
}
