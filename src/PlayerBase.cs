using UnityEngine;

/// <summary>
/// The player's airship, as GameController knows it.
/// </summary>
public class PlayerBase : MonoBehaviour {
}
