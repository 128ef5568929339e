using System.Collections.Generic;

/// <summary>
/// Reuses objects: Create takes a released object (or makes a new one) and calls OnCreate, Destroy
/// calls OnDestroy and keeps the object for the next Create, Clear forgets every object.
/// </summary>
public class fcObjectPool<T> where T : class, new()
{
    List<T> _free_list = new List<T>();
    List<T> _use_list = new List<T>();

    public T Create()
    {
        T obj;
        if (_free_list.Count > 0)
        {
            obj = _free_list[_free_list.Count - 1];
            _free_list.RemoveAt(_free_list.Count - 1);
        }
        else
        {
            obj = new T();
        }

        _use_list.Add(obj);
        OnCreate(obj);
        return obj;
    }

    public void Destroy(T obj)
    {
        if (_use_list.Remove(obj) == false)
            return;

        OnDestroy(obj);
        _free_list.Add(obj);
    }

    public void Clear()
    {
        _use_list.Clear();
        _free_list.Clear();
    }

    protected virtual void OnCreate(T obj)
    {
    }

    protected virtual void OnDestroy(T obj)
    {
    }
}
