/// <summary>
/// A page of MetroWidgetPager: it builds its widget when it comes near the current page.
/// </summary>
public interface IWidgetPagerPage
{
	MetroWidget GetPage();
	void Refresh();
	void OnEnableChange(bool enable);
}
