/// <summary>
/// A guardian spirit type that declares no fields or methods.
/// </summary>
public class GuardianSpirit {
}
