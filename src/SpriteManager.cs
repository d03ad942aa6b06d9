/*
 * Loads a sprite by its path under a Resources folder, or null when none exists.
 */
using UnityEngine;

public static class SpriteManager
{
    public static Sprite Load(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
