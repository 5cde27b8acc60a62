/*
 * Toggles currentColor between 1 (IceMan shown) and -1 (FireMan shown) on a right-half touch start
 * while TestJump reports the player airborne or off a platform. Its statics are separate from
 * ColorSwap's, and after one swap it stays blocked until canColorSwap is set true again.
 */
using UnityEngine;

public class TestColor : MonoBehaviour
{
  public static int currentColor = 1;
  public static bool canColorSwap = true;
  private Vector2 touchDeltaPosition;
  private int swipeSide;
  private GameObject iceMan;
  private GameObject fireMan;

  void Start()
  {
    // swipeSide is read from preferences but nothing uses it.
    if (PlayerPrefs.HasKey ("Swipe Side"))
    {
      swipeSide = PlayerPrefs.GetInt ("Swipe Side");
    } else
    {
      swipeSide = 0;
    }
    currentColor = 1;
    iceMan = GameObject.Find ("IceMan");
    fireMan = GameObject.Find ("FireMan");
    iceMan.GetComponent<Renderer>().enabled = true;
    fireMan.GetComponent<Renderer>().enabled = false;
  }

  void Update()
  {
    // GetInt returns 0 for a missing key, so swapping stays off unless Practice is stored as 1.
    if (PlayerPrefs.GetInt ("Practice") == 1)
    {
      if (Input.touchCount > 0)
      {
        if (Input.GetTouch (0).phase == TouchPhase.Began)
        {
          if (TestJump.airBourne == true || !TestJump.onPlatform)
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
  }

  public void colorSwap()
  {
    // Unlike ColorSwap, the renderers change without any game-over check.
    currentColor *= -1;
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
