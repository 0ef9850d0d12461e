// Stand-in for Unibill's Unibiller: the errors of the last failed store connection, which
// BFStore sets.

public static class Unibiller
{
	private static UnibillError[] errors = new UnibillError[0];

	public static UnibillError[] Errors
	{
		get { return errors; }
		internal set { errors = value; }
	}
}
