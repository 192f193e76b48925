using System.Collections.Generic;

/// <summary>
/// Items the player's buildings have made, kept on the client: the production of the training
/// building puts each finished item here.
/// </summary>
public class AppData
{
    public class ItemData
    {
        public int Index;
        public string Name = string.Empty;
        public string ImageName = string.Empty;
        public int BuildingIndex;
        public int BuildingSubIndex;
        public int Count;
    }

    public class AppUserData
    {
        public List<ItemData> ItemList = new List<ItemData>();

        /// <summary>
        /// Adds iCount of the item; an item already held only grows in count.
        /// </summary>
        public void AddItem(int iIndex, string szName, string szImageName, int iBuildingIndex, int iBuildingSubIndex, int iCount)
        {
            ItemData kItem = ItemList.Find(x => x.Index == iIndex);
            if (kItem == null)
            {
                kItem = new ItemData();
                kItem.Index = iIndex;
                kItem.Name = szName;
                kItem.ImageName = szImageName;
                kItem.BuildingIndex = iBuildingIndex;
                kItem.BuildingSubIndex = iBuildingSubIndex;
                ItemList.Add(kItem);
            }
            kItem.Count += iCount;
        }
    }

    private static AppData mInstance;

    public static AppData Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new AppData();
            return mInstance;
        }
    }

    public AppUserData UserData = new AppUserData();
}
