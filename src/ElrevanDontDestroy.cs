/*
 * Keeps a single instance alive across scene loads: the first Awake stores itself, and any later
 * copy destroys its GameObject. On quit it writes fixed values to four PlayerPrefs keys, so the
 * next launch reads them from this reset state.
 */
using UnityEngine;

public class ElrevanDontDestroy : MonoBehaviour {

    private static ElrevanDontDestroy _instance;
    float deltaTime;
    float monoMemUsage;
    float unityMemUsage;
    // Use this for initialization
    void Awake () {
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
        DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
	}
	void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
    void OnDestroy()
    {
    }
    void OnGUI()
    {
    }
    void OnApplicationQuit()
    {
        //// Reset PlayPrefs setting
        PlayerPrefs.SetInt("2d3dToggleSetting", 0);
        PlayerPrefs.SetInt("currentPage", 1);
        PlayerPrefs.SetInt("MsgBarShowed", 0);
        PlayerPrefs.SetInt("SetFreeTimerFlag", 0);
    }
}
