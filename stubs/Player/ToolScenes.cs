// The start: the build settings' rows for the development tools' scenes (character maker, cut-scene maker).
using System;
using System.Reflection;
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
            Script(new GameObject("CharacterMakerMain"), "fcCharacterMakerMain");

            GameObject camera = new GameObject("Main Camera", typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 1f, -10f);
            Script(camera, "fcCharacterMakerCamera");

            Place("Character", Vector3.zero);
        });

        EngineHost.RegisterScene(CutSceneMaker, "CutSceneMaker", () =>
        {
            Script(new GameObject("CutSceneMakerMain"), "fcCutSceneMakerMain");

            Place("Actor", new Vector3(3f, 0f, 0f));

            // The editor's frame XML is a serialized field, set before the object wakes.
            GameObject editor = new GameObject("CutSceneEditor");
            editor.SetActive(false);
            Component edit = Script(editor, "fcCutSceneEditor");
            if (edit != null)
                edit.GetType().GetField("_xml_data").SetValue(edit, Resources.Load<TextAsset>(CutScene).text);
            editor.SetActive(true);
        });
    }

    // A scene names its scripts; one that is not in the build is left off, as Unity does.
    static Component Script(GameObject go, string name)
    {
        Type type = Assembly.Load("Assembly-CSharp").GetType(name);
        if (type == null)
        {
            Debug.LogWarning("The referenced script (" + name + ") on " + go.name + " is missing!");
            return null;
        }
        return go.AddComponent(type);
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(Character), position, Quaternion.identity);
        go.name = name;
        return go;
    }
}
