/// <summary>
/// An enemy character; _draw is its picture.
/// </summary>
public class EnemyBase : CharBase {
	public UIWidget _draw;
}
