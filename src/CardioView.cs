/*
 * Runs a timed cardio workout screen: OpenView resets state and starts coCardioWorkout, which
 * plays coach voice clips at minute marks chosen by the user's fitness level and then fades out to
 * the main menu. Update advances the on-screen clock only while the workout is neither paused nor
 * done, so every mark waits through paused time. Voice playback and background music share state:
 * PlayVO lowers the music, Update raises it again when the clip ends, and SetPause saves and
 * restores the clip position. CloseView stops the sequence, the audio and any music fade.
 */
using UnityEngine;
using iGUI;
using System.Collections;

public class CardioView : View {
	public static CardioView instance;
	
	public iGUILabel timeLabel;
	
	public Texture2D play;
	public Texture2D pause;
	
	public iGUIButton playButton;

	private bool paused;
	/// <summary>
	/// Elapsed workout seconds, written only through SetClock so the label stays in step.
	/// </summary>
	private float time;
	/// <summary>
	/// Sample position of a voice clip paused mid-play, or -1 when there is nothing to resume.
	/// </summary>
	private int audioPauseSample;
	private UserProfile.FitnessLevel fitnessLevel;
	private bool done;
	/// <summary>
	/// True from PlayVO until Update sees the clip has ended and raises the music again.
	/// </summary>
	private bool playingVO;
	
	/// <summary>
	/// Music volume during normal play, and the lowered level used while a voice clip plays.
	/// </summary>
	const float maxMusicVolume = 0.2f;
	const float voMusicVolume = 0.05f;
	
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		panel.enabled = false;
		gameObject.SetActiveRecursively(false);
	}
	
	public void OpenView() {
		
		Analytics_Android.StartTimedEvent("cardio");
		
		panel.setEnabled(true);
		
		// The workout starts paused with the play icon; coCardioWorkout plays the opening clip and
		// then waits for the first unpause.
		paused = true;
		SetClock(0f);
		audioPauseSample = -1;
		playButton.style.normal.background = play;
		fitnessLevel = UserProfile.instance.fitnessLevel;
		done = false;
		
		MusicController.instance.mute = !UserProfile.instance.music;
		MusicController.instance.volume = maxMusicVolume;
		MusicController.instance.Play();
		
		StartCoroutine("coCardioWorkout");
	}
	
	public void CloseView() {
		
		Analytics_Android.EndTimedEvent("cardio");
		
		// Stops coCardioWorkout and any wait it is running, so no later clip or fade fires after
		// leaving.
		StopAllCoroutines();
		audio.Stop();
		audio.clip = null;
		
		MusicController.instance.Stop();
		iTween.Stop(MusicController.instance.gameObject);
		
		Resources.UnloadUnusedAssets();
		panel.setEnabled(false);
	}
	
	public void BackPressed() {
		// Once the final mark is reached there is nothing to cancel, so back leaves at once;
		// otherwise the workout is paused behind a confirm dialog and resumed if the user
		// declines.
		if (done) {
			AppMain.instance.SetState(AppMain.AppState.Days);
		} else {
			SetPause(true);
			panel.passive = true;
			AlertDialog.instance.Show("End workout", "Are you sure?", delegate() {
				panel.passive = false;
				Analytics_Android.LogEvent("cancelled cardio");
				AppMain.instance.SetState(AppMain.AppState.Days);
			}, delegate() {
				panel.passive = false;
				SetPause(false);
			});
		}
	}
	
	public void TogglePause() {
		SetPause(!paused);
	}
	
	public void SetPause(bool newPause) {
		// After the workout is done pausing is ignored, so the clock stays frozen.
		if (done)
			return;
		
		bool wasPaused = paused;
		paused = newPause;
		if (!paused) {
			// Resumes the voice clip from its saved sample, e.g. a clip paused at sample 44100
			// restarts there.
			if (audioPauseSample >= 0) {
				audio.timeSamples = audioPauseSample;
				audio.Play();
			}
			playButton.style.normal.background = pause;
			MusicController.instance.Resume();
		} else {
			playButton.style.normal.background = play;
			// Only a clip still playing has its position saved; a clip already finished when the
			// first pause comes is marked -1 so resuming does not replay it.
			if (audio.isPlaying) {
				audioPauseSample = audio.timeSamples;
				audio.Pause();
			} else if (!wasPaused) {
				// Pausing again keeps the clip saved by the first pause.
				audioPauseSample = -1;
			}
			MusicController.instance.Pause();
		}
	}
	
	void PlayVO(string filename) {
		// Loads the clip from Resources under VO/Cardio, then cancels any running music tween and
		// fades the music to voMusicVolume over 0.2 seconds.
		audio.clip = Resources.Load("VO/Cardio/" + filename) as AudioClip;
		audio.Play();
		playingVO = true;
		iTween.Stop(MusicController.instance.gameObject);
		MusicController.instance.gameObject.AudioTo(voMusicVolume, 1f, 0.2f);
	}
	
	IEnumerator WaitForButtonPress() {
		// Yields once per frame until SetPause(false) clears paused.
		while (paused) {
			yield return null;
		}
	}
		
	IEnumerator WaitForTime(int beginner, int intermediate, int advanced) {
		
		int waitTime = beginner;
		switch (fitnessLevel) {
		case UserProfile.FitnessLevel.Beginner: waitTime = beginner; break;
		case UserProfile.FitnessLevel.Intermediate: waitTime = intermediate; break;
		case UserProfile.FitnessLevel.Advanced: waitTime = advanced; break;
		case UserProfile.FitnessLevel.Unknown: waitTime = beginner; break;
		}
		
		float endTime = (int)time + (waitTime * 60);
		while (waitTime < endTime) {
			yield return null;
		}
	}
	
	IEnumerator WaitUntilTime(int beginner, int intermediate, int advanced) {
		// Arguments are absolute minute marks on the workout clock, one per fitness level; Unknown
		// falls back to the beginner mark.
		int endTime = beginner;
		switch (fitnessLevel) {
		case UserProfile.FitnessLevel.Beginner: endTime = beginner; break;
		case UserProfile.FitnessLevel.Intermediate: endTime = intermediate; break;
		case UserProfile.FitnessLevel.Advanced: endTime = advanced; break;
		case UserProfile.FitnessLevel.Unknown: endTime = beginner; break;
		}

		// E.g. Intermediate with (15, 18, 20) waits until the clock reads 1080 seconds; time spent
		// paused does not count.
		float end = endTime * 60;
		while (time < end) {
			yield return null;
		}
	}
	
	IEnumerator coCardioWorkout() {
		PlayVO("Coach_Cardio_Opening");
		// Each clip starts when the previous mark is reached, so a beginner's run ends at 36
		// minutes and the other levels at 56.
		yield return StartCoroutine(WaitForButtonPress());
		
		PlayVO("Coach_Cardio_Begin_Warmup");
		yield return StartCoroutine(WaitUntilTime(5, 5, 5));

		PlayVO("01_Coach_Cardio_Faster Pace");
		yield return StartCoroutine(WaitUntilTime(13, 13, 13));

		PlayVO("02_Coach_Cardio_Here we go");
		yield return StartCoroutine(WaitUntilTime(15, 18, 20));

		PlayVO("03_Coach_Cardio_Slow it down");
		yield return StartCoroutine(WaitUntilTime(16, 23, 23));
		
		PlayVO("04_Coach_Cardio_Here we go_Round 02");
		yield return StartCoroutine(WaitUntilTime(18, 28, 30));
		
		PlayVO("03_Coach_Cardio_Slow it down");
		yield return StartCoroutine(WaitUntilTime(20, 33, 33));
		
		PlayVO("05_Coach_Cardio_Here we go_round 03");
		yield return StartCoroutine(WaitUntilTime(22, 38, 40));

		PlayVO("03_Coach_Cardio_Slow it down");
		yield return StartCoroutine(WaitUntilTime(23, 43, 43));

		PlayVO("06_Coach_Cardio_Last bit effort");
		yield return StartCoroutine(WaitUntilTime(31, 51, 51));
		
		PlayVO("07_Coach_Cardio_And thats it");
		yield return StartCoroutine(WaitUntilTime(36, 56, 56));
		
		paused = !paused;
		playButton.style.normal.background = pause;
		// Setting done freezes the clock in Update and makes SetPause a no-op.
		done = true;		
		
		// The closing clip finishes before the music fades to silence over 4 seconds and the
		// screen fades to the main menu over 5.
		while (audio.isPlaying) {
			yield return null;
		}
		
		audio.Stop();
		audio.clip = null;
		iTween.Stop(MusicController.instance.gameObject);
		MusicController.instance.gameObject.AudioTo(0f, 1f, 4f);
		
		ScreenFade.instance.FadeOut(5f, AppMain.AppState.MainMenu);
		
		Analytics_Android.LogEvent("finished cardio");
	}
	
	void SetClock(float newTime) {
		time = newTime;

		// Formats minutes, seconds and hundredths, e.g. 65.5 seconds gives 01:05:50; minutes past
		// 99 print with more digits.
		int seconds = (int)time;
		int minutes = seconds / 60;
		seconds = seconds % 60;
		int frames = (int)(time*100) % 100;
		
		timeLabel.label.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, frames);
	}
	
	// Update is called once per frame
	void Update () {
		if (AppMain.instance == null || AppMain.instance.currentView != this)
			return;
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackPressed();
		}
		
		if (!done && !paused) {
			// When a voice clip ends, clear it and fade the music back to maxMusicVolume over 1.5
			// seconds.
			if (playingVO && !audio.isPlaying) {
				audio.Stop();
				audio.clip = null;

				iTween.Stop(MusicController.instance.gameObject);
				MusicController.instance.gameObject.AudioTo(maxMusicVolume, 1f, 1.5f);
				playingVO = false;
			}
			
			// The clock advances by frame time only while the workout is running.
			SetClock(time + Time.deltaTime);
		}
	}
}
