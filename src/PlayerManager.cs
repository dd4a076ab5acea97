using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlayerManager : Singleton<PlayerManager> {

	private Dictionary<string, GameObject> PlayerList;

	public float DisconnectionTimer = 20.0f;

	public GameObject PlayerPrefab;

	// Use this for initialization
	void Start () {
		StartCoroutine(SpawnTestUser());
	}

	IEnumerator SpawnTestUser()
	{
		// Waits one second before adding a fixed test player.
		yield return new WaitForSeconds(1.0f);
		MakePlayer("Moose", 0);
	}

	// Update is called once per frame
	void Update () {
		CheckForDisconnections();
	}

	/// <summary>
	///  Makes a new player with the given guid. Guid is used for networking.
	///  head, body, and accessory indices determine which sprite sheet should be chosen. (See AvatarManager)
	/// </summary>
	/// <param name="playerGUID"></param>
	/// <param name="TimeDelta"></param>
	public void MakePlayer (string playerGUID, long TimeDelta = 0, int head = -1, int body = -1, int accessory = -1)
	{
		if (PlayerList == null)
		{
			PlayerList = new Dictionary<string, GameObject>();
		}
		
		// Duplicates return before Instantiate, so no extra object is created and no avatar spot
		// is taken.
		if (PlayerList.ContainsKey(playerGUID))
		{
			print("Player already exists.");
			return;
		}

		GameObject player = Instantiate(PlayerPrefab);
		PlayerData BioData = player.GetComponent<PlayerData>();
		
		Point loc = AvatarManager.Instance.GetAvailableSpot();
		
		// Stored in whole seconds, the same unit CheckForDisconnections subtracts; e.g. 25,000,000
		// ticks is 2 seconds.
		BioData.LastInputTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
		BioData.Column = loc.x;
		BioData.Row    = loc.y;
		BioData.GUID   = playerGUID;

		//Sets the difference in time between incoming packets and my time, to get the correct time.
		BioData.TimeDelta = TimeDelta;

		AvatarManager.Instance.UpdateAvatarArt(loc.x, loc.y, head, body, accessory);
		
		if (!PlayerList.ContainsKey(playerGUID))
		{
			PlayerList.Add(playerGUID, player);
		}

	}
	
	/// <summary>
	/// Expects a GUID that is in the list. GetPlayer returns null otherwise, and GetComponent on
	/// null throws.
	/// </summary>
	public void RemovePlayer(string GUID)
	{
		GameObject player = GetPlayer(GUID);
		int Column = player.GetComponent<PlayerData>().Column;
		int Row = player.GetComponent<PlayerData>().Row;

		AvatarManager.Instance.RemovePlayerFromAvatar(Column, Row);

		PlayerList.Remove(GUID);
	}


	/// <summary>
	/// This will return null if the player can not be found, so check for this before using the returned result.
	/// </summary>
	/// <param name="GUID"></param>
	/// <returns></returns>
	public GameObject GetPlayer (string GUID)
	{
		if (PlayerList != null && PlayerList.ContainsKey(GUID))
		{
			return PlayerList[GUID];
		}

		return null;
	}

	public void CheckForDisconnections()
	{
		if (PlayerList == null)
		{
			return;
		}

		// Keys are collected first because removing entries while enumerating the dictionary
		// throws.
		List<string> PlayersToRemove = new List<string>();

		foreach (KeyValuePair<string, GameObject> player in PlayerList)
		{
			PlayerData data = player.Value.GetComponent<PlayerData>();

			// The seconds are integers and the timer is a float. With 20.0, a player is removed
			// once 20 whole seconds pass after their last input.
			if (DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond - data.LastInputTime >= DisconnectionTimer)
			{
				PlayersToRemove.Add(player.Key);
			}
		}

		foreach (string PlayerID in PlayersToRemove)
		{
			RemovePlayer(PlayerID);
		}
	}

	/// <summary>
	/// Returns the number of currently loaded players. May differ from the actual number on the server,
	/// in moments of extreme latency.
	/// </summary>
	/// <returns></returns>
	public int GetPlayerCount ()
	{
		if(PlayerList == null)
		{
			return 0;
		}

		return PlayerList.Count;
	}

}
