/*
 * Holds a target label and declares StringTableType, but Start is empty, so no string is loaded.
 */
using UnityEngine;
using ReaL;
using TBL;
using UnityExtension;
using WD_Define;
using WD_Struct;

public class StringLoadFromTable : MonoBehaviour
{
    public UILabel Label_TargetLabel;
    private void Start()
    {

    }

    public enum StringTableType
    {
        ETCMessage,
        ErrorMessage,
        UnlockMessage,
        /// <summary>
        /// Max comes after the real entries, so its value, 3, equals their count.
        /// </summary>
        Max
    }
}
