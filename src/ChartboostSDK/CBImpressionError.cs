/*
 * Error codes for failed ad impressions; ImpressionAlreadyVisible is set to 8, so 7 is skipped and
 * UserCancellation is 10.
 */
using UnityEngine;


namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		Internal,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		ImpressionAlreadyVisible=8,
		NoHostActivity=9,
		UserCancellation
	}
			
}
