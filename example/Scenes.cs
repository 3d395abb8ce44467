using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes the host loads, built in code as the editor would have saved them. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>Scripts the game scene holds beside the UI root's own fields, each on an object of its name.</summary>
    public static readonly List<string> GameParts = new List<string> { "GameCtrl", "MissionCtrl", "AudioController" };

    public static void Load(string name)
    {
        Scene.Unload();
        Scene.BuildingPrefab = true;
        GameObject root;
        try
        {
            switch (name)
            {
                case "game": root = Game(); break;
                case "TestAnimation": root = TestAnimationScene(); break;
                case "TestCoroutine": root = new GameObject("TestCoroutine"); root.AddComponent<TestCoroutine>(); break;
                default: throw new Exception("no scene " + name);
            }
        }
        finally { Scene.BuildingPrefab = false; }
        Builder.Spawn(root);
    }

    static GameObject Game()
    {
        GameObject root = Builder.Prefab(Builder.FindType("UI_Manage"), "UI Root");
        foreach (string part in GameParts)
        {
            Type t = Builder.FindType(part);
            if (t != null) Builder.Build(t, part, root.transform, new List<Component>());
        }
        return root;
    }

    /// <summary>A character with an Animation holding blank clips and an UpHalfBody child, on T4M ground.</summary>
    static GameObject TestAnimationScene()
    {
        GameObject character = new GameObject("character");
        Animation anim = character.AddComponent<Animation>();
        foreach (string clip in Enum.GetNames(typeof(AnimationType)))
            anim.AddClip(new AnimationClip { name = clip }, clip);
        GameObject upper = new GameObject("UpHalfBody");
        upper.transform.parent = character.transform;
        character.AddComponent<TestAnimation>().UpHalfBody = upper.transform;
        GameObject ground = new GameObject("ground");
        ground.transform.parent = character.transform;
        ground.AddComponent<T4MObjSC>();
        return character;
    }
}

/// <summary>Window prefabs, built from their class on first load and registered as UIPrefab/&lt;name&gt;.</summary>
public static class Prefabs
{
    public static GameObject Window(string name)
    {
        Type t = Builder.FindType(name);
        if (t == null || !typeof(Component).IsAssignableFrom(t)) return null;
        return Builder.Prefab(t, name);
    }
}
