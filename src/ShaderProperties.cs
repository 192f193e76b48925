using UnityEngine;

/// <summary>
/// Serializable so Unity saves instances and shows them in the Inspector.
/// </summary>
[System.Serializable]
public class ShaderProperties {
	/// <summary>
	/// 쉐이더가 인풋 텍스쳐가 필요하면 true, 아니면 false
	/// </summary>
	public bool markAsNormal;
	/// <summary>
	/// 쉐이더의 인풋 텍스쳐에 할당할 핸들러
	/// </summary>
	public string propertyName;


	public ShaderProperties(bool normal, string name) {
		markAsNormal = normal;
		propertyName = name;
	}
}
