using UnityEngine;

public class PlayerSpawner : MonoBehaviour {

	public GameObject PlayerPrefab;

	public int PlayerCount = 1;

	public float SeparationDistance = 0.1f;
	GameObject[] mPlayers;

	//Storing here a nice convenient array of all possible keys you can use for input,
	//in case you need to over-ride. :-)
	KeyCode[] mKeyArray = new KeyCode[]
	{
		KeyCode.A,
		KeyCode.S,
		KeyCode.D,
		KeyCode.F,
		KeyCode.G,
		KeyCode.H,
		KeyCode.J,
		KeyCode.K,
		KeyCode.L,
	};
	// Use this for initialization
	void Start () 
	{
		SpawnPlayers();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void SpawnPlayers()
	{
		mPlayers = new GameObject[PlayerCount];
		for(int i = 0; i < PlayerCount; i++)
		{
			mPlayers[i] = Instantiate(PlayerPrefab);
			// Players are laid out along x at i * SeparationDistance; 0.1 gives 0, 0.1, 0.2.
			mPlayers[i].transform.position = new Vector3(i * SeparationDistance, 0, 0);
			// PlayerCount must not exceed the nine keys in mKeyArray, or this index throws.
			mPlayers[i].GetComponent<PlayerStand>().InputKey = mKeyArray[i];
			mPlayers[i].transform.parent = transform;
		}
	}

	public PlayerStand GetPlayer(int index)
	{
		// An index out of range returns null, so callers must check the result.
		if (index < 0 || index >= PlayerCount)
		{
			print("Invalid user requested!");
			return null;
		}

		return mPlayers[index].GetComponent<PlayerStand>();

	}

	public int GetPlayerCount()
	{
		if (mPlayers != null)
		{
			return mPlayers.Length;
		}

		return 0;
	}
}
