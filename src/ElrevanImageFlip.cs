using UnityEngine;

public class ElrevanImageFlip : MonoBehaviour {
    // Use this for initialization
    public bool isFilpY;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Mirrors the object by negating its local scale; calling a flip twice restores the original
    /// orientation.
    /// </summary>
    public void ClickFlipY()
    {
        Debug.Log("Filp Y");
        // Only the Y flip is tracked; isFilpY reflects how many Y flips have happened, odd or
        // even.
        isFilpY = !isFilpY;
        Vector3 objSca = gameObject.transform.localScale;
        objSca = new Vector3(objSca.x, objSca.y * -1, objSca.z);
        gameObject.transform.localScale = objSca;

    }

    public void ClickFlipX()
    {
        Debug.Log("Filp X");
        Vector3 objSca = gameObject.transform.localScale;
        objSca = new Vector3(objSca.x*-1, objSca.y, objSca.z);
        gameObject.transform.localScale = objSca;
    }
}
