/*
 * An empty MonoBehaviour that declares no fields or methods, only imports.
 */
using WD_Define;

using UnityEngine;

using GameDB;
using CustomEvent;

using BWLanguageTable;
using GameContents;
using GameCore;
using TBL;
using TownServer;
using TownServer.WebData;

public class ContentsLockSystem : MonoBehaviour 
{
    


}
