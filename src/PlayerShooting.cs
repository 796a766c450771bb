/*
 * Fires a hitscan shot along this object's forward axis while touch or Space is held and the
 * cooldown has passed. The shot damages any PlanetHealth it hits on the Shootable layer. A line
 * renderer draws the shot to the hit point or to full range and is hidden again shortly after.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
	/// <summary>
	/// 伤害/每枪
	/// </summary>
	public int damagePerShot = 20;
	/// <summary>
	/// 射击间隔（秒）：武器射速的倒数。
	/// </summary>
	public float timeBetweenBullets = 0.15f;
	/// <summary>
	/// 最大射击距离
	/// </summary>
	public float range = 100f;
	
	private float timer;
	private Ray shootRay = new Ray();
	private RaycastHit shootHit;
	private int shootableMask;
	private float effectsDisplayTime = 0.01f;
	private LineRenderer gunLine;
	private AudioSource gunAudio;
	
	void Awake()
	{
		shootableMask = LayerMask.GetMask("Shootable");
		gunLine = GetComponent<LineRenderer>();
		gunAudio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update()
	{
		timer += Time.deltaTime;
		
		// Paused time (timeScale 0) blocks firing, although the timer keeps running.
		if (timer >= timeBetweenBullets && Time.timeScale != 0)
		{
			if (Input.touchCount > 0 || Input.GetKey(KeyCode.Space))
			{
				Shoot();
			}
		}
		
		// The line hides once the timer passes 1 percent of the interval: 0.0015 s with the
		// default 0.15 s.
		if (timer >= timeBetweenBullets * effectsDisplayTime)
		{
			DisableEffects();
		}
	}
	
	public void DisableEffects()
	{
		gunLine.enabled = false;
	}
	
	void Shoot()
	{
		timer = 0f;
		
		if (gunAudio != null && AudioManager.SoundVolume > 0.1f)
		{
			gunAudio.Play();
		}
		
		gunLine.enabled = true;
		gunLine.SetPosition(0, transform.position);
		
		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;
		
		if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
		{
			var health = shootHit.collider.GetComponent<PlanetHealth>();
			if (health != null)
			{
				health.TakeDamage(damagePerShot, shootHit.point);
			}
			gunLine.SetPosition(1, shootHit.point);
		}
		else
		{
			gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
		}
	}
}
