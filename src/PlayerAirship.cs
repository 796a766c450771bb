/// <summary>
/// An airship the player owns.
/// </summary>
[System.Serializable]
public class PlayerAirship
{
	public string id;
	public AirshipFactory.AirshipEntry model;
}
