// Engine stand-in: UnityEngine.LayerMask, over the project's named layers.
namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Bike", "Rider", "Ground" };

		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(Names, layerName);
		}
	}
}
