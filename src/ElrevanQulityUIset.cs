/*
 * Registers one OnValueChanged handler on each of four serialized toggles, so all four must be
 * assigned before Start. The handler receives the changed toggle's new state and enters its branch
 * only when that state is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElrevanQulityUIset : MonoBehaviour {

    [SerializeField]
    private Toggle[] Qulity = new Toggle[4];
    // Use this for initialization
    void Start () {

        Qulity[0].onValueChanged.AddListener(OnValueChanged);
        Qulity[1].onValueChanged.AddListener(OnValueChanged);
        Qulity[2].onValueChanged.AddListener(OnValueChanged);
        Qulity[3].onValueChanged.AddListener(OnValueChanged);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnValueChanged(bool check)
    {
        if (check == true)
        {
            for(int i=0;i<4;++i)
            {
            }
        }   
    }
}
