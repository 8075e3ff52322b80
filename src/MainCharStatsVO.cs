/*
 * Plain component storing the character's base stat levels, which MainCharStatsHandler copies
 * field by field; hearts starts at 1.
 */
using UnityEngine;

public class MainCharStatsVO : MonoBehaviour {

	public int boots;
	public int armor;
	public int sword;
	public int rocket;
	public int extraction;
	public int oil;
	public int bonus;
	public int luck;

	public int potion;

	public int hornMin;
	public int hornMax;

	public int bomb;

	public int hearts = 1;
}
