// Stand-in for Unibill's UnibillError: why the billing plug-in could not start.

public enum UnibillError
{
	UNIBILLER_MISSING_CONFIG,
	UNIBILLER_INVALID_CONFIG
}
