/*
 * Keeps one shared pool of inactive bullets, matched to prefabs by object name. With
 * ObjectManager.Instance.UseBulletPool on, MakeBullet prewarms the pool and AllocBullet takes out
 * a matching bullet or instantiates a new one. FreeBullet then deactivates the bullet and returns
 * it to the pool. With pooling off, allocation always instantiates and freeing destroys, and every
 * allocated bullet is added to EntityMaster.
 */
using UnityEngine;
using System.Collections.Generic;

// 개별로 총알 리스트와 그 총알을 사용할 포탑을 가지고 있게 하기에는 
// 메모리 낭비가 너무 크다.. 공용 리스트로 관리한다.
[System.Serializable]
public class BulletManager
{
	private List<Bullet> FreeBulletList = new List<Bullet>();
	
	public static BulletManager Instance { get { return ObjectManager.Instance.mBulletManager; } }
	
	public void Initialize()
	{
		// Reserves room for 256 entries, so the list does not regrow until it passes that size.
		if ( ObjectManager.Instance.UseBulletPool == true )
			FreeBulletList.Capacity = 256;
	}

	// 사용중인걸 가져오는 함수. 나중에 사용 후 반환값을 사용해서 사용해야됨
	public Bullet AllocBullet(GameObject prefab)
	{
		if (ObjectManager.Instance.UseBulletPool == true)
		{
			for (int i = 0; i < FreeBulletList.Count; ++i)
			{
				if (FreeBulletList[i] != null && FreeBulletList[i].name.CompareTo(prefab.name) == 0)
				{
					Bullet buletComponent = FreeBulletList[i];
					// Removed before use, so a bullet in flight is not matched again until
					// FreeBullet returns it.
					FreeBulletList.RemoveAt(i);

                    buletComponent.gameObject.SetActive(true);
					EntityMaster.Instance.AddEntity(buletComponent);
					return buletComponent;
				}
			}
		}

		GameObject obj = (GameObject)GameObject.Instantiate(prefab) as GameObject;
        obj.SetActive(true);
		obj.name = prefab.name;
		
		Bullet result = obj.GetComponent<Bullet>();
		EntityMaster.Instance.AddEntity(result);

		return result;
	}

	public void ClearBullets()
	{
		for (int i = 0; i < FreeBulletList.Count; ++i)
		{
            UnityEngine.Object.DestroyImmediate( FreeBulletList[i].gameObject );
        }
		FreeBulletList.Clear();
	}



	//공용 풀을 이용해서 채우기만 해준다.
	public void MakeBullet(GameObject prefab)
	{
		if (prefab == null || ObjectManager.Instance.UseBulletPool == false)
		{
			return;
		}
		
		EntityBase plane = prefab.GetComponent<EntityBase>();
		
		if (plane == null || NewBattleUI_Base.Instance == null)
		{
			return;
		}
		
		GameObject obj = prefab.Spawn();
		Bullet bullet = obj.GetComponent<Bullet>();
		
		bullet.gameObject.SetActive(false);

		// Pooled copies are parented under NewBattleUI_Base.Instance.Etcs and named after the
		// prefab, so the name match in AllocBullet finds them.
		bullet.AutoRegisterToManager = false;
		bullet.OwnerTransform.parent = NewBattleUI_Base.Instance.Etcs;
		bullet.name = prefab.name;
		FreeBulletList.Add(bullet);
	}
	
	public void FreeBullet(Bullet kObject)
	{
		if (ObjectManager.Instance.UseBulletPool == true)
		{
			kObject.gameObject.SetActive(false);

			FreeBulletList.Add(kObject);
		}
		else
		{
            UnityEngine.Object.DestroyImmediate( kObject.gameObject );
			kObject = null;
		}
	}
}
