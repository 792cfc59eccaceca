using System;

namespace Interfaces {
	internal class EntryFilters {
		/// <summary>
		/// Labels that mark a row as a weapon. They are not mapped to output keys.
		/// </summary>
		public static String[] WeaponFilter = { "damage", "refire delay", "refire rate" };	// used for identification and not output;
		/// <summary>
		/// Pairs of label and key. "ids_info" appears twice, so "infocard" and "information" map to
		/// the same key.
		/// </summary>
		public static String[] GlobalValues  = {"name", "ids_name", 
			"infocard", "ids_info", "information", "ids_info"};
		/// <summary>
		/// Flat list of pairs: even index is the label, odd index is the config key. Several labels
		/// share a key, such as "speed" and "velocity".
		/// </summary>
		public static String[] WeaponValues = { 
			"hull damage",     "hull_damage",		// damage
			"class",	       "hp_gun_type",		// damage type
			"type",			   "weapon_type",		// weapon type
			"range",           "SPECIAL_Range",		// range
			"speed",           "muzzle_velocity",	// speed
			"velocity",        "muzzle_velocity",	// speed
			"lifetime",        "lifetime",			// lifetime
			"duration",        "lifetime",			// lifetime
			"power",           "power_usage",		// power
			"energy usage",    "power_usage",		// power
			"shield damage",   "energy_damage",		//shield_damage_multiplier
			"energy damage",   "energy_damage",		//shield_damage_multiplier
			"refire delay",    "refire_delay",		// firerate
			"refire rate",     "SPECIAL_Refire Rate" }; // firerate
	}
}
