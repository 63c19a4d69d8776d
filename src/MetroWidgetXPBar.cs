/*
 * Shows the level number on an icon beside a stat bar that animates experience progress, and
 * raises OnLevelUp each time the bar fills so a listener can carry the animation into the next
 * level. Create makes a game object and runs Setup, which puts the label inside the icon and
 * subscribes to the bar's OnBarFull. SetNewValue feeds the XP gained, as a fraction of the current
 * level's gap, into the bar. When the bar fills, OnXPBarFull keeps the bar's continuation, and the
 * callback it hands to listeners, OnHandledXPBarFull, runs that continuation and then calls
 * SetNewValue again with the level it receives. _currentLevel is the level the bar is showing,
 * which can trail the real level while several levels are being animated.
 */
using UnityEngine;
using System;

public class MetroWidgetXPBar : MetroWidget
{
	const float _height = 1f;

	public event Action<int, Action<Level>> OnLevelUp;

	Action						_pendingLevelUpHandle = null;

	protected MetroIcon			_icon;
	protected MetroWidgetStatBar	_progressBar;
	protected MetroLabel			_label;

	Level		_currentLevel = null;
	bool		_labelPositionSet = false;

	float		_endW;
	float		_fullWidth;

	public bool		IsAnimating	{ get { return _progressBar.IsAnimating; } }
	public bool		IsPaused{ get; private set; }

	//-----------------------------------------------------------
	// Build stuff
	//-----------------------------------------------------------
	public static MetroWidgetXPBar Create( Level lvl)
	{
		return new GameObject( typeof(MetroWidgetXPBar).ToString())
		{
			transform = { 
				position = Vector3.zero
			}
		}.AddComponent<MetroWidgetXPBar>().Setup( lvl);
	}
	
	protected MetroWidgetXPBar Setup( Level lvl)
	{
		_currentLevel = lvl;
		_labelPositionSet = false;
		SetPadding( 0f, 0f);

		// creates main widgets
		_icon = MetroIcon.Create( MenuSpriteID.LEVELMETERICON, 1.5f);
		_icon.transform.parent = transform;

		_label = MetroLabel.Create( lvl.Value.ToString(), null);
		_label.SetFont( MetroSkin.FontSmall);
		_icon.Add( _label);

		_progressBar = MetroWidgetStatBar.Create( lvl.Progress, 3f, _height, 1f);
		_progressBar.transform.parent = transform;
		// This subscription is the only link from a filled bar to the level-up chain, so Setup
		// must run before any SetNewValue.
		_progressBar.OnBarFull += OnXPBarFull;

		return this;
	}

	//-----------------------------------------------------------
	// Move components
	//-----------------------------------------------------------
	public override void		LayoutChilds()
	{
		// get zone
		float w = _zone.width;

		float halfW = w * .5f;

        float iconW = RendererBounds.ComputeBounds(_icon.transform).size.x;
		float halfIconW = iconW*.5f;

        // Puts the icon's left edge on the zone's left edge: for a zone 6 wide and icon bounds 1.5
        // wide, x = -3 + 0.75 = -2.25.
        _icon.transform.localPosition = new Vector3(-halfW + halfIconW, 0f, -.2f);

        // The label is placed only on the first layout after Setup, and later layouts leave it
        // where it is.
        if (!_labelPositionSet)
        {
            _label.transform.localPosition = new Vector3(0f, -.25f, -.3f);
            _labelPositionSet = true;
        }

        _progressBar.Layout(_zone);
        _progressBar.transform.localPosition = new Vector3(halfIconW / 2, 0f, 0f);

        base.LayoutChilds();
	}

	public void SetNewValue(Level newLevel)
	{
        // Look if we are going from superior to inferior
		float xpGained = newLevel.GetXP() - _currentLevel.GetXP();
		float levelGap = AutoSingleton<LevelsManager>.Instance.GetLevelXPGap(_currentLevel);
		// Gaining 50 XP against a gap of 200 gives 0.25, and a value above 1 means the gain runs
		// past the current level.
		float newValue = xpGained / levelGap;

        if (levelGap == int.MaxValue)  // Happens with cheat functions where xp is set manually
        {
            newValue = 0;
        }

		PrefabSingleton<GameSoundManager>.Instance.PlayXPGainSound(newLevel.Value);

		_progressBar.SetStatBoost(newValue, true);

        // We don't update our current level until we go to the next one (for animation)
        if (_currentLevel.Value == newLevel.Value)
        {
            _currentLevel = newLevel;
        }
        else
        {
            // Advances only one level, built from the next level's XP threshold, so the bar can
            // restart from there.
            _currentLevel = new Level(AutoSingleton<LevelsManager>.Instance.GetLevelNextLevelXP(_currentLevel));
        }
    }

	/// <summary>
	/// Sets the bar straight to newLevel's progress. On a level-up it moves _currentLevel one level
	/// past oldLevel and gives listeners a callback that calls EndAnimation again from there, so
	/// each further level gained raises another OnLevelUp.
	/// </summary>
	public void EndAnimation(Level oldLevel, Level newLevel)
	{
		float newValue = newLevel.Progress;
        _progressBar.SetValue(newValue);

        int levelDifference = newLevel.Value - oldLevel.Value;

        // If we level up
        if (levelDifference > 0)
		{
			PrefabSingleton<GameSoundManager>.Instance.PlayLevelUpSound();

            _currentLevel = new Level(AutoSingleton<LevelsManager>.Instance.GetLevelNextLevelXP(oldLevel));
            if (OnLevelUp != null)
                OnLevelUp(_currentLevel.Value, (level) => this.EndAnimation(_currentLevel, level));
        }
        else
        {
            _currentLevel = newLevel;
        }
		_label.SetText( _currentLevel.Value.ToString());
	}

    void OnXPBarFull(Action onHandled)
    {
        // OnHandledXPBarFull runs this stored continuation once the listener has finished its
        // level-up handling.
        _pendingLevelUpHandle = onHandled;
		_label.SetText( _currentLevel.Value.ToString());
		PrefabSingleton<GameSoundManager>.Instance.PlayLevelUpSound();

        if (OnLevelUp != null)
            OnLevelUp(_currentLevel.Value, OnHandledXPBarFull);
    }

    void OnHandledXPBarFull(Level level)
    {
        if (_pendingLevelUpHandle != null)
        {
            _pendingLevelUpHandle();
        }

        SetNewValue(level);
    }
}
