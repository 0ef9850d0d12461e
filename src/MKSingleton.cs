/*
 * Creates one shared T with new T() on the first Instance read and returns that same object from
 * then on. HasInstance reports whether it has been created yet.
 */
using System;

public abstract class MKSingleton<T> : UnityEngine.Object where T : UnityEngine.Object, new()
{
    private static T _SharedInstance;

    protected MKSingleton()
    {
    }

    public static bool HasInstance
    {
        get
        {
            // Casting to object turns this into a plain reference check, bypassing
            // UnityEngine.Object's overloaded equality.
            return (null != (object)_SharedInstance);
        }
    }

    public static T Instance
    {
        get
        {
            if (null == (object)_SharedInstance)
            {
                _SharedInstance = new T();
            }
            return _SharedInstance;
        }
    }
}
