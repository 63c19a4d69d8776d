/*
 * Shows a loading overlay on a semi-transparent background: the last selected bike with a
 * LoadingRider prefab on it, above a loading label. Setup builds the visual and hides its mesh
 * renderers, and it has to run before OnStart because the coroutine uses _renderers and _bikeGO.
 * OnStart starts RotateBike, which reveals the renderers after 0.3 s. It then spins the bike
 * through a full turn every 2.5 s, each followed by a 0.3 s pause, until _bikeGO becomes null.
 */
using System.Collections;
using UnityEngine;
using Direction = PolyGeom2D.Direction;

public class MetroMenuLoadingOverlay : MetroMenuPage
{
	private const float ROTATION_PER_SECONDS = 0.2f;

	private GameObject _bikeGO;
	private MeshRenderer[] _renderers;

	public MetroMenuLoadingOverlay Setup()
	{
		AddSolidBackground(MetroSkin.SemiTransparent);

		MetroGlue mainLayout = MetroGlue.Create(Direction.vertical);
		Add(mainLayout);

		MetroWidget bikeIcon = GetBikeVisual();
		mainLayout.Add(bikeIcon);

		_renderers = bikeIcon.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < _renderers.Length; i++)
		{
			_renderers[i].gameObject.SetActive(false);
		}

		MetroLabel loadingLabel = MetroLabel.Create("txt_loading");
		loadingLabel.SetStyle(MetroStyle.CenteredTitle);
		loadingLabel.SetAlignment(MetroAlign.Top);
		loadingLabel.SetOffset(new Vector3(0f, -3f, 0f));
		mainLayout.Add(loadingLabel);

		return this;
	}

	protected override void OnStart()
	{
		base.OnStart();

		StartCoroutine(RotateBike());
	}

	private MetroWidget GetBikeVisual()
	{
		// Picks the bike whose ID matches the lastSelectedBike preference. The preference defaults
		// to the first unlocked bike's ID, and Find returns null when no bike matches.
		Bike bike = AutoSingleton<BikesManager>.Instance.GetAllBikes().Find((b) => b.BikeConfig.BikeID == Preference.GetString("lastSelectedBike", AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0].BikeConfig.BikeID));

		MetroSpacer spacerBike = MetroSpacer.Create();

		_bikeGO = bike.VisualInstance;
		_bikeGO.transform.localScale = Vector3.one * 2f;
		// Offsets the bike down by 3 units from its current local position instead of setting a
		// position.
		_bikeGO.transform.localPosition += new Vector3(0f, -3f, 0f);

		GameObject spawn = Object.Instantiate(Resources.Load("Basic/LoadingRider"), Vector3.zero, Quaternion.identity) as GameObject;
		spawn.transform.parent = _bikeGO.transform;
		RiderController rider = spawn.GetComponent<RiderController>();
		rider.Setup(_bikeGO, AutoSingleton<SkinsManager>.Instance.GetCurrentSkins(), bike.BikeConfig.HeadMinAngle, bike.BikeConfig.HeadMaxAngle, bike.BikeConfig.HeadTargetAngle);

		spacerBike.Add(MetroIcon.Create(_bikeGO, scale: 2f));
		spacerBike.transform.localPosition = new Vector3(0f, 0f, -0.1f);

		return spacerBike;
	}

	private IEnumerator RotateBike()
	{
		yield return new WaitForSeconds(0.3f);

		for (int i = 0; i < _renderers.Length; i++)
		{
			_renderers[i].gameObject.SetActive(true);
		}

		// Ends once _bikeGO compares equal to null, which Unity's overloaded == also reports for
		// destroyed objects.
		while (_bikeGO != null)
		{
			RealtimeDuration delay = new RealtimeDuration(2.5f);

			//Randomly invert
			int modifier = Random.Range(0, 2) == 1 ? -1 : 1;

			// Random.Range(0, 2) on ints yields 0 or 1, so each turn goes either way with equal
			// odds. x eases from 0 to 360, or to -360, over 2.5 s of real time.
			while (!delay.IsDone())
			{
				float x = Mathfx.Berp(0f, 360f, delay.Value01());
				x *= modifier;

				_bikeGO.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, x));

				yield return null;
			}
			// Reset to 0° because the last frame may stop short of a full turn.
			_bikeGO.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			yield return new WaitForSeconds(0.3f);
		}

		yield return null;
	}
}
