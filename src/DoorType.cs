/// <summary>
/// The ways a door can open, and the state of one already open.
/// </summary>
public enum DoorType {
	OpenAnywhere,
	OpenFromDownward,
	OpenFromUpward,
	OpenFromLeft,
	OpenFromRight,
	OpenWithKeyGold,
	OpenWithKeySilver,
	OpenWithKeyCopper,
	Opened
}
