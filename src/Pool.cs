using System;
using System.Collections.Generic;

/// <summary>
/// Up to size objects made by the factory as they are asked for, then handed out again in turn,
/// the oldest first.
/// </summary>
public class Pool<T>
{
	private int _size;
	private Func<T> _factory;
	private List<T> _items = new List<T>();
	private int _next;

	public Pool(int size, Func<T> factory)
	{
		_size = size;
		_factory = factory;
	}

	public T Get()
	{
		if (_items.Count < _size)
		{
			T item = _factory();
			_items.Add(item);
			return item;
		}
		T reused = _items[_next];
		_next = (_next + 1) % _size;
		return reused;
	}
}
