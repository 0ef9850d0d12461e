using UnityEngine;

public static class VehicleTypeExtensions
{
	/// <summary>
	/// Maps each listed vehicle type to a display name; any other value calls BFDebug.Assert(false)
	/// and returns string.Empty.
	/// </summary>
	public static string VehicleTypeName(this VehicleType theType)
	{
		switch(theType)
		{
		case VehicleType.KART_STANDARD:
			return "Standard";
		case VehicleType.KART_ICECREAM:
			return "Ice Cream";
		case VehicleType.KART_SLIPPER:
			return "Slipper";
		case VehicleType.KART_TANK:
			return "Tank";
		default:
			BFDebug.Assert(false);
			return string.Empty;
		}
	}
}
