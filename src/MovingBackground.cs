/*
 * Sizes this object at start to cover the main orthographic camera: height is 2 × orthographicSize
 * and width 1.5 × height × aspect; size 10 at 16:9 gives about 53.3 by 20.
 */
using UnityEngine;

public class MovingBackground : MonoBehaviour 
{
  private float height;
  private float width;
  private float speed = 0.01f;
  private bool backgroundSize;

  void Start ()
  {
    backgroundSize = false;
    Camera cam = Camera.main;

    height = 2f * cam.orthographicSize;
    width = height * cam.aspect;
    transform.localScale = new Vector3 (width * 1.5f, transform.localScale.y, transform.localScale.z);
    transform.localScale = new Vector3 (transform.localScale.x, height, transform.localScale.z);
  }
}
