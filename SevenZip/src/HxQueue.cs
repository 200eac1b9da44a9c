using System.Collections.Generic;

/// <summary>
/// Named cache kept in the order things were added. A name not held reads as null; entries can
/// also be read and cleared by position.
/// </summary>
public class HxQueue<T> where T : class
{
	private List<string> names = new List<string>();
	private List<T> items = new List<T>();

	public int Count
	{
		get { return items.Count; }
	}

	public T this[string name]
	{
		get
		{
			int i = names.IndexOf(name);
			return i < 0 ? null : items[i];
		}
	}

	public T this[int index]
	{
		get { return items[index]; }
		set { items[index] = value; }
	}

	/// <summary>
	/// A name already held keeps its entry, unless that entry is null.
	/// </summary>
	public void Add(string name, T item)
	{
		int i = names.IndexOf(name);
		if (i < 0)
		{
			names.Add(name);
			items.Add(item);
		}
		else if (items[i] == null)
		{
			items[i] = item;
		}
	}

	public void Replace(string name, T item)
	{
		int i = names.IndexOf(name);
		if (i < 0)
		{
			names.Add(name);
			items.Add(item);
		}
		else
		{
			items[i] = item;
		}
	}

	public void Remove(string name)
	{
		int i = names.IndexOf(name);
		if (i >= 0)
		{
			names.RemoveAt(i);
			items.RemoveAt(i);
		}
	}

	public void Clear()
	{
		names.Clear();
		items.Clear();
	}
}
