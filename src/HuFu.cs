/// <summary>
/// A charm the player holds.
/// </summary>
public class HuFu {
	public enum HuFuType {
		ZhenShiZhiTong
	}

	public HuFuType _type;
}
