/*
 * Drives the opacity of a full-screen overlay panel for fades between app states. SetFade sets a
 * fixed opacity and disables the panel at zero. FadeOut and FadeIn run coroutines that tween the
 * panel and can switch the app state once the fade time has passed. Each entry point stops running
 * coroutines first, so a new fade cancels a pending state change from an earlier one.
 */
using UnityEngine;
using System.Collections;

public class ScreenFade : View {
	public 	static	ScreenFade		instance;

	// ------------------------------------------------------------------------------------------------
	void Awake() {
		instance = this;
		panel.setEnabled(false);
		panel.opacity = 0.0f;
	}
	
	// ------------------------------------------------------------------------------------------------
	public	void	SetFade(float amount) {
		StopAllCoroutines();

		if (amount == 0.0f) {
			panel.setEnabled(false);
			panel.opacity = 0.0f;
		} else {
			panel.setEnabled(true);
			panel.opacity = amount;
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public	void	FadeOut(float time, AppMain.AppState newState = AppMain.AppState.None) {
		StopAllCoroutines();
		StartCoroutine(coFadeOut(time, newState));
	}
	
	private IEnumerator coFadeOut(float time, AppMain.AppState newState) {
		panel.setEnabled(true);
		panel.opacity = 0.0f;
		panel.fadeTo(1.0f, time);
		if (newState != AppMain.AppState.None) {
			// FadeOut waits only when a state change is requested; otherwise the panel stays
			// enabled and opaque after the tween.
			yield return new WaitForSeconds(time);
			AppMain.instance.SetState(newState);
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public	void	FadeIn(float time, AppMain.AppState newState = AppMain.AppState.None) {
		StopAllCoroutines();
		panel.setEnabled(true);
		panel.opacity = 1.0f;
		StartCoroutine(coFadeIn(time, newState));
	}
	
	private IEnumerator coFadeIn(float time, AppMain.AppState newState) {
		panel.setEnabled(true);
		panel.opacity = 1.0f;
		panel.fadeTo(0.0f, time);
		yield return new WaitForSeconds(time);

		panel.setEnabled(false);
		if (newState != AppMain.AppState.None) {
			AppMain.instance.SetState(newState);
		}
	}
}
