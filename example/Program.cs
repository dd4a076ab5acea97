// Does Unity's part: loads the scene, then runs its frames for about 8 seconds.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

GameObject player = new GameObject("Player");
player.AddComponent<PlayerData>();
GameObject managers = new GameObject("Managers");
PlayerManager playerManager = managers.AddComponent<PlayerManager>();
playerManager.PlayerPrefab = player;
playerManager.DisconnectionTimer = 5;
managers.AddComponent<AvatarManager>();
GameTimeManager gameTimeManager = managers.AddComponent<GameTimeManager>();

GameObject stand = new GameObject("Stand");
stand.AddComponent<PlayerStand>();
GameObject stands = new GameObject("Stands");
PlayerSpawner spawner = stands.AddComponent<PlayerSpawner>();
spawner.PlayerPrefab = stand;
spawner.PlayerCount = 3;

GameObject pointText = new GameObject("+100");
TextMesh text = pointText.AddComponent<TextMesh>();
pointText.AddComponent<PointTextBehavior>();

// Only these three go into Engine.Scene; player and stand stay out, so the frame loop never runs
// their behaviours, and they are reached only through the PlayerPrefab fields.
Engine.Scene.AddRange(new GameObject[] { managers, stands, pointText });
gameTimeManager.StartGame();

Stopwatch clock = Stopwatch.StartNew();
double last = 0;
float nextLine = 0.5f;
// Time.time moves only through Engine.Frame, which here adds real elapsed time, so the loop stops
// after about 8 wall-clock seconds.
while (Time.time < 8)
{
	Thread.Sleep(20);
	double now = clock.Elapsed.TotalSeconds;
	Engine.Frame((float)(now - last));
	// last is 0 only on the first pass, so the stands are listed once, right after the first
	// frame.
	for (int i = 0; last == 0 && i < spawner.GetPlayerCount(); i++)
	{
		Console.WriteLine($"Stand {i}: key {spawner.GetPlayer(i).InputKey}, x {spawner.GetPlayer(i).transform.position.x}");
	}
	last = now;
	// nextLine starts at 0.5 and steps by 1, so a status line prints at the first frame past 0.5,
	// 1.5, 2.5 s and so on.
	if (Time.time >= nextLine)
	{
		nextLine++;
		PlayerData moose = playerManager.GetPlayer("Moose")?.GetComponent<PlayerData>();
		Vector3 at = pointText.transform.position;
		Console.WriteLine($"{Time.time:0.00}s: goal {gameTimeManager.GoalIndex}, players {playerManager.GetPlayerCount()}, "
			+ (moose == null ? "Moose out; " : $"Moose in at column {moose.Column}, row {moose.Row}; ")
			+ (Engine.Scene.Contains(pointText) ? $"+100 at ({at.x:0.00}, {at.y:0.00}), alpha {text.color.a:0.00}" : "+100 gone"));
	}
}
