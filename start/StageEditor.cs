// The start's part for the stage editor (StageMake, a scene the designers opened in the Unity editor;
// nothing in the game loads it): its scene, loaded instead of the game's first one when the command
// line asks for it ("--stage-make NAME", the stage Resources/Stage/NAME.xml to edit). The scene holds
// the editor, the stage's terrain (in place of a blank one) looked down on by the battle field's
// camera, the stage file and the save button (a drag moves a building: "drag X1 Y1 X2 Y2"); the
// editor runs on the tables a patch left in the player's data folder and writes its stages to
// Application.dataPath/Resources/Stage, the resources folder the player reads first (Boot).
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    public static partial class Program
    {
        private static TextAsset sStageFile;

        private static void RegisterStageMake()
        {
            Scene("StageMake", 7, delegate
            {
                Camera.main.transform.position = new Vector3(0f, 30f, -30f);
                Camera.main.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
                StageMake editor = Object.FindObjectOfType<StageMake>();
                editor.mCamera.TargetCamera = Camera.main;
                Object.DestroyImmediate(editor.mStageInstance.gameObject);
                editor.mStageInstance = ((GameObject)Object.Instantiate(Resources.Load("Prefab/Stage/Stage01"))).GetComponent<TileLayerHelper>();
                editor.mXmlFile = sStageFile;
                // The editor's save button.
                UIButtonMessage save = new GameObject("Btn_SaveStage").AddComponent<UIButtonMessage>();
                save.target = editor.gameObject;
                save.functionName = "SaveToXML";
            }, typeof(StageMake));
        }

        // Opens the editor on the stage of that name (a new stage when there is none), with the
        // exported tables where a patch leaves them.
        private static void OpenStageMake(string name, string tables, string content)
        {
            string patched = Path.Combine(PlayerLoopHost.PersistentDataPath, "Table");
            Directory.CreateDirectory(patched);
            foreach (string table in Directory.GetFiles(tables))
                File.Copy(table, Path.Combine(patched, Path.GetFileName(table)), true);
            TableManager.isUseWebTable = true;
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "Stage"));
            string file = Path.Combine(content, "Resources", "Stage", name + ".xml");
            sStageFile = File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
            Application.LoadLevel("StageMake");
        }
    }
}
