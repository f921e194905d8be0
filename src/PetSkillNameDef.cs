/// <summary>
/// Integer ids for pet skills, running from 52001 to 52012, with no constants for 52003 or 52008.
/// </summary>
public class PetSkillNameDef
{
	public const int SKILL_1 = 52001;

	public const int SKILL_2 = 52002;

	public const int SKILL_4 = 52004;

	public const int SKILL_5 = 52005;

	public const int SKILL_6 = 52006;

	public const int SKILL_7 = 52007;

	public const int SKILL_9 = 52009;

	public const int SKILL_10 = 52010;

	public const int SKILL_11 = 52011;

	public const int SKILL_12 = 52012;
}
