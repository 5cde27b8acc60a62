/*
 * Each LateUpdate, places this object 20 units right of CircleJump.ballPosition, keeping its own y
 * and z.
 */
using UnityEngine;

public class FollowBall : MonoBehaviour
{
  private float playerOffset = 20f;

  void Start()
  {
  }

  void Update()
  {
  }

  void LateUpdate()
  {
    this.transform.position = new Vector3 ((CircleJump.ballPosition + playerOffset), this.transform.position.y, this.transform.position.z);
  }
}
