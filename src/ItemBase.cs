/// <summary>
/// Base of the items an altar offers; _iconName is the item's sprite.
/// </summary>
public class ItemBase {
	public string _iconName;
}
