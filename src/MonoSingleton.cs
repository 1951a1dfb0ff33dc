/*
 * Gives each MonoBehaviour type T a shared instance found lazily: Instance searches the scene on
 * first use, caches a hit, and returns null without caching when none exists.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{

    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)

            {

                T tmpInstance = (T)FindObjectOfType(typeof(T));

                if (tmpInstance != null)
                {
                    m_instance = tmpInstance;
                }
                else
                {
                    return null;
                }
            }

            return m_instance;
        }
    }



}
