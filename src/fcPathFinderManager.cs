/*
 * Wraps a native pathfinding library as a singleton: it loads the DLL, holds one library handle
 * and one room handle, and forwards agent, obstacle, path and navmesh queries through
 * fcNativePlugin.Invoke. LoadPathEngine must succeed first, then CreatePathRoomObject sets the
 * room that most methods check before calling native code. Agent handles returned by AddAgent are
 * passed back in as path_data. Unity Vector2 x and y are sent as the native x and z. Native calls
 * that return a pointer hand back a float buffer, which each method copies out with Marshal.Copy
 * and then releases through _FreeArray.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class fcPathFinderManager : fcSingleton<fcPathFinderManager>
{
    // -------------------------------------------------------------------------------------------------
    #region Property
    // -------------------------------------------------------------------------------------------------
    public List<Vector3> p_navi_vertexs { get { return _navi_vertexs; } }
    #endregion // Property

    // -------------------------------------------------------------------------------------------------
    #region Member Variables
    // -------------------------------------------------------------------------------------------------
    private IntPtr _path_room = IntPtr.Zero;
    /// <summary>
    /// Handle from fcNativePlugin.LoadLibrary, where zero means not loaded; both this and
    /// _path_room are reset to zero when released, which keeps the zero checks throughout the class
    /// meaningful.
    /// </summary>
    private IntPtr _pathengine_native = IntPtr.Zero;
    /// <summary>
    /// Flat list of navmesh triangle corners, three per triangle, refilled by SetNaviMeshVertex;
    /// p_navi_vertexs returns this same list, so callers see it cleared and refilled on each room
    /// creation.
    /// </summary>
    private List<Vector3> _navi_vertexs = new List<Vector3>();
    #endregion // Member Variables

    // -------------------------------------------------------------------------------------------------
    #region NativePlugin Delegate
    // -------------------------------------------------------------------------------------------------
    private delegate bool _LoadPathEngine(string file_name);
    private delegate bool _LoadNaviMesh(string file_name);
    private delegate bool _IsLoadNaviMesh(string file_name);
    private delegate IntPtr _CreatePathRoomObject(string file_name);
    /// <summary>
    /// Returns the native agent handle that the other agent calls take as path_data; zero means no
    /// agent was created.
    /// </summary>
    private delegate IntPtr _AddAgent(float x, float z, int shape_type, bool is_non_obstacle, IntPtr room);
    private delegate IntPtr _SetAgentPosition(float x, float z, IntPtr path_data);
    private delegate IntPtr _GetAgentPosition(IntPtr path_data);
    private delegate bool _RemoveAgent(IntPtr path_data);
    private delegate bool _AddObstacle(int add_index, float x, float z, float[] verts, int length, IntPtr room);
    private delegate bool _RemoveObstacle(int obstacle_index, IntPtr room);
    private delegate bool _EnableObstacle(int obstacle_index, IntPtr room);
    private delegate bool _DisableObstacle(int obstacle_index, IntPtr room);
    private delegate bool _IsEnableObstacle(int obstacle_index, IntPtr room);
    /// <summary>
    /// Returns a float buffer whose first value counts the floats after it, followed by x,z pairs;
    /// StartMove shows how it is parsed.
    /// </summary>
    private delegate IntPtr _StartMove(float x, float z, IntPtr path_data, int path_check_type);
    private delegate bool _UpdatePath(float delta_time, IntPtr path_data, int path_check_type);
    private delegate bool _SaveNaviMesh(string file_name, float[] verts, int vert_size, int[] tris, int tris_size);
    private delegate void _DestroyPathRoomObject(IntPtr room);
    private delegate void _DestroyNaviMeshAll();
    private delegate void _DestroyPathEngineLib();
    private delegate bool _TestPosition(float x, float z, IntPtr path_data);
    private delegate bool _TestPositionCheckNavi(float x, float z, string navi_name);
    private delegate IntPtr _GetClosestUnobstructedPosition(float x, float z, IntPtr path_data);
    private delegate IntPtr _GetClosestUnobstructedPositionEx(float x, float z, IntPtr path_data);
    private delegate IntPtr _CheckPath(float x, float z, IntPtr path_data);
    private delegate IntPtr _GetNaviMeshVertexData(string file_name);
    private delegate bool _TestLineCollision(float x, float z, IntPtr path_data, int path_check_type);
    private delegate IntPtr _GetRandomPosition(float x, float z, float range, IntPtr path_room);
    private delegate IntPtr _GetRandomPositionNoRange(IntPtr path_room);
    private delegate IntPtr _SimulationPath(IntPtr path_data, int path_check_type, int count);
    private delegate IntPtr _GetPathLength(IntPtr path_data);
    /// <summary>
    /// Releases a buffer returned by one of the pointer-returning calls above; every reader in this
    /// class copies the data out before calling it.
    /// </summary>
    private delegate void _FreeArray(IntPtr array_value);
    #endregion // NativePlugin Delegate

// -------------------------------------------------------------------------------------------------
#region Functions - Public
// -------------------------------------------------------------------------------------------------
    public bool LoadPathEngine()
    {
        // When the library is already loaded, this returns true and does not load the DLL again.
        if (_pathengine_native != IntPtr.Zero)
            return true;

        // The wrapper DLL is loaded from the Plugins folder under Application.dataPath; a zero
        // handle means it could not be loaded.
        _pathengine_native = fcNativePlugin.LoadLibrary(Application.dataPath + "/Plugins/PathEngine_Release.dll");

        if (_pathengine_native == IntPtr.Zero)
            return false;

        // The wrapper's own initializer is then given the path of the second DLL it needs.
        bool is_success = fcNativePlugin.Invoke<bool, _LoadPathEngine>(_pathengine_native, Application.dataPath + "/Plugins/pathengine.dll");

        if (!is_success)
        {
            // When the initializer fails, the wrapper is unloaded and the handle cleared, so the
            // next LoadPathEngine call starts over from LoadLibrary.
            fcNativePlugin.FreeLibrary(_pathengine_native);
            _pathengine_native = IntPtr.Zero;
        }

        return is_success;
    }

    public bool LoadNaviMesh(string file_name)
    {
        return fcNativePlugin.Invoke<bool, _LoadNaviMesh>(_pathengine_native, file_name);
    }

    public bool IsLoadNaviMesh(string file_name)
    {
        return fcNativePlugin.Invoke<bool, _IsLoadNaviMesh>(_pathengine_native, file_name);
    }

    public IntPtr CreatePathRoomObject(string file_name)
    {
        // Any previous room is released first, so the manager holds at most one room at a time.
        DestroyPathRoomObject();
        _path_room = fcNativePlugin.Invoke<IntPtr, _CreatePathRoomObject>(_pathengine_native, file_name);

        // The vertex cache is rebuilt from the same file even when the native call returned a zero
        // room.
        SetNaviMeshVertex(file_name);

        return _path_room;
    }

    public void DestroyPathRoomObject()
    {
        if (_path_room == IntPtr.Zero)
            return;

        // Must run while the library is still loaded; DestroyPathEngineLib calls it before freeing
        // the library for that reason.
        fcNativePlugin.Invoke<_DestroyPathRoomObject>(_pathengine_native, _path_room);
        _path_room = IntPtr.Zero;
    }

    public IntPtr AddAgent(Vector2 add_pos, fcE_UNIT_SIZE_TYPE shape_type, bool is_non_obstacle)
    {
        if (_path_room == IntPtr.Zero)
            return IntPtr.Zero;

        // The enum is passed as its int value, and add_pos.y goes to the native z parameter.
        return fcNativePlugin.Invoke<IntPtr, _AddAgent>(_pathengine_native, add_pos.x, add_pos.y, (int)shape_type, is_non_obstacle, _path_room);
    }

    public Vector2 SetAgentPosition(Vector2 add_pos, IntPtr path_data)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return Vector2.zero;

        Vector2 pos = Vector2.zero;

        // The native call returns the resulting position as two floats, x and z; when it returns
        // zero, the method returns Vector2.zero.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _SetAgentPosition>(_pathengine_native, add_pos.x, add_pos.y, path_data);

        if (tmp != IntPtr.Zero)
        {
            float[] ret = new float[2];

            // The two floats are copied before _FreeArray, because the buffer is native memory
            // that cannot be read after the free.
            Marshal.Copy(tmp, ret, 0, 2);

            pos.x = ret[0];

            pos.y = ret[1];

            fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);
        }

        return pos;
    }

    public Vector2 GetAgentPosition(IntPtr path_data)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return Vector2.zero;

        Vector2 pos = Vector2.zero;

        // Same two-float buffer format as SetAgentPosition: it is copied first, then freed.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetAgentPosition>(_pathengine_native, path_data);

        if (tmp != IntPtr.Zero)
        {
            float[] ret = new float[2];

            Marshal.Copy(tmp, ret, 0, 2);

            pos.x = ret[0];

            pos.y = ret[1];

            fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);
        }

        return pos;
    }

    public bool RemoveAgent(IntPtr path_data)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return false;

        return fcNativePlugin.Invoke<bool, _RemoveAgent>(_pathengine_native, path_data);
    }

    public bool AddObstacle(int add_index, Vector2 add_pos, Vector2[] shape)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        // Each corner becomes two floats, so length counts floats, not points. Example: a triangle
        // of three points gives length 6 and verts x0,y0,x1,y1,x2,y2.
        int length = shape.Length * 2;

        float[] verts = new float[length];

        for (int i = 0; i  < shape.Length; ++i)
        {
            int tmp = i * 2;

            verts[tmp] = shape[i].x;

            verts[tmp + 1] = shape[i].y;
        }

        // No obstacle handle is kept here; the obstacle methods below identify obstacles only by
        // an int index.
        return fcNativePlugin.Invoke<bool, _AddObstacle>(_pathengine_native, add_index, add_pos.x, add_pos.y, verts, length, _path_room);
    }

    public bool RemoveObstacle(int obstacle_index)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        return fcNativePlugin.Invoke<bool, _RemoveObstacle>(_pathengine_native, obstacle_index, _path_room);
    }

    public bool EnableObstacle(int obstacle_index)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        return fcNativePlugin.Invoke<bool, _EnableObstacle>(_pathengine_native, obstacle_index, _path_room);
    }

    public bool DisableObstacle(int obstacle_index)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        return fcNativePlugin.Invoke<bool, _DisableObstacle>(_pathengine_native, obstacle_index, _path_room);
    }

    /// <summary>
    /// Without a room this returns false, the same value a disabled obstacle gives.
    /// </summary>
    public bool IsEnableObstacle(int obstacle_index)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        return fcNativePlugin.Invoke<bool, _IsEnableObstacle>(_pathengine_native, obstacle_index, _path_room);
    }

    public Vector2[] StartMove(Vector2 move_pos, IntPtr path_data, int path_check_type)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return new Vector2[0];

        List<Vector2> vec = new List<Vector2>();

        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _StartMove>(_pathengine_native, move_pos.x, move_pos.y, path_data, path_check_type);

        // 형변환 [0]:long [1]:x0 [2]:z0 [3]:x1 [4]:z1
        if (tmp != IntPtr.Zero)
        {
            float[] data = new float[1];

            Marshal.Copy(tmp, data, 0, 1);

            // data[0] holds the number of floats that follow, so length adds one for the header
            // itself. Example: a header of 4 gives length 5, and the loop reads pairs at indices
            // 1-2 and 3-4, producing two points.
            int length = (int)data[0] + 1;

            // The buffer is read a second time at full length, now that its size is known.
            data = new float[length];

            Marshal.Copy(tmp, data, 0, length);

            // i starts at 1 to skip the header, and each step takes one x,z pair.
            for (int i = 1; i < data.Length; i += 2)
                vec.Add(new Vector2(data[i + 0], data[i + 1]));

            // The buffer is freed only after the full copy; when the native call returns zero, an
            // empty array is returned.
            fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);
        }

        return vec.ToArray();
    }


    public bool UpdatePath(float delta_time, IntPtr path_data, int path_check_type)
    {
        // With no room or no agent handle, this returns true without calling native code.
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return true;

        return fcNativePlugin.Invoke<bool, _UpdatePath>(_pathengine_native, delta_time, path_data, path_check_type);
    }

    public bool SaveNaviMesh(string file_name, float[] verts, int vert_size, int[] tris, int tris_size)
    {
        return fcNativePlugin.Invoke<bool, _SaveNaviMesh>(_pathengine_native, file_name, verts, vert_size, tris, tris_size);
    }

    public void DestroyNaviMeshAll()
    {
        if (_pathengine_native == IntPtr.Zero)
            return;

        fcNativePlugin.Invoke<_DestroyNaviMeshAll>(_pathengine_native);
    }

    public void DestroyPathEngineLib()
    {
        // Nothing is torn down when the library was never loaded or has already been freed.
        if (_pathengine_native == IntPtr.Zero)
            return;

        // Order matters: the room is destroyed through the library, then the library's own
        // teardown runs, then the DLL is unloaded and the handle cleared so LoadPathEngine can
        // load it again.
        DestroyPathRoomObject();
        fcNativePlugin.Invoke<_DestroyPathEngineLib>(_pathengine_native);

        fcNativePlugin.FreeLibrary(_pathengine_native);
        _pathengine_native = IntPtr.Zero;
    }

    public bool TestPosition(Vector2 move_pos, IntPtr path_data)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return false;

        return fcNativePlugin.Invoke<bool, _TestPosition>(_pathengine_native, move_pos.x, move_pos.y, path_data);
    }

    public bool TestPositionCheckNavi(Vector2 move_pos, string navi_name)
    {
        // An empty name returns false without a native call; unlike the agent methods, this one
        // checks no room.
        if (navi_name.Length == 0)
            return false;

        return fcNativePlugin.Invoke<bool, _TestPositionCheckNavi>(_pathengine_native, move_pos.x, move_pos.y, navi_name);
    }

    public bool GetClosestUnobstructedPosition(Vector2 move_pos, IntPtr path_data, ref Vector2 out_pos)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return false;

        // On success the ref argument gets the two returned floats; when the call returns zero,
        // out_pos keeps the value the caller passed and false is returned.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetClosestUnobstructedPosition>(_pathengine_native, move_pos.x, move_pos.y, path_data);

        if (tmp != IntPtr.Zero)
        {
            int index = 2;
            float[] data = new float[index];
            Marshal.Copy(tmp, data, 0, index);
            out_pos.Set(data[0], data[1]);

            fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

            return true;
        }

        return false;
    }

    public bool GetClosestUnobstructedPositionEx(Vector2 move_pos, IntPtr path_data, ref Vector2 return_value)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return false;

        // Same buffer handling and ref behavior as GetClosestUnobstructedPosition, but through the
        // separate Ex native function.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetClosestUnobstructedPositionEx>(_pathengine_native, move_pos.x, move_pos.y, path_data);

        if(tmp != IntPtr.Zero)
        {
            int index = 2;
            float[] data = new float[index];
            Marshal.Copy(tmp, data, 0, index);
            return_value.Set(data[0], data[1]);

            fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

            return true;
        }

        return false;
    }

    public void SetNaviMeshVertex(string file_name)
    {
        // The cache is cleared first, so a failed read leaves it empty rather than holding the
        // previous mesh.
        _navi_vertexs.Clear();

        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetNaviMeshVertexData>(_pathengine_native, file_name);

        if (tmp == IntPtr.Zero)
            return;

        float[] data = new float[1];

        Marshal.Copy(tmp, data, 0, 1);

        // data[0]은 배열 전체 길이
        int length = (int)data[0] + 1;

        // As in StartMove, data[0] counts the floats after it. Example: a header of 9 gives a
        // 10-float read and three Vector3 values from indices 1-3, 4-6 and 7-9.
        data = new float[length];

        Marshal.Copy(tmp, data, 0, length);

        // The buffer is freed before parsing, because the loop below works only on the managed
        // copy.
        fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

        // 정점 데이터 1.0 0.0 &.0 <--이런식임
        for (int i = 1; i < data.Length; i += 3)
            _navi_vertexs.Add(new Vector3(data[i + 0], data[i+1], data[i+2]));
    }

    public void GizmoRenderNaviMesh()
    {
        // The previous Gizmos color is saved and restored at the end, so later gizmo drawing is
        // not tinted cyan. Gizmos draw only inside Unity's OnDrawGizmos or OnDrawGizmosSelected,
        // so call this from there.
        Color original = Gizmos.color;
        Gizmos.color = Color.cyan;

        // Vertices are taken in groups of three: each corner draws a line to the next, and the
        // third corner (i % 3 == 2) wraps back to the first of its group. Example with six
        // vertices: i runs 0 to 4, drawing 0-1, 1-2, 2-0, 3-4 and 4-5.
        for (int i = 0; i < _navi_vertexs.Count - 1; ++i)
        {
            int next_index = i + 1;

            if (i % 3 == 2)
                next_index = i - 2;

            Gizmos.DrawLine(_navi_vertexs[i], _navi_vertexs[next_index]);
        }

        Gizmos.color = original;
    }

    public Vector2[] CheckPath(Vector2 move_pos, IntPtr path_data)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return new Vector2[0];

        List<Vector2> vec = new List<Vector2>();

        // Same count-prefixed buffer as StartMove: a header, then x,z pairs, copied before the
        // free.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _CheckPath>(_pathengine_native, move_pos.x, move_pos.y, path_data);

        // 형변환 [0]:long [1]:x0 [2]:z0 [3]:x1 [4]:z1
        if (tmp != IntPtr.Zero)
        {
            float[] data = new float[1];

            Marshal.Copy(tmp, data, 0, 1);

            int length = (int)data[0] + 1;

            data = new float[length];

            Marshal.Copy(tmp, data, 0, length);

            for (int i = 1; i < data.Length; i += 2)
                vec.Add(new Vector2(data[i + 0], data[i + 1]));

            fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);
        }

        return vec.ToArray();
    }

    public bool TestLineCollision(Vector2 move_pos, IntPtr path_data, int path_check_type)
    {
        if (_path_room == IntPtr.Zero || path_data == IntPtr.Zero)
            return false;

        // move_pos.y is sent as the native z, and path_check_type is passed through as given.
        return fcNativePlugin.Invoke<bool, _TestLineCollision>(_pathengine_native, move_pos.x, move_pos.y, path_data, path_check_type);
    }

    public Vector2 GetRandomPosition(Vector2 center_pos, float range)
    {
        if (_path_room == IntPtr.Zero)
            return Vector2.zero;

        // Vector2.zero is returned both when there is no room and when the native call returns
        // zero.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetRandomPosition>(_pathengine_native, center_pos.x, center_pos.y, range, _path_room);

        if (tmp == IntPtr.Zero)
            return Vector2.zero;

        float[] data = new float[2];

        Marshal.Copy(tmp, data, 0, 2);

        fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

        return new Vector2(data[0], data[1]);
    }

    public Vector2 GetRandomPosition()
    {
        if (_path_room == IntPtr.Zero)
            return Vector2.zero;

        // Same two-float result as the ranged overload, but the native call takes no center or
        // range.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetRandomPositionNoRange>(_pathengine_native, _path_room);

        if (tmp == IntPtr.Zero)
            return Vector2.zero;

        float[] data = new float[2];

        Marshal.Copy(tmp, data, 0, 2);

        fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

        return new Vector2(data[0], data[1]);
    }

    public bool SimulationPath(IntPtr path_data, int path_check_type, int count, ref Vector2 out_pos)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        // Only the room handle is checked before this call. On success out_pos receives the two
        // returned floats; when the call returns zero, out_pos is left unchanged.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _SimulationPath>(_pathengine_native, path_data, path_check_type, count);

        if (tmp == IntPtr.Zero)
            return false;

        float[] data = new float[2];

        Marshal.Copy(tmp, data, 0, 2);

        fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

        out_pos.x = data[0];
        out_pos.y = data[1];

        return true;
    }

    public bool GetPathLength(IntPtr path_data, ref float out_value)
    {
        if (_path_room == IntPtr.Zero)
            return false;

        // The result is a single float. out_value is written only when the native call returns a
        // buffer, and that buffer is freed before the value is assigned.
        IntPtr tmp = fcNativePlugin.Invoke<IntPtr, _GetPathLength>(_pathengine_native, path_data);

        if (tmp == IntPtr.Zero)
            return false;

        float[] data = new float[1];

        Marshal.Copy(tmp, data, 0, 1);

        fcNativePlugin.Invoke<_FreeArray>(_pathengine_native, tmp);

        out_value = data[0];

        return true;
    }
#endregion // Functions - Public
}
