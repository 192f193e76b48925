/*
 * Pairs an item code with a drop value. The shorter constructors leave the missing values at 0.
 */
using UnityEngine;

#region RandomReward Field
public class RandomReward
{
    public int itemCode = 0;			
    public int itemDropVal = 0;			
    public RandomReward(int itemcode, int itemDropVal)
    {
        this.itemCode = itemcode;
        this.itemDropVal = itemDropVal;
    }
    public RandomReward(int itemcode)
    {
        this.itemCode = itemcode;
        this.itemDropVal = 0;
    }
    public RandomReward()
    {
        this.itemCode = 0;
        this.itemDropVal = 0;
    }
}
#endregion
