/// <summary>
/// What a gift code check found.
/// </summary>
public class GiftCardResult {
	public bool _success;
	public int _diamond_count;
}
