/*
 * Holds the main character's upgrade levels and turns them into gameplay values. setStats copies
 * the levels from GameMaster.mainStats into the public ints, runs the one-time feature unlock and
 * registers itself on the character. After that the properties read per-level arrays, indexing
 * each by a stored level plus the matching field of instaBonus. copyMe writes the levels back the
 * other way.
 */
using UnityEngine;

public class MainCharStatsHandler : MonoBehaviour {

	[System.NonSerialized]
	public int boots;

	[System.NonSerialized]
	public int armor;

	[System.NonSerialized]
	public int sword;

	[System.NonSerialized]
	public int rocket;

	[System.NonSerialized]
	public int extraction;

	[System.NonSerialized]
	public int oil;

	[System.NonSerialized]
	public int bonus;

	[System.NonSerialized]
	public int luck;

	[System.NonSerialized]
	public int potion;

	[System.NonSerialized]
	public int hornMin;

	[System.NonSerialized]
	public int hornMax;

	[System.NonSerialized]
	public int bomb;

	[System.NonSerialized]
	public int hearts;

	public int unlockLevel;

	private MainCharStatsVO myStats;

	/// <summary>
	/// Static, so one flag is shared by every handler and the unlock loop below runs at most once
	/// for them all.
	/// </summary>
	[SerializeField]
	static private bool neverUnlocked = true;

	/// <summary>
	/// Temporary level bonuses added on top of the stored levels; setStats replaces it with a
	/// zeroed Bonus on every call.
	/// </summary>
	public Bonus instaBonus;

	[SerializeField]
	private float[] speedLevels;
	[SerializeField]
	private float[] fallLevels;
	[SerializeField]
	private float[] launchLevels;
	[SerializeField]
	private int[] cooldownLevels;
	[SerializeField]
	private float[] frictionLevels;
	[SerializeField]
	private float[] comboLoses;
	[SerializeField]
	private tk2dSpriteAnimation[] armorGraphics;
	[SerializeField]
	private tk2dSpriteAnimation burritoGraphics;

	public virtual void setStats(MainChar myChar) {
		instaBonus = new Bonus();
		if(myChar != null) {
			// If mainStats is null, myStats keeps whatever it held before, and getCopy needs it to
			// be non-null.
			if(GameMaster.mainStats != null) {
				myStats = GameMaster.mainStats;
			}

			getCopy(myStats);
			if(!StatsCentral.canSave && neverUnlocked) {
				neverUnlocked = false;
				// The increment sits in the condition, so the body sees i = 1 through unlockLevel:
				// with unlockLevel 3 it unlocks 1, 2 and 3, and with 0 or less it unlocks nothing.
				for(int i = 0; i++ < unlockLevel;) {
					FPI.unlockNewFeature(i);
				}
			}
			myChar.myStats = this;
		}
	}

	private void getCopy(MainCharStatsVO myStats) {

		boots = myStats.boots;
		armor = myStats.armor;
		sword = myStats.sword;
		rocket = myStats.rocket;
		extraction = myStats.extraction;
		oil = myStats.oil;
		bonus = myStats.bonus;
		luck = myStats.luck;
		potion = myStats.potion;
		hornMin = myStats.hornMin;
		hornMax = myStats.hornMax;
		bomb = myStats.bomb;
		hearts = myStats.hearts;
	}

	private void copyMe(MainCharStatsVO myStats) {
		myStats.boots = boots;
		myStats.armor = armor;
		myStats.sword = sword;
		myStats.rocket = rocket;
		myStats.extraction = extraction;
		myStats.oil = oil;
		myStats.bonus = bonus;
		myStats.luck = luck;
		myStats.potion = potion;
		myStats.hornMin = hornMin;
		myStats.hornMax = hornMax;
		myStats.bomb = bomb;
		myStats.hearts = hearts;
	}

	/// <summary>
	/// Each stat property clamps its index to the last array entry: boots 2 plus instaBonus.boots 3
	/// with four speedLevels gives Min(5, 3) = 3.
	/// </summary>
	public float speed {
		get { return speedLevels[Mathf.Min(boots + instaBonus.boots, speedLevels.Length - 1)]; }
	}

	public float comboLose {
		get { return comboLoses[Mathf.Min(bonus + instaBonus.bonus, comboLoses.Length - 1)]; }
	}

	public float fallPenalty {
		get { return fallLevels[Mathf.Min(rocket + instaBonus.rocket, fallLevels.Length - 1)]; }
	}

	public float launchPower {
		get { return launchLevels[Mathf.Min(rocket + instaBonus.rocket, launchLevels.Length - 1)]; }
	}

	public int cooldown {
		get { return cooldownLevels[Mathf.Min(boots + instaBonus.boots, cooldownLevels.Length - 1)]; }
	}

	public float friction {
		get { return frictionLevels[Mathf.Min(oil + instaBonus.oil, frictionLevels.Length - 1)]; }
	}

	/// <summary>
	/// The explosive bonus overrides armor and returns burritoGraphics whatever the armor level.
	/// </summary>
	public tk2dSpriteAnimation anim {
		get {
			if(instaBonus.explosive) {
				return burritoGraphics;
			}
			return armorGraphics[Mathf.Min(armor + instaBonus.armor, armorGraphics.Length - 1)];
		}
	}
}

public class Bonus {
	public int boots;
	public int armor;
	public int sword;
	public int rocket;
	public int luck;
	public int extraction;
	public int oil;
	public int bonus;
	public bool explosive;
}
