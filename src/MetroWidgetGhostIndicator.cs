/*
 * Keeps a screen-space marker on a target transform. The marker is parented under the GUI camera
 * and holds two groups: a name label, and a position group made of a background icon with the
 * given icon inside plus an arrow. Create runs Setup, and OnStart then starts FollowTargetCR,
 * which reads the fields Setup filled. Each frame the coroutine maps the target's offset from the
 * game camera into GUI-camera units. When that point is on screen, the marker eases onto it and
 * shows the name. When it is off screen, the marker clamps inside the padded edges, shrinks with
 * distance, shows the position group with its arrow turned toward the target, and adds a flag once
 * the target nears _distance.
 */
using System.Collections;
using UnityEngine;

public class MetroWidgetGhostIndicator : MetroWidget
{
	private Transform _transform;
	private Transform _target;
	/// <summary>
	/// Target x at which the flag is added; zero or less never adds it.
	/// </summary>
	private int _distance;
	
	private MetroWidget _nameIndicator;
	private MetroWidget _positionIndicator;

	private MetroIcon _back;
	private MetroIcon _arrow;

	public static MetroWidgetGhostIndicator Create(Transform target, string displayName, string iconPath, int distance)
	{
		GameObject go = new GameObject(typeof(MetroWidgetGhostIndicator).ToString());
		MetroWidgetGhostIndicator ghostIndicator = go.AddComponent<MetroWidgetGhostIndicator>();
		ghostIndicator.Setup(target, displayName, iconPath, distance);
		return ghostIndicator;
	}
	
	private MetroWidgetGhostIndicator Setup(Transform target, string displayName, string iconPath, int distance)
	{
		_transform = transform;
		// Parenting under the GUI camera makes localPosition GUI-camera coordinates, which is what
		// FollowTargetCR writes.
		_transform.parent = PrefabSingleton<CameraGUI>.Instance.transform;
		_target = target;
		_distance = distance;
		
		_nameIndicator = MetroSpacer.Create();
		Add(_nameIndicator);

		MetroLabel name = MetroLabel.Create(displayName);
		name.SetFont(MetroSkin.FontVerySmall);
		name.AddOutline();
		name.SetAlignment(MetroAlign.Top);
		name.SetOffset(new Vector3(0,3,0));
		_nameIndicator.Add(name);

		_positionIndicator = MetroSpacer.Create();
		Add(_positionIndicator);

		_back = MetroIcon.Create(MenuSpriteID.ICONITEMPURCHASED);
		_positionIndicator.Add(_back);
		
		MetroIcon iconImage = MetroIcon.Create(iconPath);

		_back.Add(iconImage);
		
		_arrow = MetroIcon.Create(GameSpriteID.GHOSTARROW);
		_arrow.SetScale(2);
		
		_positionIndicator.Add(_arrow);
		
		Reflow();

		// Set after Reflow so the layout pass does not overwrite the arrow's place; 2.5 matches
		// the radius FollowTargetCR keeps it on.
		_arrow.transform.localPosition = new Vector3(0,2.5f,-0.2f);
		return this;
	}
	
	protected override void OnStart()
	{
		StartCoroutine(FollowTargetCR());
		base.OnStart();
		
		// Hidden at start; from then on the coroutine sets both groups' visibility each frame.
		_positionIndicator.SetActive(false);
	}

	IEnumerator FollowTargetCR()
	{
		var cam = PrefabSingleton<CameraGame>.Instance;
		var camT = cam.transform;

		// Measured once, before any flag is added; 0.6 of the bounds diagonal keeps the whole
		// marker inside the screen edge.
		var padding = RendererBounds.ComputeBounds(_positionIndicator.transform).size.magnitude * 0.6f;

		bool flagAdded = false;
		
		while (true)
		{
			var camDelta = (_target.position - camT.position);

			// Converts game-camera units to GUI units. For example, a GUI half width of 10 and a
			// game half width of 20 give 0.5, so a target 30 units to the right maps to x = 15,
			// which is off screen.
			var wFactor =  Camera.HalfScreenWidth / (cam.HalfScreenWidth);
			var hFactor = Camera.HalfScreenHeight / (cam.HalfScreenHeight);

			float x = camDelta.x * wFactor;
			float y =  camDelta.y * hFactor;

			bool outOfScreen = (Mathf.Abs(x) > Camera.HalfScreenWidth || Mathf.Abs(y) > Camera.HalfScreenHeight);

			var to = _transform.localPosition;
			
			float scale = 1;
			
			//scale on screen
			
			if (outOfScreen)
			{
				float wLimit = Camera.HalfScreenWidth - padding;
				float hLimit = Camera.HalfScreenHeight - padding;
				
				float clampedX = Mathf.Clamp(x, -wLimit, wLimit);
				float clampedY = Mathf.Clamp(y, -hLimit, hLimit);
				
				Vector3 pos = new Vector3(x,y,0);
				
				Vector3 clampedPos = new Vector3(clampedX,clampedY,0);
				Vector3 clampedVisuals = new Vector3(clampedX,clampedY,5);

				float clampedDelta = (clampedPos-pos).magnitude;

				// Off screen the marker eases at rate 5, slower than the 20 used on screen.
				to = Vector3.Lerp(_transform.localPosition, clampedVisuals, 5 * Time.deltaTime);

				// Shrinks with the distance the point was clamped. A distance of 125 gives 0.75,
				// and because Mathf.Lerp clamps t, 250 or more stays at 0.5.
				scale = Mathf.Lerp(1, 0.5f, clampedDelta / 250);
				//add flag
				if (!flagAdded)
				{
					if (_distance > 0)
					{
						// Checked only while off screen, and flagAdded limits it to one flag. With
						// _distance 1000, the flag appears once the target's x reaches 995.
						if (_target.position.x >= _distance - 5)
						{
							flagAdded = true;
							
							Bounds b = RendererBounds.ComputeBounds(_back.transform);
							
							var flag = MetroIcon.Create(GameSpriteID.ICONSMALLFLAGS);
							// A negative half height puts the flag at the bottom edge of the
							// background.
							flag.SetOffset(new Vector3(0, -b.extents.y, 0));
							_back.Add(flag);
							flag.SetScale(1);

							_positionIndicator.Reflow();
						}
					}
				}
			}
			else
			{
				Vector3 pos = new Vector3(x,y,0);
				to = Vector3.Lerp(_transform.localPosition, pos, 20 * Time.deltaTime);
			}

			_transform.localPosition = to;

			_transform.localScale = new Vector3(scale,scale,1);
			
			_positionIndicator.SetActive(outOfScreen);
			_nameIndicator.SetActive(!outOfScreen);

			
			Transform arrowT = _arrow.transform;

			var arrowTarget = new Vector3(x, y, arrowT.localPosition.z);
			
			// Vector3.Angle is unsigned (0 to 180), so the sign comes from which side of the
			// camera the target is on. A target to the right gives a negative, clockwise angle.
			float angle = Vector3.Angle(arrowTarget - _positionIndicator.transform.localPosition, Vector3.up) * (camT.position.x < _target.position.x ? -1f : 1f);
			
			// LerpAngle takes the short way across the 0/360 wrap.
			float lerpedAngle = Mathf.LerpAngle(arrowT.localEulerAngles.z, angle, 5 * Time.deltaTime);

			arrowT.localEulerAngles = new Vector3(0, 0, lerpedAngle);
			
			// Keeps the arrow on a circle of radius 2.5 pointing toward the mapped target point.
			arrowT.localPosition = Vector3.Lerp(arrowT.localPosition, arrowTarget.normalized * 2.5f, 5 * Time.deltaTime);
			
			// The loop has no exit and runs once per frame for as long as the coroutine runs.
			yield return null;
		}
	}
}
