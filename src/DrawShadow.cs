/*
 * Each frame puts render texture t on this renderer's material and also draws it in a 100-pixel
 * square at the top-left of the screen.
 */
using UnityEngine;

public class DrawShadow : MonoBehaviour {

    public RenderTexture t;
    public Renderer r;

    // Use this for initialization
    void Start () {
        r = GetComponent<Renderer>();
    }
    void Update()
    {
        r.material.mainTexture = t;
    }
    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, 100, 100), t);
    }
}
