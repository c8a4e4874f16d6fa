/// <summary>
/// In-app resolution outcomes with success at 0 and the others counting up to 3.
/// </summary>
public enum GADInAppResolution {
    RESOLUTION_SUCCESS = 0,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}
