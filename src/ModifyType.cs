/// <summary>
/// How a clip takes part in modifying an exercise; read by name from the workout XML. The choices follow
/// exit, so choice N is exit_choice1 + N - 1.
/// </summary>
public enum ModifyType
{
	none = 0,
	start,
	jump,
	transition,
	exit,
	exit_choice1 = 5,
	exit_choice2,
	exit_choice3
}
