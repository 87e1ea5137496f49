using UnityEngine;
using System;
using System.Collections.Generic;
using iGUI;


public class WorkoutView : View
{
	public static WorkoutView instance;

	const float maxMusicVolume = 0.3f;
	const float voMusicVolume = 0.1f;

	float sceneEndTime = 0.1f;

	public UnityEngine.Animation bodyAnimator;

	public string startCamera;

	// Top
	public iGUIContainer topContainer;

	public iGUIPanel titlePanel;
	public iGUILabel titleLabel;
	public Rect titleShown;
	public Rect titleHidden;

	public iGUIPanel scrubBarPanel;

	//Controls
	public iGUIPanel controlsPanel;

	public iGUIImage trainerPic;
	public Texture[] trainerPics;

	// Modify
	ModifyState modifyState = ModifyState.hidden;

	public iGUIContainer modifyContainer;
	public iGUIImage modifyButton;
	public Rect modifyHidden;
	public Rect modifyStage1;
	public Rect modifyStage2;
	public iGUIContainer modifySet1;
	public iGUIContainer modifySet2;

	// Debug stuff
	public iGUIContainer debugInfo;
	public iGUILabel animNameLabel;
	public iGUILabel totalTimeLabel;
	public iGUILabel animTimeLabel;
	public iGUILabel animFrameLabel;
	public iGUIProgressBar progressBar;
	public iGUIFloatHorizontalSlider scrubBar;
	public iGUIButton playButton;
	public Texture2D playNormal;
	public Texture2D playPressed;
	public Texture2D pauseNormal;
	public Texture2D pausePressed;
	public iGUIButton forwardButton;
	public iGUIButton backwardButton;

	// Controls
	public iGUIContainer controlsContainer;
	public Rect controlsUp;
	public Rect controlsDown;
	bool fadeoutControls = true;
	bool fadeoutTitle = true;
	float controlsFadeoutTime = 3.0f;

	// Chair Stuff
	public GameObject chair;
	public GameObject chairFloor;
	public GameObject chairDips;
	public GameObject chairCenter;

	// Bottle Stuff
	public GameObject bottleHand;
	public GameObject bottleTopHand;
	public GameObject bottleFloor;

	// Weights stuff
	public GameObject leftWeight;
	public GameObject rightWeight;
	public GameObject leftWeightFloor;
	public GameObject rightWeightFloor;

	int audioPauseSample;
	AudioClip currentVO;

	void SetWeights(bool inHand)
	{
		leftWeight.SetActiveRecursively(inHand);
		rightWeight.SetActiveRecursively(inHand);
		leftWeightFloor.SetActiveRecursively(!inHand);
		rightWeightFloor.SetActiveRecursively(!inHand);
	}

	void SetBottle(bool inHand)
	{
		bottleHand.SetActiveRecursively(inHand);
		bottleTopHand.SetActiveRecursively(inHand);
		bottleFloor.SetActiveRecursively(!inHand);
	}

	void SetChair(int which)
	{
		chair.SetActiveRecursively(which == 1);
		chairDips.SetActiveRecursively(which == 2);
		chairFloor.SetActiveRecursively(which == 0);
		chairCenter.SetActiveRecursively(which == 3);
	}

	public string day;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		panel.enabled = false;
		gameObject.SetActiveRecursively(false);
	}

	internal bool paused;
	float lastTouchTime = 0.0f;
	bool fadingOut;

	public void OpenView()
	{
		if(day != String.Empty)
		{
			Analytics_Android.StartTimedEvent("day " + day);
		}
		SetDebugMode(AppMain.showDebugInfo);

#if !UNITY_EDITOR
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
#endif
		panel.setEnabled(true);

		gameObject.SetActiveRecursively(true);

		// UI stuff
		fadeoutTitle = !Singleton<UserProfile>.instance.exerciseTitles;

		titlePanel.opacity = 1.0f;
		iTweeniGUI.Stop(titlePanel.gameObject);

		iTweeniGUI.Stop(topContainer.gameObject);
		topContainer.moveTo(titleShown, 0);

		controlsPanel.opacity = 1.0f;
		iTweeniGUI.Stop(controlsContainer.gameObject);
		controlsContainer.moveTo(controlsUp, 0);

		lastTouchTime = Time.time;

		MusicController.instance.mute = !Singleton<UserProfile>.instance.music;
		MusicController.instance.volume = maxMusicVolume;

		if(currentClip != null)
		{
			SetPlaybackTime(currentAnimTime);

			// Music
			MusicController.instance.Resume();
		}
	}

	public void CloseView()
	{
		if(day != String.Empty)
		{
			Analytics_Android.EndTimedEvent("day " + day);
		}
		// Music
		MusicController.instance.Pause();

		audio.Stop();
		audio.clip = null;
		currentVO = null;

		trainerPic.opacity = 0.0f;
		iTweeniGUI.Stop(trainerPic.gameObject);

		iTweeniGUI.Stop(topContainer.gameObject);
		iTweeniGUI.Stop(titlePanel.gameObject);
		iTweeniGUI.Stop(controlsPanel.gameObject);

	#if !UNITY_EDITOR
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	#endif

		panel.setEnabled(false);

		if(bodyAnimator != null)
		{
			bodyAnimator.Stop();
		}

		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		Resources.UnloadUnusedAssets();
	}

	public void StopWorkout()
	{
		if(day != String.Empty)
		{
			Analytics_Android.EndTimedEvent("day " + day);
			day = String.Empty;
		}

		done = false;
		paused = false;

		titleLabel.label.text = String.Empty;
		animNameLabel.label.text = String.Empty;

		playButton.style.normal.background = pauseNormal;
		playButton.style.active.background = pausePressed;

		SetWeights(false);
		SetBottle(false);

		SetChair(2);

		currentClip = null;
		lastFrameNumber = -1;
		lastAnimClip = null;
		prevClip = null;

		doModify = ModifyType.none;

		MusicController.instance.Stop();
		iTween.Stop(MusicController.instance.gameObject);

		audio.Stop();
		audio.clip = null;

		currentVO = null;

		trainerPic.opacity = 0.0f;
		iTweeniGUI.Stop(trainerPic.gameObject);

		modifyContainer.opacity = 0.0f;
		ShowModify(ModifyState.hidden, false);

		SetDebugMode(AppMain.showDebugInfo);

		MusicController.instance.artistInfo.opacity = 0.0f;

		titlePanel.opacity = 1.0f;
		topContainer.rect = titleShown;

		controlsPanel.opacity = 1.0f;
		controlsContainer.rect = controlsUp;

		scrubBarPanel.opacity = 1.0f;

		Resources.UnloadUnusedAssets();
	}

	public void BeginWorkout(string workoutDay)
	{
		done = false;

		day = workoutDay;
		Analytics_Android.StartTimedEvent("day " + day);

		paused = false;

		titleLabel.label.text = String.Empty;
		animNameLabel.label.text = String.Empty;

		playButton.style.normal.background = pauseNormal;
		playButton.style.active.background = pausePressed;

		SetWeights(false);
		SetBottle(false);

		SetChair(2);

		currentClip = null;
		lastFrameNumber = -1;
		lastAnimClip = null;
		prevClip = null;

		BuildAnimList();

		doModify = ModifyType.none;

		MusicController.instance.Stop();
		iTween.Stop(MusicController.instance.gameObject);

		audio.Stop();
		currentVO = null;

		trainerPic.opacity = 0.0f;
		iTweeniGUI.Stop(trainerPic.gameObject);

		CameraController.instance.SetCamera(startCamera);

		ShowModify(ModifyState.hidden, false);

		SetDebugMode(AppMain.showDebugInfo);

		MusicController.instance.artistInfo.opacity = 0.0f;

		titlePanel.opacity = 1.0f;
		topContainer.rect = titleShown;

		controlsPanel.opacity = 1.0f;
		controlsContainer.rect = controlsUp;

		scrubBarPanel.opacity = 1.0f;

		// prep progress bar
		progressBar.max = sceneEndTime;
		scrubBar.max = sceneEndTime;

		lastTouchTime = Time.time;

		MusicController.instance.mute = !Singleton<UserProfile>.instance.music;
		MusicController.instance.Play();

		SetPlaybackTime(0.0f);
	}

	public void SetDebugMode(bool newValue)
	{
		AppMain.showDebugInfo = newValue;

		debugInfo.enabled = AppMain.showDebugInfo;
		scrubBarPanel.enabled = AppMain.showDebugInfo;
		forwardButton.enabled = AppMain.showDebugInfo;
		backwardButton.enabled = AppMain.showDebugInfo;
	}

	public void ShowModify(ModifyState state, bool animate = true)
	{
		float animMod = animate ? 1.0f : 0.0f;

		if(currentClip != null)
		{
			modifySet1.setEnabled(currentClip.def.modify_set != 2);
			modifySet2.setEnabled(currentClip.def.modify_set == 2);
		}
		else
		{
			modifySet1.setEnabled(true);
			modifySet2.setEnabled(false);
		}

		switch(state)
		{
			case ModifyState.hidden:
				modifyContainer.moveTo(modifyHidden, 0.5f * animMod, iTweeniGUI.EaseType.easeInExpo);
				modifyContainer.fadeTo(0.0f, 0.5f * animMod);
			break;
			case ModifyState.stage1:
				modifyContainer.fadeTo(1.0f);

				if(modifyState == ModifyState.hidden)
				{
					modifyContainer.moveTo(modifyStage1, 0.5f * animMod, iTweeniGUI.EaseType.easeOutBounce);
				}
				else
				{
					modifyContainer.moveTo(modifyStage1, 0.25f * animMod, iTweeniGUI.EaseType.easeOutSine);
				}
			break;
			case ModifyState.stage2:
				modifyContainer.fadeTo(1.0f);
				modifyContainer.moveTo(modifyStage2, 0.25f * animMod, iTweeniGUI.EaseType.easeOutSine);
			break;
			case ModifyState.selected:
				modifyContainer.fadeTo(0.0f, 0.5f * animMod);
				modifyContainer.moveTo(modifyHidden, 0.5f * animMod, iTweeniGUI.EaseType.easeInExpo);

				modifyState = ModifyState.hidden;
				return;
		}

		modifyState = state;
	}

	public void ModifyPressed()
	{
		if(modifyState == ModifyState.stage1)
		{
			ShowModify(ModifyState.stage2);
		}
		else if(modifyState == ModifyState.stage2)
		{
			ShowModify(ModifyState.stage1);
		}
	}

	public void ModifyExercise(int which)
	{
		doModify = ModifyType.exit_choice1 + which - 1;
		ShowModify(ModifyState.selected);

		NextTitle(true);
	}

	List<AnimClip> animClips = new List<AnimClip>();
	AnimClip lastAnimClip;

	int animIndex = 0;

	float currentAnimTime = 0.0f;

	int lastFrameNumber = -1;

	AnimClip currentClip;
	AnimClip prevClip;

	ModifyType doModify;

	internal bool done = false;

	public int currentFrame
	{
		get
		{
			if(currentClip == null)
			{
				return -1;
			}

			float curTime = bodyAnimator[currentClip.animName].time;
			float fps = bodyAnimator[currentClip.animName].clip.frameRate;

			int frameNumber = (int)(curTime * fps);
			return frameNumber;
		}
	}

	public void SetProgressPosition(float val)
	{
		progressBar.value = val;
		scrubBar.value = val;

		if(currentClip != null)
		{
			float curTime = bodyAnimator[currentClip.animName].time;
			float fps = bodyAnimator[currentClip.animName].clip.frameRate;

			int totalFrames = (int)(bodyAnimator[currentClip.animName].clip.length * fps);

			totalTimeLabel.label.text = val.ToString("0.00") + " / " + sceneEndTime.ToString("0.00");
			animTimeLabel.label.text = curTime.ToString("0.00");
			animFrameLabel.label.text = currentFrame.ToString() + " / " + totalFrames.ToString();
		}
		else
		{
			totalTimeLabel.label.text = String.Empty;
			animTimeLabel.label.text = String.Empty;
			animFrameLabel.label.text = String.Empty;
		}
	}

	public void ScrubBarChanged(float newValue)
	{
		if(done) return;

		SetPlaybackTime(newValue);
	}

	public void FastForward()
	{
		if(done) return;

		if(!paused)
		{
			float fastTime = Time.deltaTime * 10.0f;
			float newTime = Mathf.Min(currentAnimTime + fastTime, sceneEndTime);
			SetPlaybackTime(newTime);
		}
	}

	public void Rewind()
	{
		if(done) return;

		if(!paused)
		{
			float fastTime = Time.deltaTime * 10.0f;
			float newTime = Mathf.Max(currentAnimTime - fastTime, 0);
			SetPlaybackTime(newTime);
		}
	}

	public void FrameForward()
	{
		if(done) return;

		if(paused)
		{
			if(currentClip != null)
			{
				float time = 1.0f / bodyAnimator[currentClip.animName].clip.frameRate;
				float newTime = Mathf.Min(currentAnimTime + time, sceneEndTime);
				SetPlaybackTime(newTime);
			}
		}
	}

	public void FrameBackward()
	{
		if(done) return;

		if(paused)
		{
			if(currentClip != null)
			{
				float time = 1.0f / bodyAnimator[currentClip.animName].clip.frameRate;
				float newTime = Mathf.Max(currentAnimTime - time, 0);
				SetPlaybackTime(newTime);
			}
		}
	}

	public void SetPause(bool pauseState)
	{
		if(done) return;

		paused = pauseState;

		if(currentClip != null)
		{
			bodyAnimator[currentClip.animName].speed = paused ? 0.0f : 1.0f;
		}

		MusicController.instance.SetPause(paused);
		CameraController.instance.SetPause(paused);

		if(paused)
		{
			Analytics_Android.StartTimedEvent("pause");

			if(currentVO != null)
			{
				audioPauseSample = audio.timeSamples;
				audio.Pause();
			}

			playButton.style.normal.background = playNormal;
			playButton.style.active.background = playPressed;
		}
		else
		{
			Analytics_Android.EndTimedEvent("pause");

			if(currentVO != null)
			{
				audio.clip = currentVO;
				audio.timeSamples = audioPauseSample;
				audio.Play();
			}

			playButton.style.normal.background = pauseNormal;
			playButton.style.active.background = pausePressed;
		}
	}

	AnimationClip LoadAnim(string animName)
	{
		AnimationState anim = bodyAnimator[animName];

		if(anim)
		{
			return anim.clip;
		}
		else
		{
			return null;
		}
	}

	AnimClip AddClip(AnimationDef anim, string suffix = "")
	{
		string animname = anim.animname + suffix;

		AnimationClip clip = LoadAnim(animname);

		if(clip == null)
		{
			Debug.LogError("Animation " + animname + " not found");
			return null;
		}
		
		AnimClip animClip = new AnimClip();

		if(animClips.Count == 0)
		{
			animClip.camera = anim.camera;
			animClip.startTime = 0.0f;

			UserProfile.FitnessLevel fitnessLevel = Singleton<UserProfile>.instance.fitnessLevel;

			if(fitnessLevel == UserProfile.FitnessLevel.Unknown)
			{
				fitnessLevel = UserProfile.FitnessLevel.Beginner;
			}

			animClip.animTitle = "Day " + day + " : " + fitnessLevel;

			if(day == "1")
			{
				animClip.chair = 2;
			}
			else if(day == "3")
			{
				animClip.chair = 4;
			}
			else
			{
				animClip.chair = 0;
			}
		}
		else
		{
			AnimClip previousClip = animClips[animClips.Count - 1];

			animClip.camera = previousClip.camera;
			animClip.startTime = previousClip.startTime + previousClip.animLength;

			if(anim.title == string.Empty)
			{
				animClip.animTitle = previousClip.animTitle;
			}
			else
			{
				animClip.animTitle = anim.title;
			}

			if(anim.chair == -1)
			{
				animClip.chair = previousClip.chair;
			}
			else
			{
				animClip.chair = anim.chair;
			}
		}

		animClip.cameraTime = anim.cameraTime;

		animClip.animName = animname;
		animClip.body = anim.body;
		animClip.weights = anim.weights;
		animClip.bottle = anim.bottle;
		animClip.def = anim;

		animClip.modify = anim.modify;

		animClip.animLength = clip.length;

		if(anim.clipFrames > 0)
		{
			animClip.animLength -= anim.clipFrames / clip.frameRate;
		}

		if(anim.camera != string.Empty)
		{
			animClip.camera = anim.camera;
		}

		animClip.blendTime = 0.0f;

		animClips.Add(animClip);

		sceneEndTime = animClip.startTime + animClip.animLength ;

		return animClip;
	}

	void BuildAnimList()
	{
		animClips = new List<AnimClip>();

		LoadAnim("Bind_Neutral");

		AddAnimations("Warmup");

		AddAnimations("WaterBreak_Explain5andHold");

		AddAnimations("Day" + day + "Set1");

		AddAnimations("WaterBreak_to_Cardio");

		AddAnimations("CardioAndAbs");
		AddAnimations("kneel_to_stand");
		AddAnimations("WaterBreak");

		AddAnimations("Day" + day + "Set2");

		AddAnimations("WaterBreak_to_Cardio");

		AddAnimations("CardioAndAbs");

		AddAnimations("CooldownAndStretch");

		Debug.Log("NumClips: " + animClips.Count);

		Debug.Log("sceneEndTime: " + sceneEndTime);
	}

	void AddAnimations(string setName)
	{
		UserProfile.FitnessLevel fitnessLevel = Singleton<UserProfile>.instance.fitnessLevel;

		Debug.Log("Adding animation set: " + setName + "   : " + fitnessLevel);

		WorkoutDay workoutDay = AppMain.instance.GetDay(setName);

		foreach(AnimationDef anim in workoutDay.animations)
		{
			int animCount = animClips.Count;

			bool fitnessCheck = true;

			switch(fitnessLevel)
			{
				case UserProfile.FitnessLevel.Unknown:
					fitnessCheck = anim.beginner;
				break;
				case UserProfile.FitnessLevel.Beginner:
					fitnessCheck = anim.beginner;
				break;
				case UserProfile.FitnessLevel.Intermediate:
					fitnessCheck = anim.intermediate;
				break;
				case UserProfile.FitnessLevel.Advanced:
					fitnessCheck = anim.advanced;
				break;
			}

			if(!fitnessCheck)
			{

			}
			else if(anim.animset != string.Empty)
			{
				AddAnimations(anim.animset);
			}
			else
			{
				if(anim.time == 0)
				{
					for(int m = 0; m < anim.count; m++)
					{
						if(AddClip(anim) == null)
						{
							break;
						}
					}
				}
				else
				{
					float endTime = sceneEndTime + anim.time;
					int numAnims = 1;

					int numAdded = 0;

					while(sceneEndTime < endTime)
					{
						if(anim.numAnims == 0)
						{
							if(AddClip(anim) == null)
							{
								break;
							}

							numAdded++;
						}
						else
						{
							if(AddClip(anim, numAnims.ToString()) == null)
							{
								break;
							}

							numAnims++;
							if(numAnims > anim.numAnims)
							{
								numAnims = 1;
							}

							numAdded++;
						}
					}
				}

				if(animCount != animClips.Count)
				{
					AnimClip lastClip = animClips[animClips.Count - 1];

					if(lastClip.def.blend_frames > 0.0f)
					{
						lastClip.blendTime = lastClip.def.blend_frames / bodyAnimator[lastClip.animName].clip.frameRate;
						lastClip.animLength -= lastClip.blendTime;
						sceneEndTime -= lastClip.blendTime;
					}

					if(animClips[animClips.Count - 1].modify == ModifyType.exit)
					{
						Debug.Log("Adding modify set " + animClips[animClips.Count - 1].def.modify_set + " after: " + animClips[animClips.Count - 1].animName);

						if(animClips[animClips.Count - 1].def.modify_set == 2)
						{
							AddAnimations("plank_jacks");
						}
						else
						{
							AddAnimations("wide_squats");
							AddAnimations("close_squats");
							AddAnimations("staggered_squats");
						}
					}
				}
			}
		}
	}

	void NextTitle(bool exercise_done)
	{
		titleLabel.label.text = currentClip.animTitle;
	}

	public void SetPlaybackTime(float newTime)
	{
		doModify = ModifyType.none;
		ShowModify(ModifyState.hidden, false);

		audio.Stop();

		animIndex = 0;

		bodyAnimator.Stop();

		int i = 0;

		for(; i < animClips.Count; i++)
		{
			if(animClips[i].startTime > newTime)
			{
				break;
			}
		}

		animIndex = i - 1;

		if(i < 0)
		{
			animIndex = 0;
		}

		prevClip = null;

		currentClip = animClips[animIndex];
		lastAnimClip = null;
		lastFrameNumber = -1;

		if(animIndex == 0)
		{
			CameraController.instance.SetCamera(startCamera);
		}
		else
		{
			CameraController.instance.SetCamera(animClips[animIndex - 1].camera);
		}
		CameraController.instance.SwitchCamera(currentClip.camera, currentClip.cameraTime, currentClip.startTime - newTime);
		CameraController.instance.SetPause(paused);

		SetWeights(currentClip.weights);
		SetBottle(currentClip.bottle);
		SetChair(currentClip.chair);

		NextTitle(currentClip.def.exercise_done);

		animNameLabel.label.text = currentClip.animName;

		bodyAnimator.Play(currentClip.animName);

		bodyAnimator[currentClip.animName].time = newTime - currentClip.startTime;

		bodyAnimator[currentClip.animName].speed = paused ? 0.0f : 1.0f;

		bodyAnimator["Bind_Neutral"].layer = 1;
		bodyAnimator["Bind_Neutral"].wrapMode = WrapMode.Loop;
		bodyAnimator.Play("Bind_Neutral");

		PlayFrameCommands(currentFrame, newTime - currentClip.startTime);

		currentAnimTime = newTime;
		SetProgressPosition(currentAnimTime);

		if(currentClip.modify > ModifyType.none && currentClip.modify != ModifyType.exit && currentClip.modify < ModifyType.exit_choice1)
		{
			ShowModify(ModifyState.stage1, false);
		}
	}

	public void PlayNextClip()
	{
		animIndex++;

		if(animIndex >= animClips.Count)
		{
			animIndex = animClips.Count - 1;
			return;
		}

		prevClip = currentClip;
		currentClip = animClips[animIndex];

		if(doModify == ModifyType.none)
		{
			if(currentClip.modify == ModifyType.exit)
			{
				ShowModify(ModifyState.hidden, true);
			}

			while(animClips[animIndex].modify >= ModifyType.exit_choice1)
			{
				animIndex++;
			}
		}
		else
		{
			if(prevClip.modify == ModifyType.exit)
			{
				Debug.Log("exit");

				while(animClips[animIndex].modify != doModify)
				{
					Debug.Log("Skip: " + animClips[animIndex].animName);
					animIndex++;
				}
			}

			if(animClips[animIndex].modify == ModifyType.jump)
			{
				Debug.Log("jump");

				while((animClips[animIndex].modify != ModifyType.exit) && (animClips[animIndex].modify != ModifyType.transition))
				{
					Debug.Log("Skip: " + animClips[animIndex].animName);
					animIndex++;
				}
			}
			else
			{
				if(animClips[animIndex].modify != doModify)
				{
					Debug.Log("skip choices");

					while((animClips[animIndex].modify != doModify) && (animClips[animIndex].modify >= ModifyType.exit_choice1))
					{
						Debug.Log("Skip: " + animClips[animIndex].animName);
						animIndex++;
					}
				}
			}

			if(prevClip.modify == doModify && animClips[animIndex].modify != doModify)
			{
				doModify = ModifyType.none;
			}
		}

		currentClip = animClips[animIndex];
		CameraController.instance.SwitchCamera(currentClip.camera, currentClip.cameraTime, 0.0f);

		bodyAnimator.gameObject.SetActiveRecursively(true);

		bodyAnimator.CrossFade(currentClip.animName, prevClip.blendTime, PlayMode.StopSameLayer);
		bodyAnimator[currentClip.animName].speed = paused ? 0.0f : 1.0f;

		bodyAnimator["Bind_Neutral"].layer = 1;
		bodyAnimator["Bind_Neutral"].wrapMode = WrapMode.Loop;
		bodyAnimator.Play("Bind_Neutral");

		SetWeights(currentClip.weights);
		SetBottle(currentClip.bottle);
		SetChair(currentClip.chair);

		NextTitle(currentClip.def.exercise_done);

		animNameLabel.label.text = currentClip.animName;

		PlayFrameCommands(currentFrame, 0.0f);

		if(currentClip.modify == ModifyType.start)
		{
			ShowModify(ModifyState.stage1);
		}
	}

	void PlayVO(AudioClip clip, float skipTime = 0.0f)
	{
		if(skipTime >= clip.length)
		{
			return;
		}

		currentVO = clip;

		audio.clip = clip;

		audio.time = skipTime;

		audio.Play();

		iTweeniGUI.Stop(trainerPic.gameObject);

		if(trainerPic.opacity == 0.0f)
		{
			trainerPic.image = trainerPics[UnityEngine.Random.Range(0, trainerPics.Length)];
		}

		trainerPic.fadeTo(1.0f, 0.2f);

		iTween.Stop(MusicController.instance.gameObject);
		iTweenExtensions.AudioTo(MusicController.instance.gameObject, voMusicVolume, 1.0f, 0.2f, 0.0f);
	}

	void PlayFrameCommands(int endFrame, float skipTime = 0.0f)
	{
		if(currentClip != lastAnimClip)
		{
			lastFrameNumber = -1;
			lastAnimClip = currentClip;
		}

		if(currentClip != null && currentClip.def.frameCommands != null)
		{
			foreach(FrameCommand fc in currentClip.def.frameCommands)
			{
				if((fc.frame > lastFrameNumber) && (fc.frame <= endFrame))
				{
					switch(fc.command)
					{
						case "weights_on":
							SetWeights(true);
						break;
						case "weights_off":
							SetWeights(false);
						break;
						case "chair_on":
							SetChair(1);
						break;
						case "chair_off":
							SetChair(0);
						break;
						case "bottle_on":
							SetBottle(true);
						break;
						case "bottle_off":
							SetBottle(false);
						break;
						case "vo":
							if(Singleton<UserProfile>.instance.trainerVoice)
							{
								PlayVO(fc.audioClip, Mathf.Max(0.0f, skipTime - fc.frame / bodyAnimator[currentClip.animName].clip.frameRate));
							}
						break;
						case "set_camera":
							CameraController.instance.SwitchCamera(fc.camera, fc.camera_time, 0.0f);
						break;
						case "show_reward":
							AvoCarrot.instance.ShowReward();
						break;
						case "hide_reward":
							AvoCarrot.instance.Hide();
						break;
					}
				}
			}

			lastFrameNumber = endFrame;
		}
	}

	public void BackPressed()
	{
		if(AppMain.instance.overlayShown)
		{
			return;
		}

		if(currentClip == null || currentClip.def.finished)
		{
			AppMain.instance.SetState(AppMain.AppState.Days);
		}
		else
		{
			panel.passive = true;

			SetPause(true);

			AlertDialog.instance.Show("End workout",
				"Are you sure?",
				delegate()
				{
					panel.passive = false;
					Analytics_Android.LogEvent("cancelled day " + day);
					AppMain.instance.SetState(AppMain.AppState.Days);
				},
				delegate()
				{
					panel.passive = false;
					SetPause(false);
				});
		}
	}

	void Update()
	{
		if(AppMain.instance == null || AppMain.instance.currentView != this)
		{
			return;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			BackPressed();
		}

		if(currentClip != null)
		{
			MusicController.instance.ShowLink(currentClip.def.musicLink);
		}

		if(!done)
		{
			if(currentClip != null)
			{
				if(currentClip.def.end)
				{
					done = true;

					Analytics_Android.LogEvent("finished Day " + day);

					iTween.Stop(MusicController.instance.gameObject);
					iTweenExtensions.AudioTo(MusicController.instance.gameObject, 0.0f, 1.0f, 4.0f, 0.0f);

					ScreenFade.instance.FadeOut(5, AppMain.AppState.MainMenu);
				}
			}
		}

		if(!paused)
		{
			if(!done)
			{
				if(currentVO != null && !audio.isPlaying)
				{
					audio.Stop();
					audio.clip = null;

					iTweeniGUI.Stop(trainerPic.gameObject);
					trainerPic.fadeTo(0.0f, 0.5f);

					iTween.Stop(MusicController.instance.gameObject);
					iTweenExtensions.AudioTo(MusicController.instance.gameObject, maxMusicVolume, 1.0f, 1.5f, 0.0f);

					currentVO = null;
				}
			}
		}

		if((fadeoutControls || fadeoutTitle) && !AppMain.showDebugInfo)
		{
			if(!AppMain.instance.overlayShown)
			{
				if(Input.touchCount > 0 || Input.GetMouseButton(0))
				{
					lastTouchTime = Time.time;

					if(fadingOut)
					{
						fadingOut = false;

						if(fadeoutTitle)
						{
							iTweeniGUI.Stop(titlePanel.gameObject);
							iTweeniGUI.ValueTo(titlePanel.gameObject, iTweeniGUI.Hash("from", titlePanel.opacity, "to", 1.0f, "time", 0.5f, "onupdate", "setOpacity", "easeType", iTween.EaseType.easeOutSine.ToString()));

							iTweeniGUI.Stop(topContainer.gameObject);
							topContainer.moveTo(titleShown, 0.5f, iTweeniGUI.EaseType.easeOutSine);
						}

						if(fadeoutControls)
						{
							iTweeniGUI.Stop(controlsPanel.gameObject);
							iTweeniGUI.ValueTo(controlsPanel.gameObject, iTweeniGUI.Hash("from", controlsPanel.opacity, "to", 1.0f, "time", 0.5f, "onupdate", "setOpacity", "easeType", iTween.EaseType.easeOutSine.ToString()));
							
							iTweeniGUI.Stop(controlsContainer.gameObject);
							controlsContainer.moveTo(controlsUp, 0.5f, iTweeniGUI.EaseType.easeOutSine);

							iTweeniGUI.Stop(scrubBarPanel.gameObject);
							iTweeniGUI.ValueTo(scrubBarPanel.gameObject, iTweeniGUI.Hash("from", scrubBarPanel.opacity, "to", 1.0f, "time", 0.5f, "onupdate", "setOpacity", "easeType", iTween.EaseType.easeOutSine.ToString()));
						}
					}
				}
			}

			if(!fadingOut)
			{
				if(Time.time - lastTouchTime > controlsFadeoutTime || AppMain.instance.overlayShown)
				{
					fadingOut = true;

					if(fadeoutTitle)
					{
						iTweeniGUI.Stop(titlePanel.gameObject);
						iTweeniGUI.ValueTo(titlePanel.gameObject, iTweeniGUI.Hash("from", titlePanel.opacity, "to", 0.0f, "time", 1.0f, "onupdate", "setOpacity", "easeType", iTween.EaseType.easeInSine.ToString()));

						iTweeniGUI.Stop(topContainer.gameObject);
						topContainer.moveTo(titleHidden, 1.0f, iTweeniGUI.EaseType.easeOutSine);
					}

					if(fadeoutControls)
					{
						iTweeniGUI.Stop(controlsPanel.gameObject);
						iTweeniGUI.ValueTo(controlsPanel.gameObject, iTweeniGUI.Hash("from", controlsPanel.opacity, "to", 0.0f, "time", 1.0f, "onupdate", "setOpacity", "easeType", iTween.EaseType.easeInSine.ToString()));

						iTweeniGUI.Stop(controlsContainer.gameObject);
						controlsContainer.moveTo(controlsDown, 1.0f, iTweeniGUI.EaseType.easeInSine);

						iTweeniGUI.Stop(scrubBarPanel.gameObject);
						iTweeniGUI.ValueTo(scrubBarPanel.gameObject, iTweeniGUI.Hash("from", scrubBarPanel.opacity, "to", 0.0f, "time", 1.0f, "onupdate", "setOpacity", "easeType", iTween.EaseType.easeInSine.ToString()));
					}
				}
			}
		}

		if(!paused)
		{
			if(currentClip != null)
			{
				if(!bodyAnimator[currentClip.animName].enabled ||
					(bodyAnimator[currentClip.animName].time > currentClip.animLength))
				{
					PlayNextClip();
				}

				PlayFrameCommands(currentFrame, 0.0f);

				currentAnimTime = currentClip.startTime + bodyAnimator[currentClip.animName].time;
				SetProgressPosition(currentAnimTime);
			}
		}
	}
}
