/*
 * Turns one-shot flags and kill counts in Globals into Steam achievements and the "NumMobs" stat.
 * OnEnable registers the Steam callbacks, and Update keeps calling RequestCurrentStats until Steam
 * accepts it. OnUserStatsReceived then marks the stats valid and loads each achievement's unlocked
 * state and the stored kill total. After that, Update checks every achievement that is still
 * locked against its Globals flag or kill threshold while menu_open is 1, unlocks the matches and
 * clears the flags it consumed. It writes NumMobs and calls StoreStats whenever a store is pending
 * or Globals.MobsDestroyedBool is raised.
 */
using Steamworks;
using UnityEngine;

internal class SteamStatsAndAchievements : MonoBehaviour
{
	/// <summary>
	/// Each member's ToString() is the API name sent to SetAchievement and GetAchievement, so
	/// renaming a member changes which Steam achievement it refers to.
	/// </summary>
	private enum Achievement : int
	{
		DESTR_TV_1,
		DESTR_BOAR_1,
		DESTR_BOXER_1,
		DESTR_BOXER4_1,
		DESTR_MAN_1,
		DESTR_MAN2_1,
		DESTR_SKELET_1,
		DESTR_SKELETUP_1,
		DESTR_COMP_1,
		DESTR_COMPGRE_1,
		DESTR_TVRE_1,
		DESTR_ZIP_1,
		DESTR_ZIPGOLO_1,
		DESTR_ZIPSAMOV_1,
		DESTR_ZIPGOLOUP_1,
		DESTR_BOSS1,
		DESTR_BOSS2,
		DESTR_BOSSM,
		DESTR_BNS_SHLD,
		DESTR_BNS_WEAP,
		DESTR_BNS_BKG,
		DESTR_BNS_BULAV, 
		DESTR_MOB_10,
		DESTR_MOB_20,
		DESTR_MOB_30,   
		DESTR_MOB_40, 
		DESTR_MOB_50,
		DESTR_MOB_100, 
		DESTR_MOB_200,
		DESTR_MOB_500,
		DESTR_MOB_1000,
		DESTR_MOB_2000,
		DESTR_MOB_5000,
		DESTR_MOB_10K,
		WIN_LEV1, 
		WIN_LEV2,
		WIN_LEV3,
		WIN_LEVABS
	}
	/// <summary>
	/// Local record for one achievement; once m_bAchieved is true, Update skips the item entirely.
	/// </summary>
	private class Achievement_t
	{
        public Achievement m_eAchievementID;

        /// <summary>
        /// Starts as a placeholder and is replaced with Steam's display name when the achievement
        /// loads.
        /// </summary>
        public string m_strName;

        public string m_strDescription;

        /// <summary>
        /// Set either by UnlockAchievement or by the out argument of GetAchievement during a stats
        /// load.
        /// </summary>
        public bool m_bAchieved;

        public Achievement_t(Achievement achievementID, string name, string desc)
		{
			m_eAchievementID = achievementID;
			m_strName = name;
			m_strDescription = desc;
			m_bAchieved = false;
		}
	}

	/// <summary>
	/// Extra guards for the kill tiers, set next to m_bAchieved when a tier unlocks; they are
	/// instance fields and start false on every new component.
	/// </summary>
	bool mobs10, mobs20, mobs30, mobs40, mobs50, mobs100, mobs200, mobs500, mobs1000, mobs2000, mobs5000, mobs10K;
	/// <summary>
	/// One entry per Achievement member, 38 in all. Update switches on the ID, so the order of
	/// entries does not affect which check runs.
	/// </summary>
	private Achievement_t[] m_Achievements = new Achievement_t[]
	{
		new Achievement_t(Achievement.DESTR_TV_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BOAR_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BOXER_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BOXER4_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_MAN_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_MAN2_1, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_SKELET_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_SKELETUP_1, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_COMP_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_COMPGRE_1, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_TVRE_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_ZIP_1, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_ZIPGOLO_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_ZIPSAMOV_1, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_ZIPGOLOUP_1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BOSS1, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BOSS2, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BOSSM, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_BNS_SHLD, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BNS_WEAP, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_BNS_BKG, "achiv", string.Empty), 
		new Achievement_t(Achievement.DESTR_BNS_BULAV, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_10, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_20, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_30, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_40, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_50, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_100, "achiv", string.Empty),
        new Achievement_t(Achievement.DESTR_MOB_200, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_500, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_1000, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_2000, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_5000, "achiv", string.Empty),
		new Achievement_t(Achievement.DESTR_MOB_10K, "achiv", string.Empty),
		new Achievement_t(Achievement.WIN_LEV1, "achiv", string.Empty),
		new Achievement_t(Achievement.WIN_LEV2, "achiv", string.Empty),
		new Achievement_t(Achievement.WIN_LEV3, "achiv", string.Empty),
		new Achievement_t(Achievement.WIN_LEVABS, "achiv", string.Empty)
	};
	
	/// <summary>
	/// Built from the running app's ID and compared with the game ID in each callback, so results
	/// for any other game are ignored.
	/// </summary>
	private CGameID m_GameID;

	/// <summary>
	/// True once RequestCurrentStats has been accepted; it is cleared again by OnEnable and by a
	/// failed stats-received callback.
	/// </summary>
	private bool m_bRequestedStats;

	/// <summary>
	/// Gate for the whole unlock and store path: nothing is unlocked or written until a stats load
	/// has returned OK.
	/// </summary>
	private bool m_bStatsValid;
	
	/// <summary>
	/// Pending store. UnlockAchievement and OnGameStateChange set it, and only a StoreStats call
	/// that returns true clears it.
	/// </summary>
	private bool m_bStoreStats;

	/// <summary>
	/// Steam's NumMobs value with this session's already-written kills taken out. Adding
	/// Globals.MobsDestroyed gives the lifetime total used by the tiers and by SetStat.
	/// </summary>
	private int m_nStoredMobsDestroyed;

	/// <summary>
	/// This session's kills already written into "NumMobs". Static like Globals.MobsDestroyed, so a
	/// load after a re-enable or a scene load can take them out of the total again.
	/// </summary>
	private static int m_nSessionMobsInStat;

	/// <summary>
	/// Created in OnEnable; each re-enable creates fresh handles in place of the old ones.
	/// </summary>
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;

	protected Callback<UserStatsStored_t> m_UserStatsStored;

	protected Callback<UserAchievementStored_t> m_UserAchievementStored;

	private void Start()
	{
	}

	/// <summary>
	/// Without Steam it returns before creating callbacks, so no stats are ever requested.
	/// Resetting both flags makes a re-enable request and load the stats again before any unlock.
	/// </summary>
	private void OnEnable()
	{
		if (!SteamManager.Initialized)
		{
			return;
		}
		this.m_GameID = new CGameID(SteamUtils.GetAppID());
		this.m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(new Callback<UserStatsReceived_t>.DispatchDelegate(this.OnUserStatsReceived));
		this.m_UserStatsStored = Callback<UserStatsStored_t>.Create(new Callback<UserStatsStored_t>.DispatchDelegate(this.OnUserStatsStored));
		this.m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(new Callback<UserAchievementStored_t>.DispatchDelegate(this.OnAchievementStored));
		this.m_bRequestedStats = false;
		this.m_bStatsValid = false;

	}

	/// <summary>
	/// Runs each frame: request the stats, wait for a valid load, check the locked achievements,
	/// then push any pending store.
	/// </summary>
	private void Update()
	{
		if (!SteamManager.Initialized)
		{
			return;
		}
		if (!this.m_bRequestedStats)
		{
			// Is Steam loaded? If not we can't get stats.
			if (!SteamManager.Initialized)
			{
				this.m_bRequestedStats = true;
				return;
			}
			// Request user stats.
			// A false return leaves the flag unset, so the request is retried on the next frame.
			this.m_bRequestedStats = SteamUserStats.RequestCurrentStats();
		}
		if (!this.m_bStatsValid)
		{
			return;
		}
		// A single pass can unlock several achievements, and each unlock sets m_bStoreStats, which
		// the store block at the end of this same call picks up.
		foreach (var item in this.m_Achievements)
		{
			if (!item.m_bAchieved)
			{
				// Checks run only while menu_open equals 1. Flags raised at other times stay set
				// in Globals until that holds.
				if (Globals.menu_open == 1)
				{
					switch (item.m_eAchievementID)
					{
                        #region 1st SPECIAL BLOCK
                        // Each one-shot flag is cleared after its unlock, so it is consumed
                        // exactly once.
                        case Achievement.WIN_LEV1:
							if (Globals.winlev1)
							{
								this.UnlockAchievement(item);
								Globals.winlev1 = false;
							}
							break;
						case Achievement.WIN_LEV2:
							if (Globals.winlev2)
							{
								this.UnlockAchievement(item);
								Globals.winlev2 = false;
							}
							break;
						case Achievement.WIN_LEV3:
							if (Globals.winlev3)
							{
								this.UnlockAchievement(item);
								Globals.winlev3 = false;
							}
							break;
						case Achievement.WIN_LEVABS:
							if (Globals.winlevabs)
							{
								this.UnlockAchievement(item);
								Globals.winlevabs = false;
							}
							break;
						#endregion
						#region 2nd SPECIAL BLOCK
						case Achievement.DESTR_MOB_10:
							// Every tier is its own entry in the same pass. For example, a stored
							// 95 plus 5 session kills gives 100, which unlocks every tier from 10
							// through 100 in one frame.
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 10 && !this.mobs10)
							{
								this.UnlockAchievement(item);
								this.mobs10 = true;
							}
							break;
						case Achievement.DESTR_MOB_20:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 20 && !this.mobs20)
							{
								this.UnlockAchievement(item);
								this.mobs20 = true;
							}
							break;
						case Achievement.DESTR_MOB_30:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 30 && !this.mobs30)
							{
								this.UnlockAchievement(item);
								this.mobs30 = true;
							}
							break;
						case Achievement.DESTR_MOB_40:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 40 && !this.mobs40)
							{
								this.UnlockAchievement(item);
								this.mobs40 = true;
							}
							break;
						case Achievement.DESTR_MOB_50:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 50 && !this.mobs50)
							{
								this.UnlockAchievement(item);
								this.mobs50 = true;
							}
							break;
						case Achievement.DESTR_MOB_100:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 100 && !this.mobs100)
							{
								this.UnlockAchievement(item);
								this.mobs100 = true;
							}
							break;
						case Achievement.DESTR_MOB_200:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 200 && !this.mobs200)
							{
								this.UnlockAchievement(item);
								this.mobs200 = true;
							}
							break;
						case Achievement.DESTR_MOB_500:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 500 && !this.mobs500)
							{
								this.UnlockAchievement(item);
								this.mobs500 = true;
							}
							break;
						case Achievement.DESTR_MOB_1000:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 1000 && !this.mobs1000)
							{
								this.UnlockAchievement(item);
								this.mobs1000 = true;
							}
							break;
						case Achievement.DESTR_MOB_2000:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 2000 && !this.mobs2000)
							{
								this.UnlockAchievement(item);
								this.mobs2000 = true;
							}
							break;
						case Achievement.DESTR_MOB_5000:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 5000 && !this.mobs5000)
							{
								this.UnlockAchievement(item);
								this.mobs5000 = true;
							}
							break;
						case Achievement.DESTR_MOB_10K:
							if (m_nStoredMobsDestroyed + Globals.MobsDestroyed >= 10000 && !this.mobs10K)
							{
								this.UnlockAchievement(item);
								this.mobs10K = true;
							}
							break;
						#endregion
						#region 3rd SPECIAL BLOCK
						// These bonus flags follow the same rule: unlock, then clear the flag.
						case Achievement.DESTR_BNS_BKG:
							if (Globals.bnsbkg)
							{
								this.UnlockAchievement(item);
								Globals.bnsbkg = false;
							}
							break;
						case Achievement.DESTR_BNS_BULAV:
							if (Globals.bnsbulav)
							{
								this.UnlockAchievement(item);
								Globals.bnsbulav = false;
							}
							break;
						case Achievement.DESTR_BNS_SHLD:
							if (Globals.bnsshield)
							{
								this.UnlockAchievement(item);
								Globals.bnsshield = false;
							}
							break;
						case Achievement.DESTR_BNS_WEAP:
							if (Globals.bnsweap)
							{
								this.UnlockAchievement(item);
								Globals.bnsweap = false;
							}
							break;
						#endregion
						#region 4rd SPECIAL BLOCK
						// The boss flags are set by BossHead when a boss's part counter runs out.
						case Achievement.DESTR_BOSSM:
							if (Globals.MainBoss)
							{
								this.UnlockAchievement(item);
								Globals.MainBoss = false;
							}
							break;
						case Achievement.DESTR_BOSS2:
							if (Globals.secBoss)
							{
								this.UnlockAchievement(item);
								Globals.secBoss = false;
							}
							break;
						case Achievement.DESTR_BOSS1:
							if (Globals.firstBoss)
							{
								this.UnlockAchievement(item);
								Globals.firstBoss = false;
							}
							break;
						#endregion
						#region LAST SPECIAL BLOCK
						// One flag per mob kind, each unlocked and then cleared in the same way.
						case Achievement.DESTR_TV_1:
                            if (Globals.tvmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.tvmob = false;
                            }
                            break;
						case Achievement.DESTR_BOAR_1:
                            if (Globals.boarmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.boarmob = false;
                            }
                            break;
						case Achievement.DESTR_BOXER_1:
                            if (Globals.boxermob)
                            {
                                this.UnlockAchievement(item);
                                Globals.boxermob = false;
                            }
                            break;
						case Achievement.DESTR_BOXER4_1:
                            if (Globals.boxermob4)
                            {
                                this.UnlockAchievement(item);
                                Globals.boxermob4 = false;
                            }
                            break;
						case Achievement.DESTR_MAN_1:
                            if (Globals.manmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.manmob = false;
                            }
                            break;
						case Achievement.DESTR_MAN2_1:
                            if (Globals.manmob2)
                            {
                                this.UnlockAchievement(item);
                                Globals.manmob2 = false;
                            }
                            break;
						case Achievement.DESTR_SKELET_1:
                            if (Globals.skeletmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.skeletmob = false;
                            }
                            break;
						case Achievement.DESTR_SKELETUP_1:
                            if (Globals.skeletUPmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.skeletUPmob = false;
                            }
                            break;
						case Achievement.DESTR_COMP_1:
                            if (Globals.computermob)
                            {
                                this.UnlockAchievement(item);
                                Globals.computermob = false;
                            }
                            break;				
						case Achievement.DESTR_COMPGRE_1:
                            if (Globals.computerGREmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.computerGREmob = false;
                            }
                            break;
						case Achievement.DESTR_TVRE_1:
                            if (Globals.tvREDmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.tvREDmob = false;
                            }
                            break;
						case Achievement.DESTR_ZIP_1:
                            if (Globals.zipmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.zipmob = false;
                            }
                            break;
						case Achievement.DESTR_ZIPGOLO_1:
                            if (Globals.zipgolovmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.zipgolovmob = false;
                            }
                            break;
						case Achievement.DESTR_ZIPGOLOUP_1:
                            if (Globals.zipgolovUPmob)
                            {
                                this.UnlockAchievement(item);
                                Globals.zipgolovUPmob = false;
                            }
                            break;
						case Achievement.DESTR_ZIPSAMOV_1:
                            if (Globals.zipsamomob)
                            {
                                this.UnlockAchievement(item);
                                Globals.zipsamomob = false;
                            }
                            break;
						#endregion
                    }
				}
			}
		}
		// Either a pending store or a kill-count change raised in Globals triggers a write. For
		// example, a stored 100 plus 7 session kills writes 107 and records 7; a later load then
		// reads 107 and subtracts 7, giving 100 again.
		if (this.m_bStoreStats | Globals.MobsDestroyedBool)
		{

			SteamUserStats.SetStat("NumMobs", m_nStoredMobsDestroyed + Globals.MobsDestroyed);
			m_nSessionMobsInStat = Globals.MobsDestroyed;
			Globals.MobsDestroyedBool = false;
			// A StoreStats call that returns false leaves the store pending, so it is retried next
			// frame; MobsDestroyedBool has already been cleared either way.
			this.m_bStoreStats = !SteamUserStats.StoreStats();
		}
	}
	/// <summary>
	/// Public hook that marks a store as pending, but only after the stats have loaded.
	/// </summary>
	public void OnGameStateChange(EClientGameState eNewState)
	{
		if (!this.m_bStatsValid)
		{
			return;
		}
		this.m_bStoreStats = true;
	}

	/// <summary>
	/// Marks the local record first, so the item is skipped from the next check on; the actual
	/// upload happens in the store block of Update.
	/// </summary>
	private void UnlockAchievement(Achievement_t achievement)
	{
		achievement.m_bAchieved = true;
		SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());
		this.m_bStoreStats = true;
	}

	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if (!SteamManager.Initialized)
		{
			return;
		}
		// Only results for this app's game ID are handled.
		if ((ulong)this.m_GameID == pCallback.m_nGameID)
		{
			if (pCallback.m_eResult == EResult.k_EResultOK)
			{
				m_bStatsValid = true;
				// load achievements
				foreach (var item in this.m_Achievements)
				{
					// item is the array element itself, so the out argument writes straight into the
					// stored flag.
					if (SteamUserStats.GetAchievement(item.m_eAchievementID.ToString(), out item.m_bAchieved))
					{
						// Display attributes are read only for achievements whose state Steam
						// returned.
						item.m_strName = SteamUserStats.GetAchievementDisplayAttribute(item.m_eAchievementID.ToString(), "name");
						item.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(item.m_eAchievementID.ToString(), "desc");
					}
				}
				// Stored kill total, less the session kills already in it. The kill tiers and SetStat
				// add the session count to it.
				SteamUserStats.GetStat("NumMobs", out m_nStoredMobsDestroyed);
				// Takes out the session kills that SetStat already folded into NumMobs, so they
				// are not counted twice when the session count is added back.
				m_nStoredMobsDestroyed -= m_nSessionMobsInStat;
			}
			else
			{
				// A failed request is asked again on the next frame.
				this.m_bRequestedStats = false;
			}
		}
	}
	/// <summary>
	/// An OK store needs nothing more.
	/// </summary>
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		if ((ulong)this.m_GameID == pCallback.m_nGameID)
		{
			if (pCallback.m_eResult == EResult.k_EResultOK)
			{
				return;
			}
			// On InvalidParam it builds an OK stats-received result and runs the load path again,
			// re-reading the achieved flags and NumMobs from the client's current values without a
			// new request.
			if (pCallback.m_eResult == EResult.k_EResultInvalidParam)
			{
				var pCallback2 = new UserStatsReceived_t();
				pCallback2.m_eResult = EResult.k_EResultOK;
				pCallback2.m_nGameID = (ulong)this.m_GameID;
				this.OnUserStatsReceived(pCallback2);
			}
		}
	}
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		if ((ulong)this.m_GameID == pCallback.m_nGameID && pCallback.m_nMaxProgress == 0u)
		{
			return;
		}
	}
	public void Render()
	{
	}
}
