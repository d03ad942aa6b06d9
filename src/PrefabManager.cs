using UnityEngine;

public static class PrefabManager
{
    /// <summary>
    /// A new instance of Resources/Prefabs/name.
    /// </summary>
    public static GameObject New(string name)
    {
        return Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + name));
    }
}
