/// <summary>
/// An equipment type that declares no fields or methods.
/// </summary>
public class Equipment {
}
