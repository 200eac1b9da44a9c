//EducationType: this file defines education type.
public enum EducationType{
	//普通培养
	PUTONG = 0,
	//加强培养
	JIAQIANG = 1,
	//白金培养
	BAIJIN = 2,
	//至尊培养
	ZHIZUN = 3,
	//泥潭培养
	NITIAN = 4,
}
