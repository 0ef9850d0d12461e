/// <summary>
/// Four unsigned 32-bit integer fields, A to D, grouped as one value type.
/// </summary>
internal struct ABCDStruct
{
	public uint A, B, C, D;
}
