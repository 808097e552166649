/*
 * Holds the enumerations for ad actions, ad errors, ad types, error severity, progression status
 * and resource flow direction. Each one begins with Undefined, so Undefined is value 0 and is what
 * an unset field of any of these types holds.
 */
namespace GameAnalyticsSDK
{
    public enum GAAdAction
    {
        Undefined,
        Clicked,
        Show,
        FailedShow,
        RewardReceived,
        Request,
        Loaded
    }

    public enum GAAdError
    {
        Undefined,
        Unknown,
        Offline,
        NoFill,
        InternalError,
        InvalidRequest,
        UnableToPrecache
    }

    public enum GAAdType
    {
        Undefined,
        Video,
        RewardedVideo,
        Playable,
        Interstitial,
        OfferWall,
        Banner
    }

    public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }

    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }

    public enum GAResourceFlowType
    {
        Undefined,
        Source,
        Sink
    }
}
