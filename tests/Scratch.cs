using UnityEngine;
using Xunit;
public class Scratch : GameTest
{
	[Fact]
	public void Ride()
	{
		Boot();
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		GameObject go = bike.GameInstance;
		go.transform.position = new Vector3(0f, 1.2f, 0f);
		BikeController controller = go.GetComponent<BikeController>();
		controller.Setup(bike);
		PrefabSingleton<CameraGame>.Instance.SetTarget(go.transform);
		AutoSingleton<GroundManager>.Instance.Create();
		var sb = new System.Text.StringBuilder();
		GameEvents.StuntEvent += s => sb.AppendLine("stunt " + s.StuntID + " at " + controller.Position);
		GameEvents.CrashEvent += () => sb.AppendLine("crash at " + controller.Position);
		for (int i = 0; i < 60; i++)
		{
			if (i == 10) Input.Hold(KeyCode.LeftArrow);
			if (i == 14) Input.Release(KeyCode.LeftArrow);
			PlayerLoop.Run(0.5f);
			sb.AppendLine(i * 0.5f + "s pos " + controller.Position + " v " + controller.Velocity + " rot " + controller.Rigidbody.rotation.eulerAngles.z + " ground " + controller.IsTouchingGround() + " gas " + controller.BikeGas.GetGas() + " crashed " + controller.IsCrashed() + (controller.RiderController != null ? " rider " + controller.RiderController.Position + " stopped " + controller.RiderController.HasStoppedMoving() : ""));
		}
		System.IO.File.WriteAllText("/tmp/ride.txt", sb.ToString() + "\n" + Log);
	}
}
