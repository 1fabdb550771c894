/*
 * Integer identifiers for sounds and music, passed to MusicManager.PlayOnce and
 * EffectManager.PlaySound by Simulator. LEVEL_COMPLETED shares the value 1 with
 * EXPLOSION_SHIP_DEATH, so the two are told apart only by which player receives them.
 */
using UnityEngine;
using System;

[Serializable]
public class SoundsLibrary : MonoBehaviour
{
	[NonSerialized]
	public static int EXPLOSION_SHIP_DEATH = 1;
	[NonSerialized]
	public static int EXPLOSION_NUCLEAR = 2;
	[NonSerialized]
	public static int EXPLOSION_UNDERWATER = 3;
	[NonSerialized]
	public static int EXPLOSION_WATER_SURFACE = 4;
	[NonSerialized]
	public static int GEN_MINE = 5;
	[NonSerialized]
	public static int GEN_COUNTERS = 6;
	[NonSerialized]
	public static int GEN_NUCLEAR_MISSILE = 7;
	[NonSerialized]
	public static int GEN_CHARGE = 8;
	[NonSerialized]
	public static int POWER_UP = 9;
	[NonSerialized]
	public static int ACHIEVEMENT = 10;
	[NonSerialized]
	public static int SHOOT = 11;
	[NonSerialized]
	public static int LEVEL_COMPLETED = 1;
	[NonSerialized]
	public static int EXPLOSION_SHIP_DAMAGE = 0;
	[NonSerialized]
	public static int MUSIC_MAIN_MENU = 0;
}
