/*
 * Declares state for a game-services demo: a leaderboard time scope and a score-result limit of
 * 20, both set in the Inspector, the current leaderboard and achievement IDs, and the ID lists
 * with their indexes.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class GameServicesDemo : NPDisabledFeatureDemo
	{
		#region Fields

		[SerializeField]
		[Header("Leaderboard Properties")]
		private		eLeaderboardTimeScope		m_timeScope;

		private		Leaderboard					m_curLeaderboard;
		private		string						m_curLeaderboardGID;
		private		string						m_curAchievementGID;
		[SerializeField]
		private		int							m_maxScoreResults				= 20;
		/// <summary>
		/// Both indexes start at -1, before the first entry, and both lists start empty.
		/// </summary>
		private		int							m_curLeaderboardGIDIndex		= -1;
		private		string[]					m_leaderboardGIDList			= new string[0];
		private		int							m_curAchievementGIDIndex		= -1;
		private		string[]					m_achievementGIDList			= new string[0];
		#endregion
	}
}
