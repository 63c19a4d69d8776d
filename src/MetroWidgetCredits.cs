using UnityEngine;

/// <summary>
/// The credits, one label a line of the Credits text, rolling up from the bottom of the screen
/// and starting over once they have left it.
/// </summary>
public class MetroWidgetCredits : MetroWidget
{
	private const float Speed = 2f;
	private const float LineHeight = 1.5f;

	private Transform _roll;
	private float _halfScreenHeight;
	private float _rollHeight;

	public static MetroWidgetCredits Create(float halfScreenHeight)
	{
		MetroWidgetCredits credits = new GameObject(typeof(MetroWidgetCredits).ToString()).AddComponent<MetroWidgetCredits>();
		credits._halfScreenHeight = halfScreenHeight;
		credits._roll = new GameObject("Roll").transform;
		credits._roll.parent = credits.transform;
		string[] lines = ((TextAsset)Resources.Load("Credits")).text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			MetroLabel label = MetroLabel.Create(lines[i].Trim());
			label.transform.parent = credits._roll;
			label.transform.localPosition = new Vector3(0f, -i * LineHeight, 0f);
		}
		credits._rollHeight = lines.Length * LineHeight;
		credits._roll.localPosition = new Vector3(0f, -halfScreenHeight, 0f);
		return credits;
	}

	private void Update()
	{
		Vector3 position = _roll.localPosition;
		position.y += Speed * Time.deltaTime;
		if (position.y > _halfScreenHeight + _rollHeight)
		{
			position.y = -_halfScreenHeight;
		}
		_roll.localPosition = position;
	}
}
