// The start: the build settings' rows for the development tools' scenes (character maker, cut-scene maker).
using UnityEngine;

public static class ToolScenes
{
    public const int CharacterMaker = 5;
    public const int CutSceneMaker = 6;

    // The character view both tools put in their scene, and the cut scene's frame file (under Assets/Resources).
    public static string Character = "Tools/Character";
    public static string CutScene = "Tools/CutScene";

    public static void Register()
    {
        EngineHost.RegisterScene(CharacterMaker, "CharacterMaker", () =>
        {
            new GameObject("CharacterMakerMain", typeof(fcCharacterMakerMain));

            GameObject camera = new GameObject("Main Camera", typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 1f, -10f);
            camera.AddComponent<fcCharacterMakerCamera>();

            Place("Character", Vector3.zero);
        });

        EngineHost.RegisterScene(CutSceneMaker, "CutSceneMaker", () =>
        {
            new GameObject("CutSceneMakerMain", typeof(fcCutSceneMakerMain));

            Place("Actor", new Vector3(3f, 0f, 0f));

            // The editor's frame XML is a serialized field, set before the object wakes.
            GameObject editor = new GameObject("CutSceneEditor");
            editor.SetActive(false);
            editor.AddComponent<fcCutSceneEditor>()._xml_data = Resources.Load<TextAsset>(CutScene).text;
            editor.SetActive(true);
        });
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(Character), position, Quaternion.identity);
        go.name = name;
        return go;
    }
}
