using UnityEngine;

public class PlayerData : MonoBehaviour {

	public int Column;
	public int Row;
	public string GUID;

	public long TimeDelta; //difference in time between server and player.
	/// <summary>
	/// Whole seconds from DateTime ticks, compared against DisconnectionTimer.
	/// </summary>
	public long LastInputTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
