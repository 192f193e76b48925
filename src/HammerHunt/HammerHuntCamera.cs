/*
 * Eases an orthographic camera's size toward a zoom-in or zoom-out value every frame and, while a
 * shake timer runs, jitters it around its starting local position.
 */
using UnityEngine;


namespace HammerHunt
{
  public class HammerHuntCamera : MonoBehaviour
  {
    public enum CameraMessage
    {
      Wait,
      Running,
      Complete
    }


    public Vector3 origin;
    public HammerHuntCameraShakeInfo shakeInfo;

    public Camera camera;

    public float _in;
    public float _out;

    public bool isZoomMode = false;


    public float zoom;
    public float smooth;
    float _refval;

    void Awake()
    {
      origin = transform.localPosition;
    }
    void Update()
    {
      if (isZoomMode)
      {
        // Fixed lerp factor per frame: size 10, target 5, smooth 0.1 gives 9.5 next frame.
        camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, _in, smooth);
      }

      if (isZoomMode == false)
      {
        camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, _out, smooth);
      }

      if (shakeInfo.shakeTime > 0.0f)
      {
        shakeInfo.shakeTime -= Time.deltaTime;

        // Power 0.1 gives offsets up to 10 units.
        transform.localPosition = origin + Random.insideUnitSphere * (shakeInfo.power * 100);
      }
      else
      {
        transform.localPosition = origin;
      }



    }
  }
}
