using UnityEngine;

public class CameraScript : MonoBehaviour {

    /// <summary>
    /// Sets the trigger of the camera's obelisk animation.
    /// </summary>
    public void StartObeliskAnim()
    {
        GetComponent<Animator>().SetTrigger("ObeliskAnim");
    }
}
