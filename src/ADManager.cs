using GoogleMobileAds.Api;

/// <summary>
/// Shows an interstitial at the end of a game as the remote config's ad_end_game says (set by
/// Parsetest): at every ad_placement_game_end-th game end, and never when it is 0.
/// </summary>
public class ADManager : MonoSingleton<ADManager>
{
	public int ad_placement_game_end;
	public string interstitialId = "game_end_interstitial";

	int gameEnds;

	public void OnEndGame()
	{
		gameEnds++;
		if (ad_placement_game_end > 0 && gameEnds % ad_placement_game_end == 0)
		{
			InterstitialAd interstitial = new InterstitialAd(interstitialId);
			interstitial.LoadAd(new AdRequest.Builder().Build());
			if (interstitial.IsLoaded())
			{
				interstitial.Show();
			}
		}
	}
}
