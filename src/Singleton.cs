/*
 * A generic MonoBehaviour singleton: Awake stores this component as the static instance, and
 * Instance logs an error while it is unset.
 */
using UnityEngine;


public class Singleton<T>:MonoBehaviour where T:MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
                Debug.LogError("instance is null ");
            return instance;
        }
    }
    public virtual void Awake()
    {
        instance = this as T;
    }
}
