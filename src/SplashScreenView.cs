/*
 * Runs the startup sequence as a coroutine. After a short wait it shows splash screens in turn
 * while a scene loads additively in the background, then plays an intro movie and hands control to
 * the app. Awake hides every screen first, so only the one the coroutine enables is visible.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenView : View {
	public	iGUI.iGUIElement[]		screens;
	public static	float			splashScreenEndTime;

	public static SplashScreenView instance = null;
	// ------------------------------------------------------------------------------------------------
	void Awake() {
		instance = this;
		foreach (iGUI.iGUIElement screen in screens) {
			screen.enabled = false;
		}
    }
	
	// ------------------------------------------------------------------------------------------------
	public	void	OpenView() {
		panel.setEnabled(true);
		StartCoroutine(coShowSplashScreen());
	}

	// ------------------------------------------------------------------------------------------------
	private IEnumerator coShowSplashScreen() {
		panel.setEnabled(true);
		yield return new WaitForSeconds(0.5f);

		// The sequence starts at index 1, so index 0 of screens is never shown here; each later
		// screen is shown for three seconds.
		int	firstScene = 1;
		screens[firstScene].enabled = true;

		// Real time since startup sets a three-second minimum for the first screen while the scene
		// load proceeds.
		float endTime = Time.realtimeSinceStartup + 3;
        Debug.Log("Loading level");
		AppMain.instance.loader = Application.LoadLevelAdditiveAsync("Evolve");
		while (endTime > Time.realtimeSinceStartup)	yield return null;

		screens[firstScene].enabled = false;
		for (int i = firstScene+1; i < screens.Length; i++) {
			screens[i].enabled = true;
			yield return new WaitForSeconds(3);
			screens[i].enabled = false;
		}

		Handheld.PlayFullScreenMovie("LantatroCinema_Intro_640X360.mp4", 
			Color.black, 
			FullScreenMovieControlMode.CancelOnInput, 
			FullScreenMovieScalingMode.AspectFit);
		yield return new WaitForSeconds(2);
		AppMain.instance.AppBegin();
	}
		
	
	// ------------------------------------------------------------------------------------------------
	public	void	CloseView() {
		panel.setEnabled(false);
	}
}
