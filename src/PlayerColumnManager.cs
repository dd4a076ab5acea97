using UnityEngine;
using System.Collections.Generic;

public class PlayerColumnManager : MonoBehaviour {

	/// <summary>
	/// Keeps track of player: column
	/// </summary>
	private Dictionary<string, int> PlayerColumnCollection;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void MakeNewPlayer(string name, int column)
	{
		// Created on first use, since Start does nothing.
		if (PlayerColumnCollection == null)
		{
			PlayerColumnCollection = new Dictionary<string, int>();
		}

		// A repeated name keeps its first column; Add would throw on a duplicate key.
		if (!PlayerColumnCollection.ContainsKey(name))
		{
			PlayerColumnCollection.Add(name, column);
		}
	}
}
