/// <summary>
/// Hero skill type codes: the numbers a skill carries as its type (mHeroSkill.SkillType,
/// mPlayerBuff.SkillType, mHero.GetHeroSkillType()). Goals use the same enum as a feeder filter,
/// where Any asks for no particular skill.
/// </summary>
public enum HeroSkill
{
	/// <summary>
	/// No particular skill. -1, the value GetInt gives for a missing key, so it is never a real
	/// skill type.
	/// </summary>
	Any = -1,

	/// <summary>
	/// Ice buff whose damage a battle step reads from "i150". The battle view handles the ice
	/// buffs as codes 7 and 8 and does not say which one is the shield; 8 is chosen here.
	/// </summary>
	FrostShield = 8,

	/// <summary>
	/// Feeder cards with skill type 25 get the "pure" stamp (cFeederSelectorScreenView).
	/// </summary>
	Purity = 25
}
