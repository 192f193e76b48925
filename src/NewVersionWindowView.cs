/*
 * A popup listing update entries. SettingContentList fills its grid from a prefab, and the open
 * and close methods toggle the whole object.
 */
using UnityEngine;

public class NewVersionWindowView : MonoBehaviour
{
	public UIDraggablePanel Drag_Content;
	public UIGrid			Grid_Content;
	public GameObject Prefab_Content;


	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OpenPopup()
	{
		this.gameObject.SetActive(true);
		
	}
	
	public void ClosePopup()
	{
		this.gameObject.SetActive(false);
	}	

	public void SettingContentList()
	{

		// Creates ten rows labelled with their index followed by dashes. Existing children are not
		// cleared, so each call appends ten more rows.
		for (int i = 0 ; i < 10 ; i++)
		{
			GameObject listObj = Instantiate(Prefab_Content) as GameObject;
			NewVersionUpdateListItemView tmpListItemView =  listObj.GetComponent<NewVersionUpdateListItemView>();
			tmpListItemView.Label_Content.text = i.ToString() + "--------------------------";
			
			listObj.transform.name = i.ToString();
			listObj.transform.parent = Grid_Content.transform;
			listObj.transform.localPosition = new Vector3(0,0,0);
			listObj.transform.localScale = new Vector3(1,1,1);
			
			// A UIPanel on the row is removed so the row is not drawn as its own panel.
			if(tmpListItemView.GetComponent<UIPanel>() != null)
			{
				Destroy(tmpListItemView.GetComponent<UIPanel>());
			}
		}
		// Lays the grid out once, after all rows have been parented.
		Grid_Content.Reposition();
	}
}
