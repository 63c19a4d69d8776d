/// <summary>
/// Holds four string keys, each "ToecutterGoose/" followed by Body, FrontSuspension, Icon or Wheel.
/// </summary>
public class ToecutterGooseID
{
	public static string BODY = "ToecutterGoose/Body";

	public static string FRONTSUSPENSION = "ToecutterGoose/FrontSuspension";

	public static string ICON = "ToecutterGoose/Icon";

	public static string WHEEL = "ToecutterGoose/Wheel";
}
