/*
 * Error categories numbered 0 to 5, with UNKNOWN_ERROR_CATEGORY last.
 */
namespace IvyCoreBridge
{
    public enum IvyErrorCateogry
    {
	COMMON_ERROR_CATEGORY,

	UPNP_ERROR_CATEGORY,
	CHANNEL_ERROR_CATEGORY,
	APPLICATION_INPUT_ARGS_ERROR_CATEGORY,
	RA_ERROR_CATEGORY,

	UNKNOWN_ERROR_CATEGORY
    }

}
