/*
 * Holds the bumper, tire and ground physic materials. Each is loaded from Resources on first
 * access and cached; the singleton survives scene loads, so the cache is kept.
 */
using UnityEngine;

public class BikePhysics : AutoSingleton<BikePhysics>
{
	private PhysicMaterial _bumper;
	private PhysicMaterial _tire;
	private PhysicMaterial _ground;
	
	public PhysicMaterial Bumper
	{
		get 
		{ 
			if (_bumper == null)
			{
				_bumper = Resources.Load("Bumper") as PhysicMaterial;
			}
			
			return (_bumper);
		}
	}
	
	public PhysicMaterial Tire
	{
		get 
		{ 
			if (_tire == null)
			{
				_tire = Resources.Load("Tire") as PhysicMaterial;
			}
			
			return (_tire);
		}
	}
	
	public PhysicMaterial Ground
	{
		get 
		{ 
			if (_ground == null)
			{
				_ground = Resources.Load("Ground") as PhysicMaterial;
			}
			
			return (_ground);
		}
	}
	
	protected override void OnAwake()
	{
		DontDestroyOnLoad(gameObject);
		base.OnAwake();
	}
}
