//操作的OBJ类型
public enum ConsumeType
{
	/// <summary>
	/// Implicit values run Pet 0, PetBlock 1, Skill 2 and SkillBlock 3.
	/// </summary>
	Pet,
	
	PetBlock,
	
	Skill,
	
	SkillBlock
}
