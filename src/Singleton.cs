/*
 * Lazily creates one shared T on the first Instance read. The lock plus the second null check
 * means concurrent first reads still construct only one T, and the volatile field lets other
 * threads see the finished instance.
 */
using UnityEngine;

public class Singleton<T> where T : class, new() {
    private static object m_sync_obj = new object();
    private static volatile T m_instance;


    protected Singleton() {

    }

    public static T Instance {
        get {
            if (m_instance == null) {
                lock (m_sync_obj) {
                    if (m_instance == null ) {
                        m_instance = new T();
                    }
                }
            }
            return m_instance;
        }
    }
}
