using UnityEngine;

/// <summary>
/// Moves the camera between named camera positions: a cut, or a timed move that may start after a delay.
/// A negative delay means the move began that long ago. While paused, a pending move holds.
/// </summary>
public class CameraController : MonoBehaviour {
	
	public static CameraController instance;
	
	public GameObject[] cameraPositions;
	
	GameObject target;
	Vector3 from;
	float moveTime;
	float elapsed;
	bool paused;
	
	void Awake() {
		instance = this;
	}
	
	GameObject FindCamera(string name) {
		foreach (GameObject cameraPosition in cameraPositions) {
			if (cameraPosition.name == name) return cameraPosition;
		}
		if (name != string.Empty) Debug.LogError("Unknown camera: " + name);
		return null;
	}
	
	public void SetCamera(string name) {
		GameObject cameraPosition = FindCamera(name);
		if (cameraPosition == null) return;
		
		target = null;
		transform.position = cameraPosition.transform.position;
	}
	
	public void SwitchCamera(string name, float time, float delay) {
		GameObject cameraPosition = FindCamera(name);
		if (cameraPosition == null) return;
		
		target = cameraPosition;
		from = transform.position;
		moveTime = time;
		elapsed = -delay;
		Move(0.0f);
	}
	
	public void SetPause(bool pause) {
		paused = pause;
	}
	
	void Move(float deltaTime) {
		elapsed += deltaTime;
		if (elapsed < 0.0f) return;
		
		float t = moveTime > 0.0f ? Mathf.Min(elapsed / moveTime, 1.0f) : 1.0f;
		transform.position = Vector3.Lerp(from, target.transform.position, t);
		if (t >= 1.0f) target = null;
	}
	
	void Update() {
		if (target != null && !paused) {
			Move(Time.deltaTime);
		}
	}
}
