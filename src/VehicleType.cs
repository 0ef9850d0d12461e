/// <summary>
/// Lists the four kart body types, whose names match the four PARTS_KART name and description key
/// suffixes.
/// </summary>
public enum VehicleType
{
	KART_STANDARD,
	KART_ICECREAM,
	KART_SLIPPER,
	KART_TANK
}
