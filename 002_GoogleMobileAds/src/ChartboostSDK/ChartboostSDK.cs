/*
 * Declares three enumerations: click errors, status-bar behaviour and level categories. Only
 * CBLevelType gives explicit values, and they start at 1.
 */
namespace ChartboostSDK
{
	public enum CBClickError{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
	public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect
    }

	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5
	}
}
