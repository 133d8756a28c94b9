/*
 * Component singleton: each Awake stores its instance, so the last one to wake wins, and INSTANCE
 * is null until then.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T INSTANCE
    {
        get { return instance; }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
