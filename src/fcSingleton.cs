/*
 * Lazily creates one shared instance per derived type on first Instance access, via Activator,
 * which also accepts non-public constructors.
 */
using System;

public class fcSingleton < T > where T : fcSingleton < T >
{
    static private T _instance;
    static public T Instance
    {
        get
        {
            if( fcSingleton<T>._instance == null )
            {
                fcSingleton<T>._instance = (T)Activator.CreateInstance( typeof( T ), true );
            }

            return fcSingleton<T>._instance;
        }
    }
}
