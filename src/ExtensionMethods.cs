/*
 * Finds a direct child of a GameObject by exact name; when none matches, the object itself is
 * returned instead of null.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static GameObject FindChild(this GameObject go, string name)
    {
        GameObject result = go;

        foreach (Transform transform in go.transform)
        {
            if (transform.gameObject.name == name)
            {
                result = transform.gameObject;
                break;
            }
        }

 
        return result;
    }
}
