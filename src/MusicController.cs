/*
 * Plays a playlist of audio clips in order and shows the current song's title, artist and album in
 * a fading label panel. Awake loads song definitions from an XML text resource into a list. Play
 * restarts from the first entry, NextSong advances with wrap-around, and Update calls NextSong
 * when a clip stops on its own while not paused. Pause and Resume keep the playback sample
 * position, so a resumed song continues where it left off. ShowLink swaps the labels between a
 * fixed link message and the current song's details, and SongInfoClicked opens the link only while
 * that message is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class MusicController : MonoBehaviour {
	public AudioClip[]	audioClips;
	
	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static MusicController	instance;
	public iGUI.iGUIContainer		artistInfo;
	public iGUI.iGUILabel			songLabel;
	public iGUI.iGUILabel			artistLabel;
	public iGUI.iGUILabel			albumLabel;
	
	private	List<SongDef>	songs				= new List<SongDef>();
	/// <summary>
	/// Starts true, so Update does nothing until Play or Resume runs.
	/// </summary>
	private bool			paused				= true;
	/// <summary>
	/// Index into songs of the current entry; it is -1 after Play or Stop, so the next NextSong
	/// lands on 0.
	/// </summary>
	private int				songIndex;
	private SongDef			currentSong;
	/// <summary>
	/// Sample offset captured by Pause and restored by Resume; Play and Stop reset it to 0.
	/// </summary>
	private int				audioPauseSample;
	private float			_volume				= 1;
	private bool			_mute;
	/// <summary>
	/// True while the labels show the link message; NextSong then leaves the labels untouched.
	/// </summary>
	private bool			showLink;

	// ------------------------------------------------------------------------------------------------
	void Awake() {
		instance = this;
		LoadSongs();
	}
	
	// ------------------------------------------------------------------------------------------------
	public void Resume() {
		if (paused) {
			Debug.Log("MusicController.Resume");
			if (currentSong != null) {
				// The clip is looked up again by filename before seeking, and playback starts at
				// the saved sample. If no song has started yet, only the flag clears, and Update
				// stays idle because currentSong is null.
				audio.clip = FindSong(currentSong.filename);
				audio.timeSamples = audioPauseSample;
				audio.Play();
			}
			paused = false;
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public void Pause() {
		if (!paused) {
			Debug.Log("MusicController.Pause");
			if (currentSong != null) {
				audioPauseSample = audio.timeSamples;
				audio.Pause();
			}
			paused = true;
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public void Stop() {
		Debug.Log("MusicController.Stop");
		audioPauseSample = 0;
		currentSong = null;
		// Setting -1 means the next NextSong increments to 0.
		songIndex = -1;
		audio.Stop();
		paused = true;
		showLink = false;
	}
	
	// ------------------------------------------------------------------------------------------------
	public void Play() {
		// Unlike Stop, this keeps showLink as it is and immediately starts the first song in the
		// list.
		Debug.Log("MusicController.Play");
		audioPauseSample = 0;
		currentSong = null;
		songIndex = -1;
		audio.Stop();

		paused = true;
		NextSong();
	}
	
	// ------------------------------------------------------------------------------------------------
	public void SetPause(bool pause) {
		if (pause)	Pause();
		else	Resume();
	}

	// ------------------------------------------------------------------------------------------------
	public bool mute {
		get { return _mute; }
		set {
			_mute = value;
			audio.mute = _mute;
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public float volume {
		get { return _volume; }
		set {
			_volume = value;
			audio.volume = _volume;
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public void SongInfoClicked() {
		if (showLink) {
			Analytics_Android.LogEvent("clicked music link");
			Application.OpenURL("https://itunes.apple.com/us/album/love-remains-ep/id496237811?ign-mpt=uo=4");
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public void ShowLink(bool show) {
		// Repeated calls with the same value return early, so a running fade is not restarted.
		if (showLink == show)	return;
		showLink = show;
		
		if (showLink) {
			songLabel.label.text = "";
			artistLabel.label.text = "For information on featured music";
			albumLabel.label.text = "Click here \"That Noise\"";

			// Any running opacity tween is stopped first, so the one-second fade to full opacity
			// is not fought by an earlier fade-out.
			iTweeniGUI.Stop(artistInfo.gameObject);
			iTweeniGUI.ValueTo(artistInfo.gameObject, iTweeniGUI.Hash(
				"from",			0.0f,
				"to",			1.0f,
				"time",			1.0f,
				"onupdate",		"setOpacity",
				"easeType",		EaseType.linear.ToString()));
		} else if (currentSong != null) {
			// Hiding the link sets opacity to zero at once while restoring the song text, so the
			// details stay invisible until the next NextSong fades them in.
			iTweeniGUI.Stop(artistInfo.gameObject);
			artistInfo.opacity = 0.0f;

			songLabel.label.text = currentSong.title;
			artistLabel.label.text = currentSong.artist;
			albumLabel.label.text = currentSong.album;
		} else {
			iTweeniGUI.Stop(artistInfo.gameObject);
			artistInfo.opacity = 0.0f;
			songLabel.label.text = "";
			artistLabel.label.text = "";
			albumLabel.label.text = "";
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public void NextSong() {
		Debug.Log("MusicController.NextSong");
		// Wraps around: with three songs, index 2 becomes 3, which is reset to 0.
		songIndex++;
		if (songIndex >= songs.Count)	songIndex = 0;
		currentSong = songs[songIndex];
		
		audio.clip = FindSong(currentSong.filename);
		if (audio.clip == null)	Debug.LogError("audio.clip is null");
		audio.Play();
		paused = false;
		Debug.Log("Playing song: " + currentSong.filename);
		
		// Labels are rewritten and faded only when not muted and the link message isn't showing.
		// Two tweens are queued: a one-second fade in, then, after a seven-second delay, a
		// 1.5-second ease-out fade back to zero.
		if (!mute && !showLink) {
			songLabel.label.text = currentSong.title;
			artistLabel.label.text = currentSong.artist;
			albumLabel.label.text = currentSong.album;
			
			iTweeniGUI.Stop(artistInfo.gameObject);
			iTweeniGUI.ValueTo(artistInfo.gameObject, iTweeniGUI.Hash(
				"from",			0.0f,
				"to",			1.0f,
				"time",			1.0f,
				"onupdate",		"setOpacity",
				"easeType",		EaseType.linear.ToString()));
			iTweeniGUI.ValueTo(artistInfo.gameObject, iTweeniGUI.Hash(
				"from",			1.0f,
				"to",			0.0f,
				"delay",		7.0f,
				"time",			1.5f,
				"onupdate",		"setOpacity",
				"easeType",		EaseType.easeOutCubic.ToString()));
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	void Update() {
		if (!paused) {
			if (audio.clip == null)	Debug.Log("audio.clip is null");
			
			// A clip that ends on its own leaves isPlaying false while paused is false, so the
			// next song starts. Pause sets paused, so pausing never triggers this.
			if (currentSong != null && !audio.isPlaying) {
				NextSong();
			}
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	public AudioClip FindSong(string songName) {
		// Linear search by the clip's asset name; returns null when no clip in audioClips matches.
		foreach (AudioClip clip in audioClips) {
			if (clip.name == songName)	return clip;
		}
		return null;
	}
	
	// ------------------------------------------------------------------------------------------------
	public void	LoadSongs() {
		// Adds one SongDef per song element under a songs root. A parse error is caught and
		// logged, so the list keeps whatever entries were added before the failure.
		TextAsset textAsset = Resources.Load("Songs") as TextAsset;
		MemoryStream memoryStream = new MemoryStream(textAsset.bytes);
		XmlReader reader = XmlReader.Create(memoryStream);
		XmlDocument xmlDocument = new XmlDocument();
		
		try {
			xmlDocument.Load(reader);
			
			XmlNodeList list = xmlDocument.SelectNodes("songs/song");
			foreach (XmlNode node in list) {
				SongDef songDef = new SongDef();
				songDef.ParseXML(node);
				songs.Add(songDef);
			} 
		} catch (Exception e) { 
			Debug.LogError("Error loading " + textAsset.name + ":\n" + e);
		} 
	}
	
}
