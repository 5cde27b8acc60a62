/*
 * Draws an instructions scene with immediate-mode GUI: a menu panel, a first instruction page with
 * three detail pages, and a practice view with animated arrow and target images. On each pass
 * OnGUI picks what to draw from the practice and instruct flags, and instruct2 to instruct4 pick
 * the detail page. Update and two coroutines cycle the frame indices that the practice view reads.
 * Choices are written to PlayerPrefs and to static flags on FBscript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InstructionGUI : MonoBehaviour
{
		public GUISkin frameGUI;
		/// <summary>
		/// Static, so the value set by the main menu button is kept across the scene load.
		/// </summary>
		public static bool pressedMenu = false;
		private bool practice;
		/// <summary>
		/// instruct opens the instruction pages; instruct2 to instruct4 each select one detail page
		/// shown over them.
		/// </summary>
		private bool instruct, instruct2, instruct3, instruct4;
		/// <summary>
		/// Arrow frame index, cycled through 2 to 7 by animateArrow, so the skin needs styles
		/// Arrow2 to Arrow7.
		/// </summary>
		private int arrowCount = 2;
		/// <summary>
		/// True when no arrow coroutine is pending, so Update starts at most one at a time.
		/// </summary>
		private bool changeArrow = true;
		/// <summary>
		/// Target frame index, cycled through 1 to 4 by animateTarget, which names styles Target1
		/// to Target4.
		/// </summary>
		private int targetCount = 1;
		private bool changeTarget = true;
		//button click sound
		public AudioClip buttonSound;
		// Use this for initialization

		void Start ()
		{
				// The stored Practice flag starts at 0 to match practice being false.
				PlayerPrefs.SetInt ("Practice", 0);
				practice = false;
				instruct = false;
				instruct2 = false;
				instruct3 = false;
				instruct4 = false;
				// A MuteSound of 1 mutes without playing; any other value, or no key at all,
				// starts the music unmuted.
				if (PlayerPrefs.HasKey ("MuteSound")) //if a player has played before 
				{
						if (PlayerPrefs.GetInt ("MuteSound") == 1) {
								GetComponent<AudioSource> ().mute = true;
						} else {
								GetComponent<AudioSource> ().Play ();//play background music
								GetComponent<AudioSource> ().mute = false;
						}
				} else {
						GetComponent<AudioSource> ().Play (); //play background music
						GetComponent<AudioSource> ().mute = false;
				}


		}

		// Update is called once per frame
		void Update ()
		{
				// Each coroutine sets its flag back to true when it finishes, so each animation
				// step starts the next one.
				if (changeArrow) {
						StartCoroutine (animateArrow ());
						changeArrow = false;
				}
				if (changeTarget) {
						StartCoroutine (animateTarget ());
						changeTarget = false;
				}
		}

		void OnGUI ()
		{
				if (!practice && !instruct) {
						// Integer divisions truncate: on a 1920x1080 screen the three buttons sit
						// at y 36, 208 (36+154+18) and 380 (36+308+36), each 154 high.
						GUI.BeginGroup (new Rect (Screen.width / 3, Screen.height / 5, Screen.width / 3, Screen.height / 1.5f));
						GUI.Box (new Rect (0, 0, Screen.width / 3, Screen.height / 1.5f), "", frameGUI.GetStyle ("instructBackground"));
						if (GUI.Button (new Rect (Screen.width / 15, Screen.height / 30, Screen.width / 5, Screen.height / 7), "", frameGUI.GetStyle ("InstructionsButton"))) {
								playButtonSound ();
								instruct = true;
						}if (GUI.Button (new Rect (Screen.width / 15, Screen.height / 30 + Screen.height / 7 + Screen.height / 60, Screen.width / 5, Screen.height / 7), "", frameGUI.GetStyle ("Practice"))) {
								playButtonSound ();
								PlayerPrefs.SetInt ("Practice", 1);
								practice = true;
						}if (GUI.Button (new Rect (Screen.width / 15, Screen.height / 30 + 2 * Screen.height / 7 + Screen.height / 30, Screen.width / 5, Screen.height / 7), "", frameGUI.GetStyle ("MainMenu"))) {
								pressedMenu = true;
								Application.LoadLevel (0);
						}
						// The checkbox shows Inactive while instructionsOnStart is true; pressing
						// it stores Instructions First Time as 1 and clears the flag, and the
						// Active style reverses both.
						if (FBscript.instructionsOnStart) {
								if (GUI.Button (new Rect (Screen.width / 40, Screen.height / 1.85f, Screen.width / 20, Screen.height / 10), "", frameGUI.GetStyle ("Inactive"))) {
										playButtonSound ();
										PlayerPrefs.SetInt ("Instructions First Time", 1);
										FBscript.instructionsOnStart = false;
								}
						} else {
								if (GUI.Button (new Rect (Screen.width / 40, Screen.height / 1.85f, Screen.width / 20, Screen.height / 10), "", frameGUI.GetStyle ("Active"))) {
										playButtonSound ();
										PlayerPrefs.DeleteKey ("Instructions First Time");
										FBscript.instructionsOnStart = true;	
								}
						}
						GUI.EndGroup ();
				} else if (practice && !instruct) {
						// Both boxes use the current frame indices, so the images change as the
						// coroutines advance them; Done clears practice both in memory and in
						// PlayerPrefs.
						GUI.Box (new Rect (4 * Screen.width / 7, 0, Screen.width / 2.25f, Screen.height / 1.25f), "", frameGUI.GetStyle ("Target" + targetCount));
						GUI.Box (new Rect (-Screen.width / 15, Screen.height / 8, Screen.width / 2.5f, 4 * Screen.height / 5), "", frameGUI.GetStyle ("Arrow" + arrowCount));
						if (GUI.Button (new Rect (Screen.width - Screen.width / 8, Screen.height - Screen.height / 6, Screen.width / 8, Screen.height / 6), "", frameGUI.GetStyle ("Done"))) {
								playButtonSound ();
								PlayerPrefs.SetInt ("Practice", 0);
								practice = false;
						}
				} else if (!practice && instruct) {
						if (instruct && !instruct2 && !instruct3 && !instruct4) {
								instructOne ();
						}if (instruct2) {
								instructTwo ();
						}if (instruct3) {
								instructThree ();
						}if (instruct4) {
								instructFour ();
						}
				} else {
						//do Nothing
				}
		}

		void playButtonSound ()
		{
				// Plays only when FBscript.soundInt is 0, at the position of a Camera component
				// that must be on this same GameObject.
				if (FBscript.soundInt == 0) {
						AudioSource.PlayClipAtPoint (buttonSound, GetComponent<Camera> ().transform.position);
				}
		}

		/// <summary>
		/// Each of the three topic buttons sets one detail-page flag; Close clears instruct, which
		/// returns OnGUI to the menu panel.
		/// </summary>
		void instructOne ()
		{
				GUI.BeginGroup (new Rect (0, 0, Screen.width, Screen.height));
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), "", frameGUI.GetStyle ("InstructionsWindow"));
				if (GUI.Button (new Rect (Screen.width / 10, Screen.height / 3, Screen.width / 4, Screen.height / 3), "", frameGUI.GetStyle ("Jumping"))) {
						playButtonSound ();
						instruct2 = true;
				}if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 8, Screen.height / 3, Screen.width / 4, Screen.height / 3), "", frameGUI.GetStyle ("ColorSwap"))) {
						playButtonSound ();
						instruct3 = true;
				}if (GUI.Button (new Rect (Screen.width - 7 * Screen.width / 20, Screen.height / 3, Screen.width / 4, Screen.height / 3), "", frameGUI.GetStyle ("Hints"))) {
						playButtonSound ();
						instruct4 = true;
				}if (GUI.Button (new Rect (Screen.width - Screen.width / 8, Screen.height - Screen.height / 6, Screen.width / 8, Screen.height / 6), "", frameGUI.GetStyle ("Close"))) {
						playButtonSound ();
						instruct = false;
				}
				GUI.EndGroup ();
		}

		/// <summary>
		/// Backward clears only instruct2, so instruct stays true and OnGUI draws page one again on
		/// its next pass.
		/// </summary>
		void instructTwo ()
		{
				
				GUI.BeginGroup (new Rect (0, 0, Screen.width, Screen.height), frameGUI.GetStyle ("InstructionsWindow"));
				GUI.Box (new Rect (Screen.width / 12, Screen.height / 6.5f, 10 * Screen.width / 12, 6 * Screen.height / 8), "", frameGUI.GetStyle ("InstructionsOne"));
				if (GUI.Button (new Rect (Screen.width - Screen.width / 8, Screen.height - Screen.height / 6, Screen.width / 8, Screen.height / 6), "", frameGUI.GetStyle ("Backward"))) {
						playButtonSound ();
						instruct = true;
						instruct2 = false;
				}
				GUI.EndGroup ();
		}

		/// <summary>
		/// Same layout as instructTwo with the InstructionsTwo image; Backward clears instruct3.
		/// </summary>
		void instructThree ()
		{
				
				GUI.BeginGroup (new Rect (0, 0, Screen.width, Screen.height), frameGUI.GetStyle ("InstructionsWindow"));
				GUI.Box (new Rect (Screen.width / 12, Screen.height / 6.5f, 10 * Screen.width / 12, 6 * Screen.height / 8), "", frameGUI.GetStyle ("InstructionsTwo"));
				if (GUI.Button (new Rect (Screen.width - Screen.width / 8, Screen.height - Screen.height / 6, Screen.width / 8, Screen.height / 6), "", frameGUI.GetStyle ("Backward"))) {
						playButtonSound ();
						instruct = true;
						instruct3 = false;
				}
				GUI.EndGroup ();
		}

		/// <summary>
		/// Same layout as instructTwo with the InstructionsThree image; Backward clears instruct4.
		/// </summary>
		void instructFour ()
		{
				
				GUI.BeginGroup (new Rect (0, 0, Screen.width, Screen.height), frameGUI.GetStyle ("InstructionsWindow"));
				GUI.Box (new Rect (Screen.width / 12, Screen.height / 6.5f, 10 * Screen.width / 12, 6 * Screen.height / 8), "", frameGUI.GetStyle ("InstructionsThree"));
				if (GUI.Button (new Rect (Screen.width - Screen.width / 8, Screen.height - Screen.height / 6, Screen.width / 8, Screen.height / 6), "", frameGUI.GetStyle ("Backward"))) {
						playButtonSound ();
						instruct = true;
						instruct4 = false;
				}
				GUI.EndGroup ();
		}

		/// <summary>
		/// Advances one frame every 0.2 seconds and wraps from 7 to 2: after 7 the increment gives
		/// 8, which is reset to 2.
		/// </summary>
		private IEnumerator animateArrow ()
		{
				yield return new WaitForSeconds (0.2f);
				arrowCount++;
		
				if (arrowCount == 8) {
						arrowCount = 2;
				}
				// Lets Update start the next step.
				changeArrow = true;
		}

		/// <summary>
		/// Steps through 1 to 4 every 0.25 seconds, wrapping from 4 to 1 through the reset at 5.
		/// </summary>
		private IEnumerator animateTarget ()
		{
				yield return new WaitForSeconds (0.25f);
				targetCount++;
		
				if (targetCount == 5) {
						targetCount = 1;
				}
				changeTarget = true;
		}
}
