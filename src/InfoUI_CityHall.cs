/// <summary>
/// Info panel for the city hall and the other buildings without a category panel of their own
/// (library, wholesale shop, storehouse, blacksmith, hero school, exchange, associations, statue):
/// durability and defence, shown exactly as the architect house panel shows them.
/// </summary>
[System.Serializable]
public class InfoUI_CityHall : InfoUI_ArchitectHouse
{
}
