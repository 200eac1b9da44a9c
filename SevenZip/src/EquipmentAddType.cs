/// <summary>
/// Sparse codes that equal AttributeAddType's numbers for the same stats, so pt is 12 in both.
/// </summary>
public enum EquipmentAddType{
	
	attack = 4,     
	hp = 5,         
	critical = 6,   
	tenacity = 7,   
	block = 10,     
	wreck = 11,     
	pt = 12,        
	pd = 14,        
	md = 15,        

}
