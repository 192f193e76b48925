using UnityEngine;
using GameCore;


public class GuideGridTile : MonoBehaviour
{
	public bool				_IsBuildPossible					= true;
	public Material 		GridMaterial						= null;
	public Material 		GridMaterialGreen					= null;
	public Material 		GridMaterialRed						= null;

	public BoxCollider		_Collider							= null;
	public Rigidbody		_Rigidbody							= null;
	
	private Vector3			originSize;
	
	void Awake()
	{
		Utility.GeneratorPlane(transform.gameObject, new Vector2(1, 1), Utility.PlaneAxis.XZ, Utility.Align.CENTER);
		renderer.sharedMaterial = GridMaterial;

		originSize = transform.localScale;
	}

	void Start()
	{
		// The collider is made a trigger and given a kinematic Rigidbody so trigger callbacks fire
		// without any physics push.
		if ((bool) GetComponent<BoxCollider>())
		{
			_Collider				= GetComponent<BoxCollider>();
			_Collider.transform.localScale	= new Vector3(1, 1, 1);
			_Collider.isTrigger		= true;
		}
		_Rigidbody					= transform.gameObject.AddComponent("Rigidbody") as Rigidbody;
		_Rigidbody.isKinematic		= true;
		
	}

	void Update()
	{
		
	}

	void LateUpdate()
	{
		// Colour is set every frame from the flag that OnTriggerStay and OnTriggerExit update.
		SetWarning(_IsBuildPossible);
	}

	
	void OnTriggerEnter(Collider other)
	{
		
	}

	void OnTriggerStay(Collider other)
	{
		// A building under the tile makes placement impossible; every other tag listed sets it
		// allowed, and other tags leave the flag unchanged.
		switch(other.tag)
		{
			case "LightArea":
				_IsBuildPossible = true;
				break;
			case "Building":
				_IsBuildPossible = false;
				break; 
			case "MapField":
				_IsBuildPossible = true;
				break;
			case "Finish":
				_IsBuildPossible = true;
				break;
			case "Untagged":
				_IsBuildPossible = true;
				break;
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Off the building, placement is possible again.
		if (other.tag == "Building")
		{
			_IsBuildPossible = true;
		}
	}

	public void ResetScale(Vector2 scale)
	{
		// The y scale factor is applied to the z axis, and both are doubled, so a scale of (1,1)
		// gives twice the original x and y.
		transform.localScale = new Vector3(originSize.x*scale.x*2, 1, originSize.y*scale.y*2);
	}
	
	public void SetWarning(bool warning)
	{
		if ( warning )
		{
			// This writes to the tile's own copy of the material, so each tile shows its own
			// colour.
			renderer.material.color = GridMaterialGreen.color;
		}
		else
		{
			renderer.material.color = GridMaterialRed.color;
		}
	}

	/// <summary>
	/// Returns true when building is allowed.
	/// </summary>
	public bool IsWarning()
	{
		return _IsBuildPossible;
	}
}
