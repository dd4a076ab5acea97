/*
 * Assigns avatar grid spots, keyed row * Columns + column, to players: GetAvailableSpot finds the
 * lowest free key, UpdateAvatarArt holds it and RemovePlayerFromAvatar frees it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarManager : Singleton<AvatarManager> {

	public int Columns = 4;

	/// <summary>
	/// Held spot (row * Columns + column): head, body, accessory indices.
	/// </summary>
	private Dictionary<int, int[]> mAvatars;

	public Point GetAvailableSpot()
	{
		if (mAvatars == null)
		{
			mAvatars = new Dictionary<int, int[]>();
		}

		int spot = 0;
		// Nothing is held here, so calls with no UpdateAvatarArt in between return the same spot.
		while (mAvatars.ContainsKey(spot))
		{
			spot++;
		}

		return new Point(spot % Columns, spot / Columns);
	}

	public void UpdateAvatarArt(int column, int row, int head, int body, int accessory)
	{
		mAvatars[row * Columns + column] = new int[] { head, body, accessory };
	}

	public void RemovePlayerFromAvatar(int column, int row)
	{
		mAvatars.Remove(row * Columns + column);
	}
}
