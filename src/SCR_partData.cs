/*
 * Static tables for vehicle parts: category and part ids, display order per category, costs, name
 * keys and stat arrays. Initiate must run before the order arrays or partCost are read, since they
 * stay null until then. The name and stat getters return one value set when com is 0 and a second
 * set for any other value.
 */
using UnityEngine;

public class SCR_partData : MonoBehaviour {
	//VARIABLES//
	public static int CATEGORY_KART = 0, CATEGORY_TIRE = 1, CATEGORY_ACCESSORY = 2, CATEGORY_CHARACTER = 3;
	
	/// <summary>
	/// Part ids index cost rows and the getters; display order comes from the order arrays and can
	/// differ from id order.
	/// </summary>
	public static int TIRE_STANDARD = 0, TIRE_ROUNDED = 1, TIRE_SPIKED = 2, TIRE_LUMPY = 3;
	public static int ACCESSORY_NONE = 0, ACCESSORY_GLIDEWING = 1, ACCESSORY_LEFACEFACE = 2, ACCESSORY_DASHWING = 3;
	
	public static int CHA_RAPTORJESUS = 0, CHA_TROLL = 1, CHA_COURAGEWOLF = 2, CHA_BUSINESSCAT = 3, CHA_CTHULHU = 4;
	
	//Order, categories are kart, tire, accessory, character/racer
	public static int[] kartOrder, tireOrder, accessoryOrder, characterOrder;
	
	
	//Categories in order: kart, tire, accessory
	public static int[][] partCost;
	
	//INITIATE
	public static void Initiate () {
	
		//Orders
		kartOrder = new int[]{
			0, 2, 3, 1
		};
		// LUMPY (3) is listed before SPIKED (2).
		tireOrder = new int[]{
			TIRE_STANDARD, TIRE_ROUNDED, TIRE_LUMPY, TIRE_SPIKED
		};
		accessoryOrder = new int[]{
			ACCESSORY_NONE, ACCESSORY_GLIDEWING, ACCESSORY_DASHWING, ACCESSORY_LEFACEFACE
		};
		characterOrder = new int[]{
			CHA_RAPTORJESUS, CHA_TROLL, CHA_COURAGEWOLF, CHA_BUSINESSCAT, CHA_CTHULHU
		};
		
		//Part Cost
		// One cost array per category, indexed by CATEGORY_* values 0-3.
		partCost = new int[MKDefaults.CONST_PARTS_CATEGORIES][];
		
		//Kart
		partCost[CATEGORY_KART] = new int[kartOrder.Length];
		
		// Costs are indexed by kart id, not display position: id 1 is listed last yet costs 1600.
		partCost[CATEGORY_KART][0] = 1000;
		partCost[CATEGORY_KART][2] = 1000;
		partCost[CATEGORY_KART][3] = 1200;
		partCost[CATEGORY_KART][1] = 1600;
		
		//Tire
		partCost[CATEGORY_TIRE] = new int[tireOrder.Length];
		
		// Each cost row is as long as its order array, so ids must stay below that length.
		partCost[CATEGORY_TIRE][TIRE_STANDARD] = 800;
		partCost[CATEGORY_TIRE][TIRE_ROUNDED] = 800;
		partCost[CATEGORY_TIRE][TIRE_LUMPY] = 800;
		partCost[CATEGORY_TIRE][TIRE_SPIKED] = 1000;
		
		//Accessory
		partCost[CATEGORY_ACCESSORY] = new int[accessoryOrder.Length];
		
		// ACCESSORY_NONE keeps the default 0, so the empty slot has no cost.
		partCost[CATEGORY_ACCESSORY][ACCESSORY_GLIDEWING] = 800;
		partCost[CATEGORY_ACCESSORY][ACCESSORY_DASHWING] = 800;
		partCost[CATEGORY_ACCESSORY][ACCESSORY_LEFACEFACE] = 1600;
		
		//Character / Racer
		partCost[CATEGORY_CHARACTER] = new int[characterOrder.Length];
		
		// RAPTORJESUS, TROLL and COURAGEWOLF are left at 0; only these two characters carry a
		// cost.
		partCost[CATEGORY_CHARACTER][CHA_BUSINESSCAT] = 1200;
		partCost[CATEGORY_CHARACTER][CHA_CTHULHU] = 2000;
	}
	
	//PART NAME//
	public static string GetPartName (int com, int category, int part) {
	// An unknown category or part returns string.Empty.
	string str = string.Empty;
	
		// Kart ids 0–3 have no named constants and are matched as plain numbers.
		if (category == CATEGORY_KART) {
			if (part == 0) {
				if (com == 0) {
					str = "PARTS_KART_NAME_STANDARD";
				} else {
					str = "PARTS_KART_DESCRIPTION_STANDARD";
				}
			}
			if (part == 1) {
				if (com == 0) {
					str = "PARTS_KART_NAME_ICECREAM";
				} else {
					str = "PARTS_KART_DESCRIPTION_ICECREAM";
				}
			}
			if (part == 2) {
				if (com == 0) {
					str = "PARTS_KART_NAME_SLIPPER";
				} else {
					str = "PARTS_KART_DESCRIPTION_SLIPPER";
				}
			}
			if (part == 3) {
				if (com == 0) {
					str = "PARTS_KART_NAME_TANK";
				} else {
					str = "PARTS_KART_DESCRIPTION_TANK";
				}
			}
		}
		
		if (category == CATEGORY_TIRE) {
		    if (part == TIRE_STANDARD) {
				if (com == 0) {
					str = "PARTS_TIRE_NAME_STANDARD";
				} else {
					str = "PARTS_TIRE_DESCRIPTION_STANDARD";
				}
			}
		    if (part == TIRE_ROUNDED) {
				if (com == 0) {
					str = "PARTS_TIRE_NAME_ROUNDED";
				} else {
					str = "PARTS_TIRE_DESCRIPTION_ROUNDED";
				}
			}
			if (part == TIRE_SPIKED) {
				if (com == 0) {
					str = "PARTS_TIRE_NAME_SPIKED";
				} else {
					str = "PARTS_TIRE_DESCRIPTION_SPIKED";
				}
			}
			if (part == TIRE_LUMPY) {
				if (com == 0) {
					str = "PARTS_TIRE_NAME_LUMPY";
				} else {
					str = "PARTS_TIRE_DESCRIPTION_LUMPY";
				}
			}
		}
		
		if (category == CATEGORY_ACCESSORY) {
		    if (part == ACCESSORY_NONE) {
				if (com == 0) {
					str = "PARTS_ACCESSORY_NAME_NONE";
				} else {
					// The "none" accessory has no second string.
					str = string.Empty;
				}
			}
		    if (part == ACCESSORY_GLIDEWING) {
				if (com == 0) {
					str = "PARTS_ACCESSORY_NAME_GLIDEWING";
				} else {
					str = "PARTS_ACCESSORY_DESCRIPTION_GLIDEWING";
				}
			}
			if (part == ACCESSORY_LEFACEFACE) {
				if (com == 0) {
					str = "PARTS_ACCESSORY_NAME_LEFACEFACE";
				} else {
					str = "PARTS_ACCESSORY_DESCRIPTION_LEFACEFACE";
				}
			}
			if (part == ACCESSORY_DASHWING) {
				if (com == 0) {
					str = "PARTS_ACCESSORY_NAME_DASHWING";
				} else {
					str = "PARTS_ACCESSORY_DESCRIPTION_DASHWING";
				}
			}
		}
		
		// For characters, a nonzero com returns a QUOTE key rather than a DESCRIPTION key.
		if (category == CATEGORY_CHARACTER) {
			if (part == CHA_RAPTORJESUS) {
				if (com == 0) {
					str = "GENERAL_CHARACTER_NAME_RAPTORJESUS";
				} else {
					str = "GENERAL_CHARACTER_QUOTE_RAPTORJESUS";
				}
			}
			if (part == CHA_TROLL) {
				if (com == 0) {
					str = "GENERAL_CHARACTER_NAME_TROLL";
				} else {
					str = "GENERAL_CHARACTER_QUOTE_TROLL";
				}
			}
			if (part == CHA_COURAGEWOLF) {
				if (com == 0) {
					str = "GENERAL_CHARACTER_NAME_COURAGEWOLF";
				} else {
					str = "GENERAL_CHARACTER_QUOTE_COURAGEWOLF";
				}
			}
			if (part == CHA_BUSINESSCAT) {
				if (com == 0) {
					str = "GENERAL_CHARACTER_NAME_BUSINESSCAT";
				} else {
					str = "GENERAL_CHARACTER_QUOTE_BUSINESSCAT";
				}
			}
			if (part == CHA_CTHULHU) {
				if (com == 0) {
					str = "GENERAL_CHARACTER_NAME_CTHULHU";
				} else {
					str = "GENERAL_CHARACTER_QUOTE_CTHULHU";
				}
			}
		}
		
	return (str);
	}
	
	//PART STATS//
	//KART//
	public static int[] GetStatsKart (int com, int kart) {
	// An unknown kart id returns five zeros.
	int[] ary = new int[5];
	
		////	Values are: 
		//			"Speed"
		//			"Braking"
		//			"Traction"
		//			"Drift"
		//			"Fuel Drain"
	
		if (kart == 0) {
			if (com == 0) {
				// For karts, the com 0 set adds up to 210 each; the other set gives smaller
				// values, for example kart 1 speed is 55 against 4.
				ary = new int[]{40, 40, 40, 40, 50};
			} else {
				ary = new int[]{2, 2, 2, 2, 0};
			}
		}
		if (kart == 1) {
			if (com == 0) {
				ary = new int[]{55, 30, 30, 45, 50};
			} else {
				ary = new int[]{4, 1, 1, 2, 0};
			}
		}
		if (kart == 2) {
			if (com == 0) {
				ary = new int[]{30, 45, 55, 30, 50};
			} else {
				ary = new int[]{1, 2, 4, 1, 0};
			}
		}
		if (kart == 3) {
			if (com == 0) {
				ary = new int[]{45, 30, 30, 55, 50};
			} else {
				ary = new int[]{2, 1, 1, 4, 0};
			}
		}
	return (ary);
	}
	
	//TIRE//
	public static int[] GetStatsTire (int com, int tire) {
	int[] ary = new int[5];
		
		////	Values are: 
		//			"Speed"
		//			"Braking"
		//			"Traction"
		//			"Drift"
		//			"Boost Drain"
	
		if (tire == TIRE_STANDARD) {
			if (com == 0) {
				// Tire values can be negative, such as ROUNDED speed −10 set against braking 25.
				ary = new int[]{10, 10, 10, 10, 0};
			} else {
				ary = new int[]{2, 2, 2, 2, 0};
			}
		}
		if (tire == TIRE_ROUNDED) {
			if (com == 0) {
				ary = new int[]{-10, 25, 10, 15, 0};
			} else {
				ary = new int[]{0, 4, 2, 2, 0};
			}
		}
		if (tire == TIRE_SPIKED) {
			if (com == 0) {
				ary = new int[]{15, -10, 10, 25, 0};
			} else {
				ary = new int[]{2, 0, 2, 4, 0};
			}
		}
		if (tire == TIRE_LUMPY) {
			if (com == 0) {
				ary = new int[]{10, 15, 25, -10, 0};
			} else {
				ary = new int[]{2, 2, 4, 0, 0};
			}
		}
	return (ary);
	}
	
	//ACCESSORY//
	public static int[] GetStatsAccessory (int com, int acc) {
	int[] ary = new int[5];
	
		////	Values are: 
		//			"Speed"
		//			"Braking"
		//			"Traction"
		//			"Drift"
		//			"Fuel Drain"
	
		if (acc == ACCESSORY_NONE) {
			if (com == 0) {
				// Every accessory returns all zeros in both sets, so accessories change none of
				// these stats.
				ary = new int[]{0, 0, 0, 0, 0};
			} else {
				ary = new int[]{0, 0, 0, 0, 0};
			}
		}
		if (acc == ACCESSORY_GLIDEWING) {
			if (com == 0) {
				ary = new int[]{0, 0, 0, 0, 0};
			} else {
				ary = new int[]{0, 0, 0, 0, 0};
			}
		}
		if (acc == ACCESSORY_LEFACEFACE) {
			if (com == 0) {
				ary = new int[]{0, 0, 0, 0, 0};
			} else {
				ary = new int[]{0, 0, 0, 0, 0};
			}
		}
		if (acc == ACCESSORY_DASHWING) {
			if (com == 0) {
				ary = new int[]{0, 0, 0, 0, 0};
			} else {
				ary = new int[]{0, 0, 0, 0, 0};
			}
		}
	return (ary);
	}
}
