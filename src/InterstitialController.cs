/// <summary>
/// AdsController with nothing added; the race scene gives it an ad unit ID.
/// </summary>
public class InterstitialController : AdsController
{
}
