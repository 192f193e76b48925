// Stands in for NGUI 2.x BetterList<T>: a growable array whose items sit in `buffer` up to `size`.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	// The game reads both `size` and `Count`; they are the same number.
	public int Count { get { return size; } }

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i)
			yield return buffer[i];
	}

	void Grow()
	{
		T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
		if (buffer != null && size > 0)
			Array.Copy(buffer, grown, size);
		buffer = grown;
	}

	public void Clear() { size = 0; }

	public void Release() { size = 0; buffer = null; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		if (index < 0 || index >= size)
		{
			Add(item);
			return;
		}
		Array.Copy(buffer, index, buffer, index + 1, size - index);
		buffer[index] = item;
		++size;
	}

	public bool Contains(T item)
	{
		return IndexOf(item) >= 0;
	}

	int IndexOf(T item)
	{
		EqualityComparer<T> cmp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
			if (cmp.Equals(buffer[i], item)) return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (index < 0 || index >= size) return;
		--size;
		Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public T[] ToArray()
	{
		T[] items = new T[size];
		if (size > 0) Array.Copy(buffer, items, size);
		return items;
	}

	public void Sort(Comparison<T> comparer)
	{
		if (size > 1) Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer));
	}
}
