/*
 * Lazily created singleton that logs each asset path through Debug.LogError, then loads the asset
 * with Resources.Load, which gives null when nothing matches.
 */
using UnityEngine;

public class ResourcesLoader
{
    private static ResourcesLoader _instance;

    public static ResourcesLoader instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResourcesLoader ();
            }

            return _instance;
        }
    }

    private ResourcesLoader ()
    {

    }

    public T LoadAsset<T> (string assetPath) where T : Object
    {
        Debug.LogError (assetPath);
        return Resources.Load<T>(assetPath);
    }


}
