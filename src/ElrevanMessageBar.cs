/*
 * Message bar that writes text into its first child's Text and hides itself five seconds after
 * each activation. Deactivating it stops the coroutine, so re-enabling it starts a fresh five
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ElrevanMessageBar : MonoBehaviour {
    public ElrevanMessageBar() { }
    public void SetMessage(string str)
    {
        GameObject Textobj = gameObject.transform.GetChild(0).gameObject;
        Textobj.GetComponent<Text>().text = str;
    }
    void OnEnable()
    {
        StartCoroutine(CloseThread());
    }
    IEnumerator CloseThread()
    {
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
