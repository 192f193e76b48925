/*
 * Keeps a single ThirdPartyManager alive across scenes: Awake keeps the first instance and
 * destroys later duplicates' objects, and Instance finds an existing one or instantiates the
 * prefab from Resources. The coupon request only sets a flag on Android or iOS, and the db key
 * getter returns the stored field.
 */
using UnityEngine;
using System;
 
public class ThirdPartyManager : MonoBehaviour
{
	static ThirdPartyManager  mInstance = null;
	
	void Awake()
    {
        // The second check keeps this object when Instance already points to it, for example after
        // the getter found it.
        if( mInstance == null || mInstance == this )
        {
            mInstance = this;
            DontDestroyOnLoad( gameObject );
        }
        else
        {
            Destroy( gameObject );
        }
    }

	/// <summary>
	/// Initialize third party API
	/// </summary>
	public void InitThirdParty()
	{
	}

	/// <summary>
	/// last coupon request
	/// </summary>
	bool mIsCouponRequest = false;
	public void GetCouponRequest()
	{
		// Once set, later calls return immediately; the shown code never clears the flag.
		if (mIsCouponRequest)
			return;

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			mIsCouponRequest = true;
		}
	}

	// get dbKey
	string dbKey = string.Empty;
	public string GetDbKey()
	{
		return dbKey;
	}

	public static ThirdPartyManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof (ThirdPartyManager)) as ThirdPartyManager;
				
				if (mInstance == null)
				{
					GameObject thirdPartyManagerObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Global/ThirdPartyManager")) as GameObject;
					thirdPartyManagerObject.name = "ThirdPartyManager";
					DontDestroyOnLoad(thirdPartyManagerObject);
					mInstance = thirdPartyManagerObject.GetComponent<ThirdPartyManager>();
				}
			}
			
			return mInstance;
		}
	}
}
