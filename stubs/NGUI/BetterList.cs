// Stand-in for the NGUI kit's BetterList<T>: a growable list whose count is the public `size`.
using System;

public class BetterList<T> {
	public T[] buffer = new T[0];
	public int size;

	public T this[int i] {
		get { return buffer[Check(i)]; }
		set { buffer[Check(i)] = value; }
	}

	public void Add(T item) {
		if (size == buffer.Length) {
			Array.Resize(ref buffer, Math.Max(8, size * 2));
		}
		buffer[size++] = item;
	}

	public bool Contains(T item) {
		return Array.IndexOf(buffer, item, 0, size) >= 0;
	}

	public void RemoveAt(int index) {
		Check(index);
		size--;
		Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public void Clear() {
		Array.Clear(buffer, 0, size);
		size = 0;
	}

	private int Check(int i) {
		if (i < 0 || i >= size) {
			throw new IndexOutOfRangeException("BetterList index " + i + " of size " + size);
		}
		return i;
	}
}
