/*
 * Exercises the menu building blocks: layouts, labels, the page stack with its focus and blur
 * calls, special keys, and XP levels. TestPage only records the focus and blur calls the stack
 * makes on it. Positions are checked in each widget's local coordinates after Layout lays it into
 * a zone.
 */
using System.Collections.Generic;
using UnityEngine;
using PolyGeom2D;
using Xunit;

public class MetroTests : GameTest
{
	private class TestPage : MetroMenuPage
	{
		public List<string> Calls = new List<string>();

		public override void OnFocus()
		{
			Calls.Add("focus");
		}

		public override void OnBlur()
		{
			Calls.Add("blur");
		}
	}

	[Fact]
	public void LayoutSplitsItsZoneByMassAlongItsDirectionInsideThePadding()
	{
		Boot();
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		// The results show a horizontal inset of 1 on each side: 12 wide becomes 10 from -5 to 5,
		// split 1:3 into 2.5 and 7.5, whose centres are -3.75 and 1.25.
		row.SetPadding(2f, 1f);
		MetroWidget left = row.Add(MetroSpacer.Create(1f));
		MetroWidget right = row.Add(MetroSpacer.Create(3f));
		row.Layout(new Rect(-6f, -3f, 12f, 6f));

		Assert.Equal(-3.75f, left.transform.localPosition.x, 3);
		Assert.Equal(1.25f, right.transform.localPosition.x, 3);

		MetroLayout column = MetroLayout.Create(Direction.vertical);
		MetroWidget top = column.Add(MetroSpacer.Create(1f));
		MetroWidget bottom = column.Add(MetroSpacer.Create(1f).SetOffset(new Vector3(0.5f, 0f, 0f)));
		// With no padding, 4 high splits evenly into 2 and 2, the first widget on top at y 1; the
		// offset moves the second by 0.5 in x only.
		column.Layout(new Rect(-2f, -2f, 4f, 4f));

		Assert.Equal(1f, top.transform.localPosition.y, 3);
		Assert.Equal(-1f, bottom.transform.localPosition.y, 3);
		Assert.Equal(0.5f, bottom.transform.localPosition.x, 3);
	}

	[Fact]
	public void LabelTextSitsAtTheEdgeItIsAlignedTo()
	{
		Boot();
		MetroLabel label = MetroLabel.Create("txt_play");
		label.AlignmentOffset = 1f;
		label.SetAlignment(MetroAlign.Left);
		// The label's left edge is -5 and the alignment offset moves the text 1 inward, to -4.
		label.Layout(new Rect(-5f, -1f, 10f, 2f));
		Transform text = label.GetComponentInChildren<MeshRenderer>().transform;
		Assert.Equal(-4f, text.localPosition.x, 3);

		label.SetAlignment(MetroAlign.Right);
		// A changed alignment takes effect after Reflow, and the key resolves to "Play".
		label.Reflow();
		Assert.Equal(4f, text.localPosition.x, 3);
		Assert.Equal("Play", label.Text);
	}

	[Fact]
	public void StackFocusesTheTopPageAndBlursTheOneItCovers()
	{
		Boot();
		MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;
		TestPage first = MetroMenuPage.Create<TestPage>();
		TestPage second = MetroMenuPage.Create<TestPage>();
		TestPage third = MetroMenuPage.Create<TestPage>();

		stack.Push(first, MetroAnimation.none);
		stack.Push(second, MetroAnimation.popup);
		// Pushing the second page blurs the first after its own focus.
		Assert.Equal(new[] { "focus", "blur" }, first.Calls);
		Assert.Same(second, stack.Peek());

		// Replace blurs the top page and leaves the page below untouched.
		stack.Replace(third, MetroAnimation.slideLeft);
		Assert.Equal(new[] { "focus", "blur" }, second.Calls);
		// The comparison is true because the replaced page has been destroyed, as Unity's equality
		// treats destroyed objects as null.
		Assert.True(second == null);
		Assert.Equal(new[] { "focus", "blur" }, first.Calls);

		stack.Pop(MetroAnimation.slideRight);
		Assert.Equal(new[] { "focus", "blur", "focus" }, first.Calls);
		Assert.Same(first, stack.Peek());
	}

	[Fact]
	public void SpecialKeyClicksItsButtonOnlyOnThePageOnTop()
	{
		Boot();
		MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;
		TestPage page = MetroMenuPage.Create<TestPage>();
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		int clicks = 0;
		back.OnButtonClicked += () => clicks++;
		page.Add(back);
		stack.Push(page, MetroAnimation.none);

		Input.Press(KeyCode.Escape);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.Equal(1, clicks);

		// Once another page covers it, Escape no longer clicks the back button.
		stack.Push(MetroMenuPage.Create<TestPage>(), MetroAnimation.popup);
		Input.Press(KeyCode.Escape);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void LevelIsTheHighestWhoseXPIsReachedAndLevelUpsGiveTheirRewards()
	{
		Boot();
		// Level 1 spans 0 to 100 XP, so 99 gives a progress of 0.99 and 100 starts level 2.
		Assert.Equal(1, new Level(0).Value);
		Assert.Equal(0.99f, new Level(99).Progress, 3);
		Assert.Equal(2, new Level(100).Value);
		Level last = new Level(5000);
		Assert.Equal(5, last.Value);
		Assert.Equal(0f, last.Progress);
		// At the last level there is no next level, so the gap is int.MaxValue and progress is 0.
		Assert.Equal(int.MaxValue, AutoSingleton<LevelsManager>.Instance.GetLevelXPGap(last));
		Assert.Equal(200, AutoSingleton<LevelsManager>.Instance.GetLevelXPGap(new Level(150)));

		LevelsManager levels = AutoSingleton<LevelsManager>.Instance;
		// RegisterXP returns whether a level was gained: 50 stays in level 1, while 300 more makes
		// 350 and level 3.
		Assert.False(levels.RegisterXP(50));
		Assert.True(levels.RegisterXP(300));
		Assert.Equal(3, levels.Current.Value);
		List<List<Reward>> rewards = levels.GetCurrentLevelUpRewards();
		// Two reward lists, matching the two levels gained from 1 to 3.
		Assert.Equal(2, rewards.Count);
		Assert.Equal("buck - 20", Assert.Single(rewards[0]).ToString());

		Boot();
		Assert.Equal(350, AutoSingleton<LevelsManager>.Instance.Current.GetXP());
	}
}
