/*
 * Tracks the active character: currentColor 1 shows IceMan and -1 shows FireMan, and CircleJump
 * compares it with platform tags to judge landings. A touch starting on the right half swaps them
 * while the player is airborne or off a platform, once until CircleJump's collision handler sets
 * canColorSwap true again.
 */
using UnityEngine;

public class ColorSwap : MonoBehaviour
{
  public static int currentColor = 1;
  public static bool canColorSwap = true;
  private Vector2 touchDeltaPosition;
  private GameObject iceMan;
  private GameObject fireMan;

  void Start()
  {
    currentColor = 1;
    iceMan = GameObject.Find ("IceMan");
    fireMan = GameObject.Find ("FireMan");
    iceMan.GetComponent<Renderer>().enabled = true;
    fireMan.GetComponent<Renderer>().enabled = false;
  }

  void Update()
  {
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch (0).phase == TouchPhase.Began)
      {
        if (CircleJump.airBourne == true || !CircleJump.onPlatform)
        {
          if (canColorSwap == true)
          {
            if (Input.GetTouch(0).position.x > Screen.width / 2)
            {
              colorSwap ();
              canColorSwap = false;
            }
          }
        }
      }
    }
  }

  public void colorSwap()
  {
    currentColor *= -1;
    // After game over the value still flips, but the visible character stays.
    if (!CircleJump.gameOverOnce)
    {
      if (currentColor == 1)
      {
        iceMan.GetComponent<Renderer>().enabled = true;
        fireMan.GetComponent<Renderer>().enabled = false;
      }
      if (currentColor == -1)
      {
        iceMan.GetComponent<Renderer>().enabled = false;
        fireMan.GetComponent<Renderer>().enabled = true;
      }
    }
  }
}
