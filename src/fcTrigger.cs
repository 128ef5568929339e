/*
 * Base for area triggers that poll the player's position on a coroutine every _wait_time seconds.
 * Start picks the enter or exit loop from _trigger_type, then calls Start_Trigger for subclass
 * setup. Each loop calls the subclass's Execution when the player crosses the area and sets
 * _inside_object to the player's game object, which subclasses read. The area is a horizontal
 * circle, optionally cut further by a local rectangle.
 */
using UnityEngine;

/// <summary>
/// Trigger basis
/// </summary>
public abstract class fcTrigger : MonoBehaviour
{
    public enum TYPE_TRIGGER
    {
        //Trggier execute, when the player into trigger
        Enter,

        //Trggier execute, when the player outside trigger
        Exit,
    }
    public TYPE_TRIGGER _trigger_type = TYPE_TRIGGER.Enter;
    public bool _check_rect = false;
    public bool _execution_once = false;
    public bool _execution_loop = false;
    public float _radius = 1f;
    public Vector2 _vec_rect = Vector2.one;
    public float _wait_time = 0.2f;

    private bool _enable_trigger = false;
    protected Vector3 _trigger_pos = Vector3.zero;
    protected GameObject _inside_object = null;

    protected virtual void Start_Trigger() { }

    protected abstract void Execution();

    public void Start()
    {
        // Height is dropped so that only horizontal distance counts.
        _trigger_pos = this.transform.position; _trigger_pos.y = 0f;
        switch (_trigger_type) {
            case TYPE_TRIGGER.Exit: { StartCoroutine(Update_TriggerExit()); } break;
            default:                { StartCoroutine(Update_TriggerEnter()); } break;
        }
        Start_Trigger();
    }

    /// <summary>
    /// The point must lie within _radius of the trigger on the ground plane. With _check_rect, its
    /// local x must also be within ±_vec_rect.x and its local z within ±_vec_rect.y. For example,
    /// local (1.5, 0, 0.5) against _vec_rect (1, 1) is outside. Local coordinates include the
    /// transform's scale.
    /// </summary>
    private bool CheckInSide(Vector3 point)
    {
        point.y = 0f;
        if (Vector3.Distance(point, _trigger_pos) > _radius) 
            return false;
        if (_check_rect) {
            // all directions of the coordinates
            Vector3 vec = transform.InverseTransformPoint(point);
            if (vec.x > _vec_rect.x || vec.x < -_vec_rect.x || vec.z > _vec_rect.y || vec.z < -_vec_rect.y) 
                return false;
        }
        return true;
    }

    System.Collections.IEnumerator Update_TriggerEnter()
    {
        _enable_trigger = true;
        _inside_object = null;

        while (_enable_trigger) {
            bool in_radius = CheckInSide(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position);
            if(in_radius) {
                // Fires once on entry; with _execution_loop it also fires on every later poll
                // while the player stays inside.
                if (_inside_object == null) {
                    // With _execution_once the loop ends after this poll. _inside_object is set
                    // again just below so that Execution still sees the player.
                    if (_execution_once) { 
                        _enable_trigger = false; 
                        _inside_object = null; 
                    }
                    _inside_object = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject;
                    Execution();
                }
                else if (_execution_loop) { 
                    Execution(); 
                }
            }
            else {
                // Leaving clears the marker, so coming back in counts as a new entry.
                _inside_object = null;
            }
            // With the default 0.2 the area is checked about five times a second, so a brief pass
            // through it can be missed.
            yield return new WaitForSeconds(_wait_time);
        }
    }

    System.Collections.IEnumerator Update_TriggerExit()
    {
        _enable_trigger = true;
        _inside_object = null;

        while (_enable_trigger) {
            bool in_radius = CheckInSide(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position);
            // Inside, the loop only remembers the player. Execution fires on the first poll
            // outside after being inside.
            if(in_radius) {
                _inside_object = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject;
            }
            else {
                if (_inside_object != null) {
                    Execution();
                    if (_execution_once) { _enable_trigger = false; _inside_object = null; }
                }
                _inside_object = null;
            }
            yield return new WaitForSeconds(_wait_time);
        }
    }
}
