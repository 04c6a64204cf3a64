/// <summary>
/// A type that declares no fields or methods.
/// </summary>
public class HufuDebuffer {
}
