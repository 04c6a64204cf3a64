/// <summary>
/// A skill of a pet with its current value, e.g. KanJia's percent discount.
/// </summary>
public class PetSkill {
	public enum SkillType {
		KanJia
	}

	public SkillType _type;
	public int _current_value;
}
