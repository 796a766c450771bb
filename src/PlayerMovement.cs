/*
 * Moves the player forward at a fixed velocity in physics steps. Each frame it also turns the
 * player around its Revolution center from touch drags or the A and D keys.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	private Revolution revolution;

	/// <summary>
	/// rotate角度/秒
	/// </summary>
	public float angleSpeedDegree = 180;
    
	/// <summary>
	/// 前进速度矢量：每秒速度。
	/// </summary>
	public Vector3 speed = Vector3.zero;
	
	void Awake()
	{
		revolution = GetComponent<Revolution>();
		revolution.center = transform.Find("Center");
	}
	
	/// <summary>
	/// Last touch position; firstTouched makes the first touch seen only record a start point.
	/// </summary>
	private Vector2 touched;
	private bool firstTouched;
	// rotate round by tap screen or by input key.
	private void MoveRound()
	{
		float deltaAngle = 0;
		if (Input.touchCount > 0)
		{
			var touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began || !firstTouched)
			{
				touched = touch.position;
				firstTouched = true;
				return;
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				var deltaPosition = touch.position - touched;
				touched = touch.position;
				// A drag across the full screen width turns angleSpeedDegree degrees: with 180 on
				// a 1080 px wide screen, a 540 px drag gives 90 degrees. Keys instead scale by
				// frame time.
				deltaAngle = angleSpeedDegree*deltaPosition.x/Screen.width;
			}
			else
			{
				return;
			}
		}
		else if (Input.GetKey(KeyCode.A))
		{
			deltaAngle = -1*angleSpeedDegree*Time.deltaTime;
		}
		else if(Input.GetKey(KeyCode.D))
		{
			deltaAngle = 1*angleSpeedDegree*Time.deltaTime;
		}
		else
		{
			return;
		}
		revolution.MoveAngle(deltaAngle);
    }

	// move forward
	private void MoveForward()
	{
		Vector3 position = transform.position;
		position += speed*Time.deltaTime;
		transform.position = position;
	}
	
	// Update is called once per frame
	void Update()
	{
		MoveRound();
	}
	
	void FixedUpdate()
	{
		// move forward.
		MoveForward();
	}
	
}
