/*
 * A horizontal row that shows a reward's icon next to an outlined "x<amount>" label. Create places
 * the GameObject at the origin and runs Setup.
 */
using UnityEngine;

public class MetroWidgetReward : MetroGlue
{
	private MetroLabel _label;
	private int _coins;

	private void Setup(Reward reward)
	{
		float iconScale = 1f; 
		if (reward is LootItemReward) 
		{
			string id = ((LootItemReward)reward).Inventory.LootItem.ID;
			// Only these three item ids draw their icon at scale 2; every other reward uses 1.
			if (id.Equals("buck") || id.Equals("star") || id.Equals("victoryToken"))
			{
				iconScale = 2f;
			}
		}

		var prefab = reward.GetPrefab();
		if (prefab != null)
		{
			MetroIcon icon = MetroIcon.Create(reward.GetPrefab(), iconScale);
			Add(icon);
		}
		else
		{
			// A spacer keeps the label in position when the reward has no prefab.
			Add(MetroSpacer.Create());
		}

		_label = MetroLabel.Create("x" + reward.GetAmount());
		_label.AddOutline();
		Add(_label);

		SetFlow(Direction.horizontal);
	}

	public static MetroWidgetReward Create(Reward reward)
	{
		GameObject go = new GameObject(typeof(MetroWidgetReward).ToString());
		go.transform.position = Vector3.zero;

		MetroWidgetReward widget = go.AddComponent<MetroWidgetReward>();
		widget.Setup(reward);
		return widget;
	}
}
