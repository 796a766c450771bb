/*
 * Derives display stats from the ship's movement and guns whenever it is enabled. FindComponents
 * must have found them first, which Awake does.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
	// km/h
	public float ShipSpeed;
	// degree/s
	public float ShipAngleSpeed;
	// times/m
	public int ShootSpeed;
	// km
	public float MaxShootRange;
	// ~100
	public int WeaponDamage;
    
	private PlayerMovement movement;
	private PlayerShooting[] shootings;
	
	// Use this for initialization
	void Awake()
	{
		FindComponents();
	}
	
	void OnEnable()
	{
		UpdateStatus();
	}
	
	public void FindComponents()
	{
		if (movement == null)
			movement = GetComponent<PlayerMovement>();
		if (shootings == null || shootings.Length == 0)
			shootings = transform.Find("Main").Find("Guns").GetComponentsInChildren<PlayerShooting>(true);
    }
	
	public void UpdateStatus()
	{
		// speed.z per second times 3600/1000 gives km/h, so 50 becomes 180.
		ShipSpeed = movement.speed.z * 3600.0f / 1000;
		ShipAngleSpeed = movement.angleSpeedDegree;
		float range = 0;
		int damage = 0;
		float shootspd = 0;
		foreach (var p in shootings)
		{
			if (p.range > range)
				range = p.range;
			damage += p.damagePerShot;
			// Fire rates add across guns: two guns at 0.15 s give about 13.3, truncated to 13.
			shootspd += 1.0f / p.timeBetweenBullets;
		}
		ShootSpeed = (int)shootspd;
		WeaponDamage = damage;
		MaxShootRange = range/200;
	}
}
