/// <summary>
/// Plain data record for one talk box's group, triggers and text index.
/// </summary>
public class DefencePvETalkBoxInfo
{
	public int m_Group;	// 1 Base, 2,3,4... Wave 그룹
	public bool m_IsSpawn;
	public float m_ElapsedTime;
	public bool m_IsDeath;
	public float m_DestoryRate;
	public int m_StringIndex;
}
