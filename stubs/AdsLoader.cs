// Stand-in for the ad service (AdsLoader): shows no ad and grants nothing; it says on the console
// which placement was asked for.
using System;

public class AdsLoader
{
	public static AdsLoader instance = new AdsLoader();

	void Ask(string placement) { Console.WriteLine($"AdsLoader: {placement} asked for, no ad shown"); }

	public void MainMenuStart_Ads() { Ask("MainMenuStart"); }
	public void GameOverNext_Ads() { Ask("GameOverNext"); }
	public void GameOverRestart_Ads() { Ask("GameOverRestart"); }
	public void GameOverHome_Ads() { Ask("GameOverHome"); }
	public void PauseMenu_Ads() { Ask("PauseMenu"); }
	public void PauseMenuHome_Ads() { Ask("PauseMenuHome"); }
	public void PauseMenuRestart_Ads() { Ask("PauseMenuRestart"); }
	public void FreeCash() { Ask("FreeCash"); }
}
