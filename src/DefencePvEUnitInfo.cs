/// <summary>
/// Boss전에서 PvE 스테이지에 대한 정보를 갖는 클래스.
/// PvE Stage === Defence
/// </summary>

public class DefencePvEUnitInfo
{
	public int m_Group;	// 1 Base, 2,3,4... Wave 그룹
	public bool m_IsStartUnit;	// 시작 시 바로 나타나며, 타이머와 상관없는 유닛인가?
	public	int m_UnitIndex;
	public	short m_UnitLevel;
	public	byte m_UnitGrade;
	public 	short m_UnitCount;
	public 	PosType m_PosType;
	public 	float m_ElapsedSec;						// 경과 시간이 이 값 이상이 되어야 출현함. 단 m_PosType에 따라 출현 조건이 더욱 복잡해짐.
}
