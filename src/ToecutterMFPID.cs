/// <summary>
/// Holds four string keys, each "ToecutterMFP/" followed by Body, FrontSuspension, Icon or Wheel.
/// </summary>
public class ToecutterMFPID
{
	public static string BODY = "ToecutterMFP/Body";

	public static string FRONTSUSPENSION = "ToecutterMFP/FrontSuspension";

	public static string ICON = "ToecutterMFP/Icon";

	public static string WHEEL = "ToecutterMFP/Wheel";
}
