/*
 * Lazy singleton for plain classes: the first read of INSTANCE builds one T with new T(), and
 * every later read returns that same object.
 */
using UnityEngine;


public class Singleton<T> where T : new()
{
    static T instance;

    public static T INSTANCE
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    protected Singleton()
    {
    }
}
