/// <summary>
/// Steps of the story in order; NPCs and the settings panel compare against them.
/// </summary>
public enum GameProgress {
	NewGame,
	Act1guaidHard6_LevelUp,
	GuideOver
}
