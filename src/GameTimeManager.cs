/*
 * Keeps a fixed-step goal clock: StartGame stamps the UTC start once, then a coroutine advances
 * the goal time and GoalIndex every TimeStepOffset seconds for GetGoalTime callers.
 */
using System;
using UnityEngine;
using System.Collections;

public class GameTimeManager : MonoBehaviour {

	private bool HasStarted = false;

	private DateTime mStartTime;
	private DateTime mGoalTime;

	public int GoalIndex = 0;

	public float TimeStepOffset = 1.0f;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void StartGame()
	{
		if (HasStarted)
		{
			return;
		}

		HasStarted = true;
		mStartTime = System.DateTime.UtcNow;
		// With TimeStepOffset 1.0, the first goal lands one second after start, matching the
		// coroutine's first wait.
		mGoalTime  = mStartTime.AddSeconds(TimeStepOffset);

		StartCoroutine(IncrementGoalTimeRoutine());
	}

	IEnumerator IncrementGoalTimeRoutine()
	{
		while(HasStarted)
		{
			yield return new WaitForSeconds(TimeStepOffset);
			mGoalTime = mGoalTime.AddSeconds(TimeStepOffset);
			GoalIndex++;
		}
	}

	public DateTime GetGoalTime()
	{
		return mGoalTime;
	}
}
