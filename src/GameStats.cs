/*
 * Plain public fields hold every value, so a new GameStats is a fresh game: its numbers and flags
 * start at zero or false except the three set to 1, and bonusSpawns starts as an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// The saved game: gold, progress, records, settings and the character's upgrades.
/// </summary>
public class GameStats
{
	public int golds;
	public int lastFloor;
	public int numdied;
	public int numdiedInfinite;
	public int numMissionsToAdd;
	public int bestTime;
	public int bestDistanceNormal;
	public int bestGoldNormal;
	public int bestDistanceInfinite;
	public int bestGoldInfinite;
	/// <summary>
	/// The sound and music levels and camRatio start at 1 rather than 0.
	/// </summary>
	public float sfxPercent = 1;
	public float bgmPercent = 1;
	public float camRatio = 1;
	public bool finishedAllMissions;
	public bool finishedMissions;
	public bool finishedStory;
	public bool unlockedGame;
	public bool unlockedGame2;
	public bool alreadyPlayed;
	public bool potionTab;
	public bool showArrows;
	public Language language = Language.undefined;
	public List<BonusVO> bonusSpawns = new List<BonusVO>();
	/// <summary>
	/// Stays null until assigned; Initializer hands Master.stats.mainStats to GameMaster.init when
	/// a run starts.
	/// </summary>
	public MainCharStatsVO mainStats;
}
