using UnityEngine;

public static class FindUtil
{
    /// <summary>
    /// Depth-first search of root's descendants by name, inactive ones included; null when none
    /// matches.
    /// </summary>
    public static GameObject FindGameObject(string name, Transform root)
    {
        if (root == null)
        {
            return null;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindGameObject(name, child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
