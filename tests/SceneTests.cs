/*
 * Drives the src components through the stub Engine: xUnit builds a new SceneTests per test, so
 * the constructor empties the shared scene each time, and each test adds its own objects, steps
 * time with Engine.Frame and asserts on what results.
 */
using System;
using UnityEngine;
using Xunit;

// One class, so that the tests never run at once on the shared scene.
public class SceneTests
{
	public SceneTests()
	{
		// Only the scene is reset; Time.time keeps counting across tests, so no test may assume it
		// starts at 0.
		Engine.Scene.Clear();
	}

	static PlayerManager LoadPlayerScene(int columns = 4)
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerData>();
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<PlayerManager>().PlayerPrefab = player;
		managers.AddComponent<AvatarManager>().Columns = columns;
		Engine.Scene.Add(managers);
		// Instance searches Engine.Scene, which is why managers is added first; the player
		// template stays out of the scene.
		return PlayerManager.Instance;
	}

	static PlayerData Data(string guid)
	{
		return PlayerManager.Instance.GetPlayer(guid).GetComponent<PlayerData>();
	}

	static (int, int) Spot(string guid)
	{
		return (Data(guid).Column, Data(guid).Row);
	}

	[Fact]
	public void TestUserJoinsAfterASecond()
	{
		PlayerManager players = LoadPlayerScene();
		Engine.Frame(0.5f);
		// After 0.5 + 0.9 = 1.4 s nobody has joined; the next 0.2 s frame brings Moose in at
		// column 0, row 0.
		Engine.Frame(0.9f);
		Assert.Equal(0, players.GetPlayerCount());
		Engine.Frame(0.2f);
		Assert.Equal((0, 0), Spot("Moose"));
	}

	[Fact]
	public void JoiningTakesTheNextSpots()
	{
		PlayerManager players = LoadPlayerScene();
		Assert.Null(players.GetPlayer("nobody"));
		players.MakePlayer("a", 7);
		players.MakePlayer("b");
		// A repeated GUID adds no second player, and an omitted second argument leaves TimeDelta
		// at 0.
		players.MakePlayer("b");
		Assert.Equal(2, players.GetPlayerCount());
		Assert.Equal(("a", 7L, (0, 0)), (Data("a").GUID, Data("a").TimeDelta, Spot("a")));
		Assert.Equal(("b", 0L, (1, 0)), (Data("b").GUID, Data("b").TimeDelta, Spot("b")));
		players.MakePlayer("c");
		Assert.Equal((2, 0), Spot("c"));
	}

	[Fact]
	public void AvatarsStartANewRowOnceColumnsAreHeld()
	{
		// With 2 columns the third spot, key 2, splits into 2 % 2 = 0 and 2 / 2 = 1, so c sits at
		// (0, 1).
		PlayerManager players = LoadPlayerScene(2);
		players.MakePlayer("a");
		players.MakePlayer("b");
		players.MakePlayer("c");
		Assert.Equal((0, 1), Spot("c"));
	}

	[Fact]
	public void LeavingFreesTheSpot()
	{
		PlayerManager players = LoadPlayerScene();
		players.MakePlayer("a");
		players.MakePlayer("b");
		players.RemovePlayer("a");
		Assert.Null(players.GetPlayer("a"));
		Assert.Equal(1, players.GetPlayerCount());
		// Key 0 is free again once a leaves, so c takes the lowest free spot rather than the next
		// one.
		players.MakePlayer("c");
		Assert.Equal((0, 0), Spot("c"));
	}

	[Fact]
	public void SilentPlayersAreDropped()
	{
		PlayerManager players = LoadPlayerScene();
		players.MakePlayer("silent");
		players.MakePlayer("fresh");
		// Puts the last input exactly DisconnectionTimer whole seconds back from now, so one frame
		// drops silent and keeps fresh.
		Data("silent").LastInputTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond - (long)players.DisconnectionTimer;
		Engine.Frame(0.1f);
		Assert.Null(players.GetPlayer("silent"));
		Assert.NotNull(players.GetPlayer("fresh"));
	}

	[Fact]
	public void GoalClockStepsEachTimeStepOffset()
	{
		GameObject managers = new GameObject("Managers");
		GameTimeManager clock = managers.AddComponent<GameTimeManager>();
		Engine.Scene.Add(managers);
		DateTime before = DateTime.UtcNow;
		clock.StartGame();
		DateTime goal = clock.GetGoalTime();
		Assert.InRange(goal, before.AddSeconds(1), DateTime.UtcNow.AddSeconds(1));
		Engine.Frame(0.6f);
		// After 1.2 s of frames and a second StartGame, GoalIndex is 1 and the goal time is the
		// first plus one second.
		Engine.Frame(0.6f);
		clock.StartGame();
		Assert.Equal((1, goal.AddSeconds(1)), (clock.GoalIndex, clock.GetGoalTime()));
	}

	[Fact]
	public void StandsStandInARowWithTheirKeys()
	{
		GameObject stand = new GameObject("Stand");
		stand.AddComponent<PlayerStand>();
		GameObject stands = new GameObject("Stands");
		PlayerSpawner spawner = stands.AddComponent<PlayerSpawner>();
		spawner.PlayerPrefab = stand;
		spawner.PlayerCount = 3;
		Engine.Scene.Add(stands);
		Engine.Frame(0.1f);
		Assert.Equal(3, spawner.GetPlayerCount());
		KeyCode[] keys = { KeyCode.A, KeyCode.S, KeyCode.D };
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(keys[i], spawner.GetPlayer(i).InputKey);
			// Stands are spaced SeparationDistance apart from x = 0 and parented under stands;
			// indices outside 0 to 2 give null.
			Assert.Equal(i * spawner.SeparationDistance, spawner.GetPlayer(i).transform.position.x);
			Assert.Same(stands.transform, spawner.GetPlayer(i).transform.parent);
		}
		Assert.Null(spawner.GetPlayer(-1));
		Assert.Null(spawner.GetPlayer(3));
	}

	[Fact]
	public void PointTextFloatsUpAndFadesOut()
	{
		GameObject pointText = new GameObject("+100");
		TextMesh text = pointText.AddComponent<TextMesh>();
		pointText.AddComponent<PointTextBehavior>();
		Engine.Scene.Add(pointText);
		Engine.Frame(0.25f);
		Engine.Frame(0.25f);
		// Half a second in, the text has risen, moved right and faded; a further 0.5 s frame takes
		// it out of the scene.
		Assert.True(pointText.transform.position.x > 0 && pointText.transform.position.y > 0 && text.color.a < 1);
		Engine.Frame(0.5f);
		Assert.DoesNotContain(pointText, Engine.Scene);
	}
}
