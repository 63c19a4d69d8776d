using UnityEngine;

/// <summary>
/// Explosions, a bang and sparks where they happen: a crash's, or a mine's.
/// </summary>
public class ExplosionManager : AutoSingleton<ExplosionManager>
{
	public void Explode(Vector3 position, bool playSound, bool showFX, bool mine)
	{
		if (playSound)
		{
			PrefabSingleton<GameSoundManager>.Instance.PlayExplosionSound(mine);
		}
		if (showFX)
		{
			PrefabSingleton<GameSpecialFXManager>.Instance.PlaySparksFX(position, Vector3.one * 10f);
		}
	}
}
