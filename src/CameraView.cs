/*
 * Lets the player slide a third-person camera between a low and a high anchor transform with the
 * "Camera" input axis, blending both position and rotation every frame.
 */
using UnityEngine;

public class CameraView : MonoBehaviour
{
    public Camera thirdPersonCamera;
    public Transform cameraLowPosition;
    public Transform cameraHighPosition;
    public float cameraSensitivity = 1.0f;

    private float currentCameraParam = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float cameraDiff = Input.GetAxis("Camera") * cameraSensitivity * Time.deltaTime;
        // The blend factor starts at 1 (the high anchor) and is clamped to 0..1. With sensitivity
        // 1, holding the axis at -1 for half a second moves it from 1 to 0.5.
        currentCameraParam = Mathf.Clamp(currentCameraParam + cameraDiff, 0.0f, 1.0f);
        // Slerp treats the anchor positions as vectors from the world origin, so the path between
        // them curves around the origin instead of running straight.
        thirdPersonCamera.transform.position = Vector3.Slerp(cameraLowPosition.transform.position, cameraHighPosition.transform.position, currentCameraParam);
        thirdPersonCamera.transform.rotation = Quaternion.Lerp(cameraLowPosition.transform.rotation, cameraHighPosition.transform.rotation, currentCameraParam);

     }
}
