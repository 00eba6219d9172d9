using UnityEngine;

/// <summary>
/// Forwards a drag on the zoom slider to mappin so any pin hold in progress is cancelled.
/// </summary>
public class mapsliderevent : MonoBehaviour {
    public GameObject mapcamera;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseDrag()
    {
        mapcamera.GetComponent<mappin>().Slider();
    }
}
