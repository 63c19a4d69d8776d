/// <summary>
/// Holds four string keys, each "The1982Flynn/" followed by Body, FrontSuspension, Icon or Wheel.
/// </summary>
public class The1982FlynnID
{
	public static string BODY = "The1982Flynn/Body";

	public static string FRONTSUSPENSION = "The1982Flynn/FrontSuspension";

	public static string ICON = "The1982Flynn/Icon";

	public static string WHEEL = "The1982Flynn/Wheel";
}
