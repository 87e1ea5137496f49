/// <summary>
/// One clip of a workout's play list, built from an AnimationDef: where it starts in the whole workout,
/// how long it plays, and the props, camera and title it shows.
/// </summary>
public class AnimClip
{
	public AnimationDef def;
	public string animName;
	public string animTitle;
	public string camera;
	public float cameraTime;
	public float startTime;
	public float animLength;
	public float blendTime;
	public int body;
	public int chair;
	public bool weights;
	public bool bottle;
	public ModifyType modify;
}

/// <summary>
/// Where the modify-exercise button stands: hidden, first or second stage, or a choice was made.
/// </summary>
public enum ModifyState
{
	hidden,
	stage1,
	stage2,
	selected
}
