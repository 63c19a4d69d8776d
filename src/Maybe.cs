/// <summary>
/// A value that may not have been set yet.
/// </summary>
public class Maybe<T>
{
	private T _value;
	private bool _isSet;

	public bool IsSet()
	{
		return _isSet;
	}

	public T Get()
	{
		return _value;
	}

	public void Set(T value)
	{
		_value = value;
		_isSet = true;
	}
}
