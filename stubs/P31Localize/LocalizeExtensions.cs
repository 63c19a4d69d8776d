// Stand-in for the Prime31 localization extensions' namespace. The game localizes through its own
// Strings table (StringLocalizationExtension); nothing of this namespace is called.
namespace P31.Extensions.Localize
{
	public static class LocalizeExtensions
	{
	}
}
