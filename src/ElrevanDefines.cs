/*
 * Global static switches read by the other scripts, with ELREVAN_3D written by the 2D/3D switch,
 * plus a scene enum.
 */
using UnityEngine;

public class ElrevanDefines : MonoBehaviour {
    public static bool ELREVAN_DEBUG = false;
    public static bool ELREVAN_3D = true;
    public static bool ELREVAN_FREE_VERSION = false;
    public static bool ELREVAN_FOR_ALLINONE_HEAD = false;
    public enum SceneNO
    {
        PATH,
        CINEMA,
        HOME,
        NONO
    }
}
