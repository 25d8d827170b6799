// Stand-in for NGUI's BetterList, written for this project from the way the game calls it.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
	// Growable buffer: the first `size` entries of `buffer` are the list.
	public T[] buffer = new T[0];
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}

	public void Clear() { size = 0; }

	public bool Remove(T item)
	{
		EqualityComparer<T> comparer = EqualityComparer<T>.Default;
		for (int i = 0; i < size; i++)
		{
			if (!comparer.Equals(buffer[i], item)) continue;
			size--;
			Array.Copy(buffer, i + 1, buffer, i, size - i);
			buffer[size] = default(T);
			return true;
		}
		return false;
	}
}
