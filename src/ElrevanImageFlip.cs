/*
 * Mirrors this object by negating one axis of its local scale; each call toggles, so two calls
 * restore the original. ClickFlipY also flips isFilpY to track the Y state.
 */
using UnityEngine;

public class ElrevanImageFlip : MonoBehaviour {
    // Use this for initialization
    public bool isFilpY;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickFlipY()
    {
        Debug.Log("Filp Y");
        isFilpY = !isFilpY;
        Vector3 scale = gameObject.transform.localScale;
        // For example, scale (1, 2, 1) becomes (1, -2, 1).
        scale = new Vector3(scale.x, scale.y * -1, scale.z);
        gameObject.transform.localScale = scale;

    }

    public void ClickFlipX()
    {
        Debug.Log("Filp X");
        Vector3 scale = gameObject.transform.localScale;
        scale = new Vector3(scale.x*-1, scale.y, scale.z);
        gameObject.transform.localScale = scale;
    }
}
