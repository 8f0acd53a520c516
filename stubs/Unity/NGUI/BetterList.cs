// Stand-in for NGUI's BetterList<T> (headless): a growable list with a public size, as the CSV reader returns it.
using System;

public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public T this[int i]
	{
		get => buffer[i];
		set => buffer[i] = value;
	}

	public void Add(T item)
	{
		if (buffer == null) buffer = new T[8];
		else if (size == buffer.Length) Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}

	public void Clear() => size = 0;

	public T[] ToArray()
	{
		var copy = new T[size];
		if (size > 0) Array.Copy(buffer, copy, size);
		return copy;
	}
}
