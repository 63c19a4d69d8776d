using System.Collections.Generic;

/// <summary>
/// Items with weights; Pick draws one, each as likely as its share of the total weight.
/// </summary>
public class WeightedList<T>
{
	public class ListElement<U>
	{
		public U obj;
		public int weight;
	}

	private List<ListElement<T>> _list;
	private System.Random _random;

	public WeightedList(int seed)
	{
		_list = new List<ListElement<T>>();
		_random = new System.Random(seed);
	}

	public void Add(T obj, int weight)
	{
		_list.Add(new ListElement<T> { obj = obj, weight = weight });
	}

	public T Pick()
	{
		int total = 0;
		foreach (ListElement<T> element in _list)
		{
			total += element.weight;
		}
		int roll = _random.Next(total);
		foreach (ListElement<T> element in _list)
		{
			roll -= element.weight;
			if (roll < 0)
			{
				return element.obj;
			}
		}
		return default(T);
	}

	public List<ListElement<T>> GetList()
	{
		return _list;
	}
}
