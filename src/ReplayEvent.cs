/// <summary>
/// Something that happened during a recorded ride, at the sample it happened at.
/// </summary>
public class ReplayEvent
{
	public enum Type
	{
		crash,
		overdriveStart,
		overdriveStop,
		slamStart,
		slamEnd,
		mineItem,
		forceItemStart,
		forceItemStop
	}

	private int _frame;
	private Type _type;

	public ReplayEvent(int frame, Type type)
	{
		_frame = frame;
		_type = type;
	}

	public int Frame()
	{
		return _frame;
	}

	public Type EventType()
	{
		return _type;
	}
}
