/*
 * Test popup that builds rows from a prefab inside a grid. Each row is named by its index,
 * parented under the grid, and reset to local origin and unit scale. Any UIPanel on the row is
 * destroyed before the grid lays out all children.
 */
using UnityEngine;

public class SurveillanceTestWindowView : MonoBehaviour {
    public UIDraggablePanel Drag_Content;
    public UIGrid Grid_Content;

    public GameObject Prefab_Content;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OpenPopup()
    {
        gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);

    }

    public void SettingContentList()
    {
        // Each call adds ten more rows and removes none, so two calls leave twenty.
        for (int i = 0; i < 10; ++i)
        {
            GameObject obj = Instantiate(Prefab_Content) as GameObject;
            SurveillanceTestListItemView ItemView = obj.GetComponent<SurveillanceTestListItemView>();

            ItemView.Label_Content.text = i.ToString() + "--------------------------";
            obj.transform.name = i.ToString();
            obj.transform.parent = Grid_Content.transform; //Grid_Content에 완전히 종속시킨다.
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            if (ItemView.GetComponent<UIPanel>() != null)
            {
                Destroy(ItemView.GetComponent<UIPanel>());
            }
        }

        // Reposition runs once after all rows are added, not once per row.
        Grid_Content.Reposition();
    }
}
