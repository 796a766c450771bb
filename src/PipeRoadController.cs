/*
 * Keeps a road of three pipe pieces ahead by moving whichever piece falls behind this object to
 * the front. It stays disabled except in the Gaming state and builds the pipes when the game
 * enters PrepareThings, so MovePipe relies on PrepareRoads having run first.
 */
using UnityEngine;

public class PipeRoadController : MonoBehaviour
{
	public PipePrefabProvider prefabProvider;

	private Transform player;

	private Transform[] pipes;
	
	private float movePipeTimer;

	void Start ()
	{
		this.enabled = false;
		GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
	}
	
	void GameController_Instance_onGameStateChanged (GameController sender, GameController.GameState oldState, GameController.GameState currentState)
	{
		bool running = currentState == GameController.GameState.Gaming;
		this.enabled = running;

		if (currentState == GameController.GameState.PrepareThings)
		{
			PrepareRoads();
		}
	}

	private void OnDestroy()
	{
		if (GameController.Instance != null)
		{
			GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		MovePipe();
	}

	private void PrepareRoads()
	{
		// Pieces start at z 150 and are spaced 200 apart, giving 150, 350 and 550.
		pipes = new Transform[3];
		float z = 150f;
		for (var i = 0; i < pipes.Length; ++i)
		{
			pipes[i] = Instantiate(prefabProvider.GetPipePrefab(), new Vector3(0, 0, z), Quaternion.identity).transform;
			z += 200f;
		}
	}

	void MovePipe()
	{
		movePipeTimer += Time.deltaTime;
		if (movePipeTimer >= 0.5f)
		{
		    movePipeTimer = 0;
		    for (int i = 0; i < pipes.Length; ++i)
		    {
		        if (pipes[i].transform.position.z + 200 < this.transform.position.z)
		        {
		            // (i+2)%3 is the piece before i in the cycle, which is the frontmost one: from
		            // 150, 350 and 550, once this object passes 350, piece 0 goes to 750.
		            var p = pipes[(i+2)%3].transform.position;
		            p.z += 200;
		            p.x = 0;
		            p.y = 0;
                    // The two messages bracket the jump so children such as trail renderers can
                    // hide and later restore themselves.
                    pipes[i].BroadcastMessage("WillMovePipe");
		            pipes[i].transform.position = p;
                    pipes[i].BroadcastMessage("DidMovePipe");
                    break;
		        }
		    }
		}
	}
}
