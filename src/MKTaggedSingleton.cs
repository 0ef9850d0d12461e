/*
 * Finds a singleton component by looking up the GameObject whose tag equals T's type name and
 * reading its T component. Each such type therefore needs one scene object carrying a tag of
 * exactly that name. In Awake a duplicate destroys its own GameObject, while the object that
 * survives is kept across scene loads and runs the subclass hook.
 */
using UnityEngine;

public abstract class MKTaggedSingleton<T> : MonoBehaviour where T : MonoBehaviour
{

    protected abstract void SingletonAwakeDontOverrideAwake();

    protected MKTaggedSingleton()
    {
    }

    public static bool HasInstance
    {
        get
        {
            GameObject go = TaggedGameObject();
            if (go != null)
            {
                T component = go ? go.GetComponent<T>() : null;
                return component != null;
            }
            return false;
        }
    }



    public static T Instance
    {
        get
        {
            GameObject go = TaggedGameObject();
            BFDebug.Assert(go != null);
            T component = go ? go.GetComponent<T>() : null;
            BFDebug.Assert(component != null);
            return component;
        }
    }


    static GameObject TaggedGameObject()
    {
        GameObject go = GameObject.FindGameObjectWithTag(typeof(T).Name);
        return go;
    }

    void Awake()
    {
        BFDebug.Log("SINGLETON Awake");
        // The count includes this object. Whenever another object with the tag exists when this
        // Awake runs, this whole GameObject is destroyed and the subclass hook is skipped.
        if (GameObject.FindGameObjectsWithTag(typeof(T).Name).Length > 1)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            GameObject.DontDestroyOnLoad(gameObject);
            SingletonAwakeDontOverrideAwake();
        }
    }
}
