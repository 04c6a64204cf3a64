/// <summary>
/// A move direction, with NotMove meaning no movement.
/// </summary>
public enum MoveDir {
	NotMove,
	Up,
	Down,
	Left,
	Right
}
