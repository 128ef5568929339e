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
            FromTheStart();
            new GameObject("CharacterMakerMain", typeof(fcCharacterMakerMain));

            GameObject camera = new GameObject("Main Camera", typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 1f, -10f);
            camera.AddComponent<fcCharacterMakerCamera>();

            Place("Character", Vector3.zero);
        });

        EngineHost.RegisterScene(CutSceneMaker, "CutSceneMaker", () =>
        {
            FromTheStart();
            new GameObject("CutSceneMakerMain", typeof(fcCutSceneMakerMain));

            Place("Actor", new Vector3(3f, 0f, 0f));

            // The editor's frame XML is a serialized field, set before the object wakes.
            GameObject editor = new GameObject("CutSceneEditor");
            editor.SetActive(false);
            editor.AddComponent<fcCutSceneEditor>()._xml_data = Resources.Load<TextAsset>(CutScene).text;
            editor.SetActive(true);
        });
    }

    // What scene 0 starts and the tools use: the global object (its web API and managers), the
    // downloader at the download server's root that the device gives, which is also where the
    // bundles lie (the version file's cdn), and, as in the editor where the game has been played,
    // the start bundles in Unity's cache (a tool's scene has no box to ask before downloading them).
    static void FromTheStart()
    {
        new GameObject("GlobalObject", typeof(fcGlobalObject));
        string root = com.unity3d.player.UnityPlayer.currentActivity.GetVerURL();
        fcDownloadManager.Init(root);
        fcVersionInfo.s_CDN = root;

        // Android.txt: the count, then each bundle's name, hash and size.
        string[] list = Fetch(new WWW(root + "Android/Android.txt")).text.Split('\n');
        for (int i = 0; i < int.Parse(list[0]); i++)
            Fetch(WWW.LoadFromCacheOrDownload(root + "Android/" + list[1 + i * 3], Hash128.Parse(list[2 + i * 3])));
    }

    static WWW Fetch(WWW www)
    {
        while (!www.isDone)
            System.Threading.Thread.Sleep(5);
        return www;
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(Character), position, Quaternion.identity);
        go.name = name;
        return go;
    }
}
