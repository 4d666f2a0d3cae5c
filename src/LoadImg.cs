/*
 * Loads a fixed JPEG from device storage at startup and shows it as the main texture on the
 * assigned sphere.
 */
using UnityEngine;
using System.Collections;
public class LoadImg : MonoBehaviour {
    public GameObject targetSphere;
    void Start() {
        string filePath = "file:///sdcard/DCIM/360img.jpg";
        StartCoroutine(LoadImage(filePath));
    }
    // Update is called once per frame
    void Update() {

    }
    IEnumerator LoadImage(string url) {
        var www = new WWW(url);
        // Suspends until the file read completes, so the texture is ready before it is assigned.
        yield return www;
        targetSphere.gameObject.GetComponent<Renderer>().material.mainTexture = www.texture;
    }
}
