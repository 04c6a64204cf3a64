/// <summary>
/// A tile's kind: walkable, blocked, ladder, or transport end.
/// </summary>
public enum TileType {
	Normal,
	Block,
	LadderDown,
	LadderUp,
	TransportOut,
	TransportIn
}
