/*
 * Turns the player's movement and guns on only while the game is in the Gaming state and reacts to
 * trigger contacts. Touching a living planet ends the game, freezes the player and plays the death
 * animation and sound. Touching a reward adds it to the session total and the stored diamond
 * count.
 */
using UnityEngine;

/// <summary>
/// Player controller. 
/// (zh_cn)玩家控制中心。负责游戏结束时玩家播放动画、碰到奖励播放音效。
/// </summary>
public class PlayerController : PlayerBase
{
	private PlayerShooting[] guns;
	private PlayerMovement movement;

	/// <summary>
	/// Diamonds collected this session; reset to 0 in Start.
	/// </summary>
	public int Rewards { get; private set; }

	private void Awake()
	{
		// Guns are gathered including inactive children so SetPlayerEnable reaches all of them.
		guns = GetComponentsInChildren<PlayerShooting>(true);
		movement = GetComponent<PlayerMovement>();
	}

	// Use this for initialization
	void Start()
	{
		Rewards = 0;
		SetPlayerEnable(false);
		GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
	}

	private void OnDestroy()
	{
		if (GameController.Instance != null)
		{
			GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
		}
	}

	void GameController_Instance_onGameStateChanged (GameController sender, GameController.GameState oldState, GameController.GameState currentState)
	{
		bool running = currentState == GameController.GameState.Gaming;
		SetPlayerEnable(running);
	}

	void SetPlayerEnable(bool value)
	{
		movement.enabled = value;
		foreach (var gun in guns)
			gun.enabled = value;
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Planet"))
		{
			var planet = other.GetComponent<SinglePlanet>();
			// A dead planet no longer counts as an obstacle.
			if(planet != null && !planet.health.isDead)
			{
				// hit planet
				GameController.Instance.GameOver();
				SetPlayerEnable(false);
				// play dead animation.
				GetComponent<Animator>().SetTrigger("Dead");
				AudioManager.PlayEffect(transform.Find("Dead").GetComponent<AudioSource>());
			}
		}
		else if (other.CompareTag("PlanetReward"))
		{
			var reward = other.GetComponent<PlanetReward>();
			if (reward != null)
			{
				// pick up reward
				int diamond = reward.PickUpReward();
				// Only a positive amount is counted; a reward already picked up returns 0, yet its
				// sound still plays.
				if (diamond > 0)
				{
					Rewards += diamond;
					PlayerDiamondInfo.AddMoney(diamond);
				}
				// playing reward sound effect.
				AudioManager.PlayEffect(reward.GetComponent<AudioSource>());
			}
		}
    }
}
