/*
 * Keeps the game state, starting at Idle, and the registered player, and raises an event for each.
 * Prepare, StartGame and GameOver all go through SetState, which fires onGameStateChanged with the
 * old and new state even when the two are equal. RegistPlayer only stores the player; listeners
 * hear of it when SetPlayerReady is called afterwards.
 */
using UnityEngine;

/// <summary>
/// Holds the game state and the player, and tells the scene when either changes.
/// </summary>
public class GameController : MonoBehaviour {

	public enum GameState
	{
		Idle,
		PrepareThings,
		Gaming,
		Over
	}

	public delegate void OnGameStateChanged(GameController sender, GameState oldState, GameState currentState);
	public event OnGameStateChanged onGameStateChanged;

	public delegate void OnPlayerReady(GameController sender, PlayerBase player);
	public event OnPlayerReady onPlayerReady;

	public static GameController Instance { get; private set; }

	public PlayerBase player;

	private GameState state = GameState.Idle;

	void Awake()
	{
		// Unlike the hub's singletons, the latest controller always takes Instance, so a reloaded
		// scene's controller replaces the old one.
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void Prepare()
	{
		SetState(GameState.PrepareThings);
	}

	public void StartGame()
	{
		SetState(GameState.Gaming);
	}

	public void GameOver()
	{
		SetState(GameState.Over);
	}

	public void RegistPlayer(PlayerBase player)
	{
		this.player = player;
	}

	public void SetPlayerReady()
	{
		if (onPlayerReady != null)
			onPlayerReady(this, player);
	}

	private void SetState(GameState newState)
	{
		var oldState = state;
		state = newState;
		if (onGameStateChanged != null)
			onGameStateChanged(this, oldState, newState);
	}
}
