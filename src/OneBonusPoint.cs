/*
 * Draws a red "+1 Bonus" label and removes the object after 2 seconds. The label keeps the spawn
 * point's screen x, while its y is the object's screen height scaled by targY, which Update
 * shrinks by 0.5 per second, lifting it toward the top.
 */
using UnityEngine;
using System.Collections;

public class OneBonusPoint : MonoBehaviour
{
  private float fadeProgress;

  private float targY = 1;
  private Vector3 PointPosition;

  public GUISkin PointSkin;
  public GUISkin PointSkinShadow;

  IEnumerator Start ()
  {
    PointPosition = transform.position;
    yield return new WaitForSeconds (2);
    Destroy (gameObject);
  }


  void OnGUI ()
  {

    Vector3 targpos1 = Camera.main.WorldToScreenPoint (PointPosition);
    Vector3 targpos2 = Camera.main.WorldToScreenPoint (this.transform.position);

    // OnGUI runs for several events per frame, so counting only Repaint advances the fade once per
    // frame.
    if (Event.current.type == EventType.Repaint)
      fadeProgress += Time.deltaTime * 45;

    // Alpha stays at or above 1 until fadeProgress passes 50 (about 1.1 s) and reaches 0 at 60
    // (about 1.33 s), before the 2 s destroy.
    GUI.color = new Color (1, 0, 0, 1 - ((fadeProgress - 50) / 10));
    GUI.skin = PointSkin;
    GUI.Label (new Rect (targpos1.x + 10, (Screen.height - targpos2.y) * targY, Screen.width / 6, Screen.height / 10), "+1 Bonus");
  }



  void Update () 
  {

    targY -= Time.deltaTime * 0.5f;
  }
}
