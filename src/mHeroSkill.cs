using System.Collections.Generic;

/// <summary>
/// A hero skill. The catalogue's skills are kept in GameData.SkillsDictionary, keyed by skill id.
/// A battle step copies one and lays the step's own values over the copy with updateData, so the
/// shared catalogue entry is never changed.
/// </summary>
public class mHeroSkill
{
	#region Member Variables

	private int skillType;
	private int modifier;
	private string instanceID;
	private string skillName;
	private Dictionary<string, object> multiLingualSkillName;
	private string skillDescription;
	private Dictionary<string, object> multiLingualSkillDescription;

	#endregion

	/// <summary>
	/// A step without a skill. Its type stays 0, and the battle view animates only types above 0.
	/// </summary>
	public mHeroSkill()
	{
	}

	/// <summary>
	/// A skill from the catalogue, read with the catalogue's item keys.
	/// </summary>
	public mHeroSkill(Dictionary<string, object> skillData)
	{
		skillType = GenericHelper.GetInt("skillType", skillData);
		skillName = GenericHelper.GetString("itemName", skillData);
		multiLingualSkillName = GenericHelper.GetDictionary("itemNameMultiLingual", skillData);
		skillDescription = GenericHelper.GetString("longDesc", skillData);
		multiLingualSkillDescription = GenericHelper.GetDictionary("longDescMultiLingual", skillData);
	}

	/// <summary>
	/// Copies a catalogue skill for one battle step.
	/// </summary>
	public mHeroSkill(mHeroSkill skill)
	{
		skillType = skill.skillType;
		modifier = skill.modifier;
		instanceID = skill.instanceID;
		skillName = skill.skillName;
		multiLingualSkillName = skill.multiLingualSkillName;
		skillDescription = skill.skillDescription;
		multiLingualSkillDescription = skill.multiLingualSkillDescription;
	}

	/// <summary>
	/// Takes the step's values from its skill dictionary ("i3117" or "i3118" of the step). The
	/// instance id is "i3116", as in the buff dictionaries. The amount is "i150", the key the
	/// parser reads a frost shield's damage from; the first commit does not show the step's own
	/// key for it.
	/// </summary>
	public void updateData(Dictionary<string, object> stepSkillDict)
	{
		instanceID = GenericHelper.GetString("i3116", stepSkillDict);
		modifier = GenericHelper.GetInt("i150", stepSkillDict);
	}

	public string GetSkillName()
	{
		return Singleton<cLocale>.Instance.GetLocalizedDynamicString(multiLingualSkillName, skillName);
	}

	public string GetSkillDescription()
	{
		return Singleton<cLocale>.Instance.GetLocalizedDynamicString(multiLingualSkillDescription, skillDescription);
	}

	#region Properties

	/// <summary>
	/// The skill's type code (see HeroSkill).
	/// </summary>
	public int SkillType
	{
		get { return skillType; }
		set { skillType = value; }
	}

	/// <summary>
	/// The amount the skill heals or deals in this step.
	/// </summary>
	public int Modifier
	{
		get { return modifier; }
	}

	public string InstanceID
	{
		get { return instanceID; }
		set { instanceID = value; }
	}

	#endregion
}
