/*
 * Shows the license earned for a stamp count as an icon, plus a stat bar for progress toward the
 * next license, both taken from MissionManager. SetNewValue animates the bar by the change in
 * progress. When the bar reports full, OnLicenseBarFull stores the bar's callback, advances the
 * icon up to License5 and raises OnLicenseUnlocked with OnHandledLicenseBarFull. The listener
 * calls that back, which runs the stored callback once and animates toward the current stamp
 * progress. EndAnimation snaps the bar and icon to the final stamp state.
 */
using System;

public class MetroWidgetLicenseBar : MetroWidget
{
	const float _height = 1;

	#region events

	/// <summary>
	/// The listener must call the passed Action, or the stored bar callback never runs.
	/// </summary>
	public event Action<LicenseID, Action> OnLicenseUnlocked;

	#endregion

	#region members

	/// <summary>
	/// Bar callback held between the bar filling and the listener answering.
	/// </summary>
	private Action _pendingNewLicenseHandle;

	protected MetroIcon _icon;
	protected MetroWidgetStatBar _progressBar;
	private LicenseID _currentLicense;
	private bool _labelPositionSet;
	private float _endW;
	private float _fullWidth;
	private float _scale;

	#endregion

	#region properties

	public bool IsAnimating { get { return _progressBar.IsAnimating; } }
	public bool IsPaused { get; private set; }

	#endregion

	#region setup

	public static MetroWidgetLicenseBar Create(int stamps, float scale = 1.5f)
	{
		return new UnityEngine.GameObject(typeof(MetroWidgetLicenseBar).ToString())
		{
			transform = {position = UnityEngine.Vector3.zero}
		}.AddComponent<MetroWidgetLicenseBar>().Setup(stamps, scale);
	}

	protected MetroWidgetLicenseBar Setup(int stamps, float scale)
	{
		_currentLicense = MissionManager.GetLicenseID(stamps);
		_scale = scale;
		SetPadding(0, 0f);

		_icon = MetroIcon.Create(MissionManager.GetLicenseIconName(_currentLicense), scale);
		_icon.transform.parent = transform;

		_progressBar = MetroWidgetStatBar.Create(MissionManager.GetLicenseProgress(stamps), 3, _height, 1);
		_progressBar.transform.parent = transform;
		_progressBar.OnBarFull += OnLicenseBarFull;
		return this;
	}

	#endregion

	public override void LayoutChilds()
	{
		var width = _zone.width;
		var halfWidth = width * 0.5f;

		var iconWidth = RendererBounds.ComputeBounds(_icon.transform).size.x;
		var halfIconWidth = iconWidth * 0.5f;
		// Left-aligns the icon: its left edge sits on the zone's left edge.
		_icon.transform.localPosition = new UnityEngine.Vector3(-halfWidth + halfIconWidth, 0, -0.2f);

		_progressBar.Layout(_zone);
		_progressBar.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);

		base.LayoutChilds();
	}

	public void SetNewValue(float progress)
	{
		// Passes the difference. For example, a bar at 0.4 moving to 0.9 gets a boost of 0.5.
		_progressBar.SetStatBoost(progress - _progressBar.Progress, true);
	}

	public void EndAnimation(int stamps)
	{
		_progressBar.SetValue(MissionManager.GetLicenseProgress(stamps));
		//in the end there still could be an open reset or unlock animation
		LicenseID newLicense = MissionManager.GetLicenseID(stamps);
		bool iconChanged = _currentLicense != newLicense;
		if (iconChanged)
		{
			_currentLicense = newLicense;
			if (OnLicenseUnlocked != null)
			{
				// Here there may be no stored bar callback, so the answer only resets the bar's
				// value.
				OnLicenseUnlocked(_currentLicense, OnHandledLicenseBarFull);
			}
			RefreshLicenseIcon();
		}
	}

	private void RefreshLicenseIcon()
	{
		// The icon is replaced rather than changed, then laid out again.
		_icon.Destroy();
		_icon = MetroIcon.Create(MissionManager.GetLicenseIconName(_currentLicense), _scale);
		_icon.transform.parent = transform;
		LayoutChilds();
	}

	private void OnLicenseBarFull(Action onHandled)
	{
		_pendingNewLicenseHandle = onHandled;


		//we show increasing new license icon until license is max
		if (_currentLicense < LicenseID.License5)
		{
			// At License5 the callback is stored but no event is raised.
			_currentLicense = _currentLicense + 1;
			RefreshLicenseIcon();
			if (OnLicenseUnlocked != null)
			{
				OnLicenseUnlocked(_currentLicense, OnHandledLicenseBarFull);
			}
		}
	}

	private void OnHandledLicenseBarFull()
	{
		if (_pendingNewLicenseHandle != null)
		{
			// Cleared first, so a later unlock event can't run the same handle again.
			Action handle = _pendingNewLicenseHandle;
			_pendingNewLicenseHandle = null;
			handle();
		}
		// Reads the live stamp count so the bar continues within the new license.
		SetNewValue(MissionManager.GetLicenseProgress(MissionManager.GetStampCount()));
	}
}
