/*
 * Picks which cell of a 4x4 texture atlas a tile mesh shows by rewriting its UVs, and turns the
 * tile about Y in right-angle steps. Load runs once, on the first ChangeArea, and caches the mesh
 * along with its UVs shrunk to a quarter so that offsets can slide them onto one cell.
 */
using UnityEngine;


public class DisableAreaData : MonoBehaviour
{
	public enum AreaType
	{
		Area_Inside,
        Area_Outside1,
        Area_Outside2,
        Area_Outside2_1,
        Area_Outside3,
        Area_Outside4,
		Area_Max,
	}

	public enum DirectionType
	{
		Dir_0 = 0,
		Dir_90 = 90,
		Dir_180 = 180,
		Dir_270 = 270,
	}

	/// <summary>
	/// Starting at Area_Max means the first ChangeArea with any real area is never skipped.
	/// </summary>
	public AreaType				Area = AreaType.Area_Max;
	/// <summary>
	/// This defaults to Dir_0, so ChangeDir(Dir_0) does nothing until some other direction has been
	/// set.
	/// </summary>
	private DirectionType		CurDir;

	// 캐쉬 데이터
	private Mesh				mMeshOfFilter = null;
	private Vector2[]			mUVs = null;
	private Vector2				OffsetOfTile;
	private Vector2[]			mOriginalUVs = null;

	[HideInInspector] public	Transform OwnerTransform = null;
	private bool				IsLoaded = false;

    void Load()
    {
		if(IsLoaded)
			return;

		IsLoaded = true;

		OwnerTransform		= transform;
		OffsetOfTile		= new Vector2(0.25f, 0.25f);
		
        mMeshOfFilter		= GetComponent<MeshFilter>().mesh;
        mOriginalUVs 		= new Vector2[mMeshOfFilter.uv.Length];
        mMeshOfFilter.uv.CopyTo(mOriginalUVs, 0);
		for(int i = 0; i < mMeshOfFilter.uv.Length; ++i)
		{
			mOriginalUVs[i]	= mMeshOfFilter.uv[i] / 4;
		}
		mUVs				= new Vector2[mMeshOfFilter.uv.Length];
    }
	
	// Set Area
	public void ChangeArea(AreaType eType)
    {
		Load();
		
		// 같은 타입이면 변경없음
		if(eType == Area)
			return;

        // 다른 영역의 타입이면 4쪽 넘김 [ 타입 : 0~3(외곽), 4~7(테두리) ]
        int temp = (int)eType + 4;

		// For Area_Outside1, temp is 5, so x = 1 * 0.25 = 0.25 and y = 1 - 1 * 0.25 = 0.75; the
		// integer division picks the atlas row.
		float x			= (temp % 4) * OffsetOfTile.x;
		float y			= (1.0f - (temp / 4) * OffsetOfTile.y);
        for (int i = 0; i < mMeshOfFilter.uv.Length; ++i)
        {
			mUVs[i].x	= mOriginalUVs[i].x + x;
			mUVs[i].y	= mOriginalUVs[i].y + y;
        }
		
        mMeshOfFilter.uv	= mUVs;
        Area				= eType;
    }
	
	// Set Direction
	public void ChangeDir(DirectionType eDir)
	{
		if (gameObject == null)
			return;
		
		// 같은 방향이면 변경없음
		if(CurDir == eDir)	
			return;
		
		// 방향 변경
		transform.eulerAngles	= new Vector3(0, (int)eDir, 0);
		CurDir					= eDir;
	}
}
