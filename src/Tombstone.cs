/// <summary>
/// A tombstone type that declares no fields or methods.
/// </summary>
public class Tombstone {
}
