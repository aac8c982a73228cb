/*
 * Loads resources by path through Unity's Resources.Load, returning null when nothing exists at
 * that path.
 */
using UnityEngine;

public class ResManager
{
    public static ResManager Instance = new ResManager();

    public Object LoadPrefab(string path)
    {
        return Resources.Load(path);
    }
}
