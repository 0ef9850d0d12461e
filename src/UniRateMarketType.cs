/// <summary>
/// Selects which of two app stores, Google Play or the Amazon Appstore, a rating prompt targets.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay,
	AmazonAppstore
}
