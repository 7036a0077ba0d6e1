using UnityEngine;

public class Zoom : MonoBehaviour
{
    void Start()
    {
    
    }

    void Update()
    {
        if (Camera.main == null) return;
        // Scrolling down widens the main camera's field of view by 2 and scrolling up narrows it
        // by 2, within rough bounds.
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            if (Camera.main.fieldOfView <= 100)
                Camera.main.fieldOfView += 2;
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            if (Camera.main.fieldOfView > 2)
                Camera.main.fieldOfView -= 2;
        }
    }
}
