using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks up objects and components below a root by GameObject name, depth first in child order.
/// Only FindChild matches the root itself by name. Every lookup gives null when nothing matches. Callers use
/// both fcGameObject.FindChild(root, ...) and root.FindChild(...).
/// </summary>
public static class fcGameObject
{
    /// <summary>
    /// The root itself when it is named name (fcUIManager.SetCameraSize relies on it), else the first
    /// object named name below root, active or not.
    /// </summary>
    public static GameObject FindChild(this GameObject root, string name)
    {
        if (root.name == name)
            return root;
        Transform found = _FindChild(root.transform, name);
        return (found != null) ? found.gameObject : null;
    }

    /// <summary>
    /// Adds every object named name below root, active or not, to list.
    /// </summary>
    public static void FindChilds(this GameObject root, string name, ref List<GameObject> list)
    {
        _FindChilds(root.transform, name, list);
    }

    /// <summary>
    /// Sets field to the first T on an object named name below root and returns it. Inactive objects
    /// (and everything under them) are searched only with contain_inactive.
    /// </summary>
    public static T FindComponent<T>(this GameObject root, string name, ref T field, bool contain_inactive = Define.NotContainInactive)
        where T : Component
    {
        field = (T)_FindComponent(root.transform, typeof(T), name, contain_inactive);
        return field;
    }

    /// <summary>
    /// The out form of the lookup above; the params array only keeps its signature apart from the ref
    /// form and carries the optional contain_inactive flag.
    /// </summary>
    public static T FindComponent<T>(this GameObject root, string name, out T field, params bool[] contain_inactive)
        where T : Component
    {
        field = null;
        bool inactive = (contain_inactive.Length > 0) ? contain_inactive[0] : Define.NotContainInactive;
        return FindComponent<T>(root, name, ref field, inactive);
    }

    /// <summary>
    /// Sets field to the first T on root or below it and returns it.
    /// </summary>
    public static T FindComponent<T>(this GameObject root, ref T field, bool contain_inactive)
        where T : Component
    {
        field = (T)_FindComponentInTree(root.transform, typeof(T), contain_inactive);
        return field;
    }

    public static T FindComponentInChild<T>(this GameObject root, ref T field, bool contain_inactive = Define.NotContainInactive)
        where T : Component
    {
        return FindComponent<T>(root, ref field, contain_inactive);
    }

    /// <summary>
    /// Adds every T on root and below it, active or not, to list.
    /// </summary>
    public static void FindComponentsInchild<T>(this GameObject root, ref List<T> list)
        where T : Component
    {
        _FindComponents(root.transform, list);
    }

    static Transform _FindChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                return child;

            Transform found = _FindChild(child, name);
            if (found != null)
                return found;
        }

        return null;
    }

    static void _FindChilds(Transform parent, string name, List<GameObject> list)
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                list.Add(child.gameObject);

            _FindChilds(child, name, list);
        }
    }

    static Component _FindComponent(Transform parent, System.Type type, string name, bool contain_inactive)
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (contain_inactive == false && child.gameObject.activeSelf == false)
                continue;

            if (child.name == name)
            {
                Component component = child.GetComponent(type);
                if (component != null)
                    return component;
            }

            Component found = _FindComponent(child, type, name, contain_inactive);
            if (found != null)
                return found;
        }

        return null;
    }

    static Component _FindComponentInTree(Transform node, System.Type type, bool contain_inactive)
    {
        Component component = node.GetComponent(type);
        if (component != null)
            return component;

        for (int i = 0; i < node.childCount; ++i)
        {
            Transform child = node.GetChild(i);
            if (contain_inactive == false && child.gameObject.activeSelf == false)
                continue;

            Component found = _FindComponentInTree(child, type, contain_inactive);
            if (found != null)
                return found;
        }

        return null;
    }

    static void _FindComponents<T>(Transform node, List<T> list)
        where T : Component
    {
        list.AddRange(node.GetComponents<T>());

        for (int i = 0; i < node.childCount; ++i)
        {
            _FindComponents(node.GetChild(i), list);
        }
    }
}
