/*
 * Displays one entry of an event list: title, description, a banner image and optional countdowns.
 * Banners come first from textures already held by the event menu controller, then from this
 * item's cached texture, and otherwise from a coroutine that reuses a local cached file when its
 * size matches the remote one or downloads and caches it. The plain and "_Use" banner paths run in
 * parallel with their own texture and UITexture. Calls to SetPromotion and SetSurprisePackage set
 * flags that later decide banner source and per-frame countdown updates.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using GameCore;
using System.IO;
using TBL;

public class EventListItemView : MonoBehaviour
{
	/// <summary>
	/// Entry data read by both banner paths; it must be set before LoadBanner or LoadBanner_Use
	/// unless the item is a promotion banner, since those paths read its Category and file names.
	/// </summary>
	public WD_Publish.EventItem.Values EventShopItem = null;

	public UILabel Label_Title;
	public UILabel Label_Desc;
	public UISprite Spr_EventBanner;

	public UIButtonMessage Msg_Click;

	/// <summary>
	/// When true, LateUpdate refreshes the remaining-time label every frame; it is only set by
	/// SetSurprisePackage.
	/// </summary>
	public bool IsSurprise = false;
	public GameObject Obj_RemainTime;
	public UILabel Label_RemainTime;

	public GameObject Obj_RemainDate;
	public UILabel Label_RemainDate;

	/// <summary>
	/// Also serves as a cache: once non-null, LoadBanner skips the download for non-package
	/// entries.
	/// </summary>
	public Texture2D Tex2D_TexpImage = null;
	public UITexture UITexture_ItemImg;
    /// <summary>
    /// Separate texture for the "used" banner, kept apart so switching views does not reload either
    /// image.
    /// </summary>
    public Texture2D Tex2D_TexpImage_Use = null;
    public UITexture UITexture_ItemImg_Use;

	public bool IsPromotionBanner = false;
	public int PromotionIndex = -1;

	/// <summary>
	/// Recomputes remaining time from the stored value minus real time since game start, e.g. 3600
	/// stored and 600 seconds elapsed gives 3000.
	/// </summary>
	void LateUpdate()
	{
		if( IsSurprise == true )
		{
			OnRemainTime(UserDataManager.Instance.MyEventInfo.m_nRemainSurpriseTime - (Time.realtimeSinceStartup - GlobalData.Instance.GameStartTime));
		}
	}

	/// <summary>
	/// Formatting is left to TownMaster; a negative value is passed through unchanged.
	/// </summary>
	public void OnRemainTime(float RemainTime)
	{
		if( Label_RemainTime != null && TownMaster.Instance != null )
		{
			Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(RemainTime);
		}
	}

	public void OffRemainTime()
	{
		if( Obj_RemainTime != null )
		{
			Obj_RemainTime.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the date counter and displays 28 minus the given value, e.g. RemainDate 3 displays
	/// "25".
	/// </summary>
	public void OnRemainDate(byte RemainDate)
	{
		if( Obj_RemainDate != null )
		{
			Obj_RemainDate.SetActive(true);;

			if( Label_RemainDate != null && TownMaster.Instance != null )
			{
				Label_RemainDate.text = System.Convert.ToString(28 - RemainDate);
			}
		}
	}

	public void OffRemainDate()
	{
		if( Obj_RemainDate != null )
		{
			Obj_RemainDate.SetActive(false);
		}
	}

	/// <summary>
	/// Sources are tried in order: promotion image, preloaded package banners by category, this
	/// item's cached texture, then a web/cache load.
	/// </summary>
	public void LoadBanner()
	{
		string szFileName = string.Empty;

		// A promotion banner always returns here, even when the controller has no attend image, so
		// it never falls through to a download.
		if (IsPromotionBanner == true)
		{
			if (null != TownMaster.Instance._EventMenuViewController.Tex2D_AttendEventImage)
			{
				Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
				Tex2D_TexpImage = TownMaster.Instance._EventMenuViewController.Tex2D_AttendEventImage;
				mat.mainTexture = Tex2D_TexpImage;

				UITexture_ItemImg.material = mat;
			}
			return;
		}

		if (EventShopItem.Group_Number == -1)
		{
			szFileName = EventShopItem.Category;
		}
		else
		{
			szFileName = EventShopItem.Category + "_" + EventShopItem.Group_Number.ToString();
		}

        // Each package category uses a texture already held by the event menu controller; if that
        // texture is null, the code falls through to the cache check and download.
        if (EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY.ToString() &&
            null != TownMaster.Instance._EventMenuViewController.Tex2D_MonthlyPackageBannerImage)
        {
            Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            Tex2D_TexpImage = TownMaster.Instance._EventMenuViewController.Tex2D_MonthlyPackageBannerImage;
            mat.mainTexture = Tex2D_TexpImage;

            UITexture_ItemImg.material = mat;
            return;
        }
        else if (EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER.ToString() &&
            null != TownMaster.Instance._EventMenuViewController.Tex2D_BeginnerPackageBannerImage)
        {
            Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            Tex2D_TexpImage = TownMaster.Instance._EventMenuViewController.Tex2D_BeginnerPackageBannerImage;
            mat.mainTexture = Tex2D_TexpImage;

            UITexture_ItemImg.material = mat;
            return;
        }
		else if( EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE.ToString() &&
		        TownMaster.Instance._EventMenuViewController.Tex2D_SurprisePackageBannerImage != null )
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			Tex2D_TexpImage = TownMaster.Instance._EventMenuViewController.Tex2D_SurprisePackageBannerImage;
			mat.mainTexture = Tex2D_TexpImage;
			
			UITexture_ItemImg.material = mat;
			return;
		}

		// Prevents a second download when the banner was already loaded by an earlier call.
		if (Tex2D_TexpImage != null)
			return;

		string filename = EventShopItem.GuideURL_ForBuyBanner;

		StartCoroutine(LoadImageFromWeb(filename));
	}

	/// <summary>
	/// Remote and local paths share the same file name, so a downloaded file becomes the cache that
	/// the size check finds on the next call.
	/// </summary>
	IEnumerator LoadImageFromWeb(string szFileName)
	{
        string szWWWPath = TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
		string szLocalPath = PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
		string szFinalURL = szWWWPath;

		// Equal sizes are taken as a valid cached copy; any mismatch, including a missing local
		// file, leads to a fresh download.
		if( SolriTroUtils.GetURLFileSize(szWWWPath) == GameCore.Utility.GetLocalFileSize(szLocalPath) )
		{
			szWWWPath = szLocalPath;
			
			UnityEngine.Texture2D kTexture = new UnityEngine.Texture2D(2, 2, TextureFormat.ARGB32, false);
			// LoadImage replaces the 2x2 placeholder's size with the image's real dimensions.
			kTexture.LoadImage(File.ReadAllBytes(szLocalPath));
			
			
			Tex2D_TexpImage = (Texture2D)kTexture;

			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			mat.mainTexture = Tex2D_TexpImage;
			
			UITexture_ItemImg.material = mat;
		}
		else
		{
			// 타운화면일때만
			if( TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.EventMenu )
			{
				TownMaster.Instance.ShowProcessing(true);
			}

			// The coroutine resumes here only after the request has finished or failed.
			WWW www = new WWW(szWWWPath);
			yield return www;
			
			if (string.IsNullOrEmpty(www.error))
			{		
				Tex2D_TexpImage = www.texture;

				if (UITexture_ItemImg != null)
				{
					Texture2D kDownloaded = Tex2D_TexpImage;
					// The image is reloaded into a new RGB24 texture and the first one is
					// destroyed; RGB24 has no alpha channel, so transparency is not kept. If the
					// UITexture is null, the www texture is kept as is.
					Tex2D_TexpImage = new Texture2D(kDownloaded.width, kDownloaded.height, TextureFormat.RGB24, false);
					Destroy(kDownloaded);
					
					www.LoadImageIntoTexture(Tex2D_TexpImage);
					
					Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
					mat.mainTexture = Tex2D_TexpImage;
					
					UITexture_ItemImg.material = mat;
				}
				
				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.ShowProcessing(false);
				}
				
				if( Directory.Exists(PatchManager.GetBundleTargetPath() + "/Event/") == false )
				{
					Directory.CreateDirectory(PatchManager.GetBundleTargetPath() + "/Event");
				}
				
				// Writes the raw downloaded bytes so their size can match the remote file on later
				// loads.
				File.WriteAllBytes(szLocalPath, www.bytes);
			}
			else if( TownMaster.Instance != null )
			{
				TownMaster.Instance.ShowProcessing(false);
			}
		}
	}


    /// <summary>
    /// Same flow as LoadBanner for the "used" banner, but only the monthly package has a preloaded
    /// texture and there is no promotion branch.
    /// </summary>
    public void LoadBanner_Use()
    {
        if (EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY.ToString() && 
            null != TownMaster.Instance._EventMenuViewController.Tex2D_MonthlyPackageBannerImage_Used)
        {
            Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            Tex2D_TexpImage_Use = TownMaster.Instance._EventMenuViewController.Tex2D_MonthlyPackageBannerImage_Used;
            mat.mainTexture = Tex2D_TexpImage_Use;

            UITexture_ItemImg_Use.material = mat;
            return;
        }

        if (Tex2D_TexpImage_Use != null)
            return;

        string filename = EventShopItem.GuideURL_ForBuyBanner_USED;

        StartCoroutine(LoadImageFromWeb_Use(filename));
    }

    /// <summary>
    /// Mirrors LoadImageFromWeb but writes to the "_Use" texture and UITexture, sharing the same
    /// Event cache folder.
    /// </summary>
    IEnumerator LoadImageFromWeb_Use(string szFileName)
    {
        string szWWWPath = TableManager.GetEventURLBase(eRegionCode.MAX) + szFileName;
        string szLocalPath = PatchManager.GetBundleTargetPath() + "/Event/" + szFileName;
        string szFinalURL = szWWWPath;

        if (SolriTroUtils.GetURLFileSize(szWWWPath) == GameCore.Utility.GetLocalFileSize(szLocalPath))
        {
            szWWWPath = szLocalPath;

            UnityEngine.Texture2D kTexture = new UnityEngine.Texture2D(2, 2, TextureFormat.ARGB32, false);
            kTexture.LoadImage(File.ReadAllBytes(szLocalPath));

            Tex2D_TexpImage_Use = (Texture2D)kTexture;
            Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            mat.mainTexture = Tex2D_TexpImage_Use;

            UITexture_ItemImg_Use.material = mat;
        }
        else
        {
            // 타운화면일때만
            if (TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.EventMenu)
            {
                TownMaster.Instance.ShowProcessing(true);
            }

            WWW www = new WWW(szWWWPath);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Tex2D_TexpImage_Use = www.texture;

                if (UITexture_ItemImg_Use != null)
                {
                    Texture2D kDownloaded = Tex2D_TexpImage_Use;
                    Tex2D_TexpImage_Use = new Texture2D(kDownloaded.width, kDownloaded.height, TextureFormat.RGB24, false);
                    Destroy(kDownloaded);
                    www.LoadImageIntoTexture(Tex2D_TexpImage_Use);

                    Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                    mat.mainTexture = Tex2D_TexpImage_Use;
                    UITexture_ItemImg_Use.material = mat;
                }

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.ShowProcessing(false);
                }

                if (Directory.Exists(PatchManager.GetBundleTargetPath() + "/Event/") == false)
                {
                    Directory.CreateDirectory(PatchManager.GetBundleTargetPath() + "/Event");
                }

                File.WriteAllBytes(szLocalPath, www.bytes);
            }
            else if (TownMaster.Instance != null)
            {
                TownMaster.Instance.ShowProcessing(false);
            }
        }
    }

	/// <summary>
	/// Must be called before SetBanner so that LoadBanner takes the promotion branch.
	/// </summary>
	public void SetPromotion(int nPromotionIndex)
	{
		PromotionIndex = nPromotionIndex;

		IsPromotionBanner = true;
	}

	public void SetTitle(string Title)
	{
		if( Label_Title != null )
		{
			Label_Title.text = Title;
		}
	}

	public void SetDesc(string Desc)
	{
		if( Label_Desc != null )
		{
			Label_Desc.text = Desc;
		}
	}

	/// <summary>
	/// Loading may finish later in a coroutine; the visibility switch happens at once, so the plain
	/// banner can show empty until the image arrives.
	/// </summary>
	public void SetBanner()
	{
		LoadBanner();
		UITexture_ItemImg.gameObject.SetActive(true);
        UITexture_ItemImg_Use.gameObject.SetActive(false);
	}

    /// <summary>
    /// Shows only the "used" banner object and hides the plain one; both UITexture fields must be
    /// assigned.
    /// </summary>
    public void SetBanner_Use()
    {
        LoadBanner_Use();
        UITexture_ItemImg.gameObject.SetActive(false);
        UITexture_ItemImg_Use.gameObject.SetActive(true);
    }

	/// <summary>
	/// The countdown flag is set only when the remaining-time object exists, so LateUpdate does no
	/// work without it.
	/// </summary>
	public void SetSurprisePackage()
	{
		if( Obj_RemainTime != null )
		{
			Obj_RemainTime.SetActive(true);
			
			IsSurprise = true;
		}
	}
}
