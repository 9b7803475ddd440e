/*
 * Runs the ship's typed command line together with the player's age and fuel. Update appends
 * letters from getKeyIndex one frame after their key and handles Space, Escape and Enter. On Enter
 * it runs a command chosen by where the player is: on board (warp, solar, disembark, radio) or
 * disembarked (stay, leave, or the current scenery's interaction word). Static flags carry modes
 * between components: typeMode toggles the prompt, warpCoord marks a warp, entryLog hands input to
 * typeLog, and hideAllTexts is raised by solar and leave and cleared by displayText.
 */
using UnityEngine;
using System.Collections;

public class typing : MonoBehaviour {

	/// <summary>
	/// Raised by one for each solar and stay command; once past ageDeath, Update triggers the death
	/// animation every frame.
	/// </summary>
	public float age;
	public float ageDeath = 50;
	
	/// <summary>
	/// Set to maxFuel in Start; solar is the only command here that changes it, adding one unit.
	/// </summary>
	public float fuel;
	public float maxFuel = 50;

	public Transform shipMove;
	public Transform shipVisu;
	/// <summary>
	/// Its Animator receives every scene transition trigger set in this component.
	/// </summary>
	public Transform blackStuff;
	
	public float timeBlink = 0.5f;
	public string currentText = string.Empty;
	
	private bool isPressed;
	public bool canType=true;
	
	private TextMesh textmesh ;
	public string currentLetter;
	public float timerCantTypeAfterMistake = 1;
	/// <summary>
	/// Counts up during the lockout; displayText sets it to -3 so its message stays up three
	/// seconds longer.
	/// </summary>
	public float timerCantType;												


	public static bool warpCoord;					// controls warp when typing if true
	public Transform warpText1;						// warp text in the ship
	private bool isAlphaNum;						// check if the currentLetter is alphanumerical or not

	/// <summary>
	/// Age message chosen by solar or stay and shown later by displayText.
	/// </summary>
	public string tempText;

	/// <summary>
	/// When false, the prompt is hidden and only Space or Enter reopen it.
	/// </summary>
	public static bool typeMode;
	public static bool hideAllTexts = false;		// controls the screenshot thing

	/// <summary>
	/// Set by solar and stay; typeLog shows its prompt while this is true, and the ship commands
	/// are skipped.
	/// </summary>
	public static bool entryLog;

	/// <summary>
	/// Numbers the screenshot files in order.
	/// </summary>
	private int indexScreens = 0;

	public Transform noFuelText;

	public Transform textFuel;

	void Start () {
		fuel = maxFuel;

		textmesh = GetComponent<TextMesh> ();

		// warp text in the ship that appears after writing warp
		textmesh.text = string.Empty;
		warpText1.GetComponent<MeshRenderer>().enabled = false;

		// put type mode on true
		typeMode = true;

		// make sure you don't see the "no more fuel red text"
		noFuelText.renderer.enabled = false;

	}

	/// <summary>
	/// Waits for the end of the frame so the capture holds the fully rendered frame, then saves it
	/// at twice the screen resolution as screen0.png, screen1.png and so on.
	/// </summary>
	IEnumerator screenshot()
	{
		yield return new WaitForEndOfFrame();

		Application.CaptureScreenshot("screen"+indexScreens+".png",2);
		indexScreens++;
	}

	// Update is called once per frame
	void Update () {
		// F12 works in every mode.
		if (Input.GetKeyDown (KeyCode.F12)) StartCoroutine (screenshot ());

		if (typeMode) {
			if (canType) {
					
					// if a key has been pressed, create the corresponding letters
					if (isPressed) {
						if (currentLetter == "backspace" && currentText.Length > 0) {
							currentText = currentText.Remove (currentText.Length - 1);
							currentLetter = null;
						} else if (currentLetter != null && currentLetter != "backspace") {
							// Unlike typeLog, there is no line limit here.
							currentText += currentLetter;	
							currentLetter = null;

						}
						isPressed = false;
					}
			
				
					// When a key is pressed,change all the indexes
					if (Input.anyKeyDown) {
						isPressed = true;
						getKeyIndex ();
					}
			
					
			
					// Add a little line to the end of the word
						if (Time.timeSinceLevelLoad % timeBlink > timeBlink * 0.5f) {
							textmesh.text = currentText + "_";
						} else if (Time.timeSinceLevelLoad % timeBlink < timeBlink * 0.5f)
						{
							textmesh.text = currentText + "<color=#ffffff00>_</color>";
						}
		
					// space (stop entry) : it should only happen when it's the ships computer, not when space is used to stop entry
		
				if (Input.GetKeyDown (KeyCode.Space) && !warpCoord && planetGen.isPlanet && !warpFov.disembarked) {
						typeMode = false;
						isPressed = false;

			// delete the written text
				} else if (Input.GetKeyDown (KeyCode.Escape) && !warpCoord && planetGen.isPlanet && !warpFov.disembarked) {
						typeMode = false;
						currentText = string.Empty; 
						textmesh.text = string.Empty;
			
						isPressed = false;
				}
					
					// there are 2 ways to check if the return button is pressed

					if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
						// Drops the key press that anyKeyDown recorded for Enter this frame.
						isPressed = false;
			
					// to control warp and time to the other planet if on the ship
										
						if (!warpCoord && planetGen.isPlanet && !warpFov.disembarked && currentText == string.Empty) {
							typeMode = false;
						}
					
					
			// if still on the ship, you can write the ship's commands
						else if (!warpFov.disembarked && !entryLog) {
							if (currentText == "warp") {
								// Warp needs the engines on (hovering) and fuel left. It ends type
								// mode and sets warpCoord; while warpCoord is set, neither the
								// lockout branch nor Space or Enter reopens typing here.
								if (shipMovement.hovering && fuel > 0) {
										// reset all values
										textmesh.text = string.Empty;
										currentText = string.Empty;
										typeMode = false;
										warpCoord = true;
										warpText1.GetComponent<MeshRenderer>().enabled = true;
									canType = false;
								} else if (fuel <= 0) {
									// With no fuel, the red warning shows and the usual lockout
									// starts.
									noFuelText.renderer.enabled = true;
									textmesh.text = string.Empty;
									canType = false;
									timerCantType = 0;

								} else {
									textmesh.text = "*_error:_engines_off";
									canType = false;
									timerCantType = 0;

								}
							} else if (currentText == "solar" && fuel <= 0) {

									// Solar only works with an empty tank: it adds one fuel unit
									// and one year, then picks the age message. Example with
									// ageDeath 50: under 16.67 is young, under 33.33 prime, under
									// 45 old and under 50 dying; otherwise the death trigger
									// replaces the solar one.
									hideAllTexts = true;
									fuel++;
									age++;
								if (age < ageDeath/3) {
									tempText = "You are young.";
									blackStuff.GetComponent<Animator>().SetTrigger("solar");
								} else if (age < 2*ageDeath/3) {
									tempText = "You are in your prime.";
									blackStuff.GetComponent<Animator>().SetTrigger("solar");
								} else if (age < ageDeath - ageDeath/10) {
									tempText = "You are getting old.";
									blackStuff.GetComponent<Animator>().SetTrigger("solar");
								} else if (age < ageDeath) {
									tempText = "You are dying.";
									blackStuff.GetComponent<Animator>().SetTrigger("solar");
								}
								else {
									blackStuff.GetComponent<Animator>().SetTrigger("death");
								}

									// Hands input to typeLog and locks this prompt.
									entryLog = true;
									canType = false;
									textmesh.text = string.Empty;
									currentText = string.Empty;
									timerCantType = 0;

								textFuel.GetComponent<TextMesh>().text = string.Empty;
								// The gauge is ten characters: 10 - n dots followed by n bars,
								// where n = CeilToInt(fuel / maxFuel * 10). Example with fuel 1 of
								// 50: 0.2 rounds up to 1, giving nine dots and then one bar.
								for (int i = Mathf.CeilToInt(fuel/maxFuel*10); i< 10; i++)
								{
									textFuel.GetComponent<TextMesh>().text += ".";
								}
								for (int i = Mathf.CeilToInt(fuel/maxFuel*10); i> 0; i--)
								{
									textFuel.GetComponent<TextMesh>().text += "I";
								}

							textFuel.GetComponent<TextMesh>().text += "  fuel";

							} 
							else if (currentText == "disembark" && planetGen.isPlanet) {
								// store outside of spaceship
								// disembark here
								// if in ship

								if (shipMovement.hovering) {
									// Disembarking is refused while the engines are on.
									textmesh.text = "*_error:_engines_on";
									canType = false;
									timerCantType = 0;
									
								} else {
									
									// Looks for colliders within the ship's sphere collider radius
									// around shipVisu; if several are tagged scenery, the last one
									// found is kept.
									Collider[] scenery = Physics.OverlapSphere (shipVisu.position, shipVisu.GetComponent<SphereCollider> ().radius);
									
									foreach (Collider col in scenery) {
										if (col.tag == "scenery") {
											warpFov.currentScenery = col.gameObject;
										}
									}

								blackStuff.GetComponent<Animator> ().SetTrigger ("closeToScenery");
									textmesh.text = string.Empty;
									currentText = string.Empty;
								}
							}  else if (currentText == "radio")
							{
								// Plays the radio through the ambienSound on the main camera, then
								// clears the line.
								Camera.main.GetComponent<ambienSound> ().playRadio();
								textmesh.text = string.Empty;
								currentText = string.Empty;
							}
							else {
								// Also reached by solar while fuel remains and by disembark away
								// from a planet.
								textmesh.text = "*_command_unknown";
								canType = false;
								timerCantType = 0;
							}
						} else if (!entryLog) {
							// Disembarked commands, which also require no pending log entry.
							if (currentText == "stay") {
								

					
									// Same age bands as solar, but every band fires "close", so
									// death here only comes from the age check at the end of
									// Update.
									age++;
								if (age < ageDeath/3) {
									tempText = "You are young.";
									blackStuff.GetComponent<Animator>().SetTrigger("close");
								} else if (age < 2*ageDeath/3) {
									tempText = "You are in your prime.";
									blackStuff.GetComponent<Animator>().SetTrigger("close");
								} else if (age < ageDeath - ageDeath/10) {
									tempText = "You are getting old.";
									blackStuff.GetComponent<Animator>().SetTrigger("close");
								} else if (age < ageDeath) {
									tempText = "You are dying.";
									blackStuff.GetComponent<Animator>().SetTrigger("close");
								}
								else {
									blackStuff.GetComponent<Animator>().SetTrigger("close");
								}

									entryLog = true;
									canType = false;
									textmesh.text = string.Empty;
									currentText = string.Empty;
									timerCantType = 0;
							} else if (currentText == "leave") {
								// Leave returns through the closeToScenery animation with texts
								// hidden and the prompt closed.
								hideAllTexts = true;

								blackStuff.GetComponent<Animator>().SetTrigger("closeToScenery");
								
								textmesh.text = string.Empty;
								currentText = string.Empty;
								typeMode = false;

							} 

							else if (warpFov.currentScenery!=null && warpFov.currentScenery.transform.parent.GetComponent<scenery>().interaction!=null && currentText == warpFov.currentScenery.transform.parent.GetComponent<scenery>().interaction) {

								// Matched against the interaction word of the scenery component on
								// the current scenery's parent; the null checks keep a missing
								// scenery or word from matching.
								textmesh.text = string.Empty;
								currentText = string.Empty;

								blackStuff.GetComponent<Animator>().SetTrigger("closeToSceneryInteraction");
							}

							else {
								textmesh.text = "*_command_unknown";
								canType = false;
								timerCantType = 0;
							}
						}

					
					}
					
					
				} else {
					// While warpCoord is true this branch does nothing, so canType stays false.
					if (warpCoord==false) {
					// Any key ends the lockout and becomes the first letter on the next frame;
					// otherwise the lockout ends after timerCantTypeAfterMistake seconds.
					if (Input.anyKeyDown) {
						currentText = string.Empty;
						textmesh.text = string.Empty;


							getKeyIndex ();
							isPressed = true;
							canType = true;

					} else {
						timerCantType += Time.deltaTime;
						if (timerCantType >= timerCantTypeAfterMistake) {
							canType = true;
							textmesh.text = string.Empty;
							currentText = string.Empty;

						}

					}

					}
				}
						
		} else {


			if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || (Input.GetKeyDown (KeyCode.KeypadEnter))) {
				if (warpCoord == false) {
					// Reopening is blocked during a warp.
					typeMode = true;
				canType = true;
				}

			}

			// Keeps the mesh empty while the prompt is closed.
			if (textmesh.text != string.Empty) {
				textmesh.text = string.Empty;
			}
			
		}

		// check if the player is dead
		
		if (age > ageDeath) {
			// Runs only when age is strictly greater than ageDeath, unlike the solar bands, which
			// send death at ageDeath itself. Once true, this repeats every frame and sets the
			// static ambienSound.volume to 0.
			blackStuff.GetComponent<Animator>().SetTrigger("death");
			ambienSound.volume = 0;
		}
	}

	public void displayText()
	{
		// Shows the saved age message and locks typing. With timerCantType at -3 and a one-second
		// lockout, the text stays for four seconds unless a key is pressed; tempText is then
		// cleared.
		hideAllTexts = false;
		textmesh.text = tempText;
		canType = false;
		timerCantType = -3f;
		tempText = string.Empty;

		Debug.Log ("displayText");
	}

	// 97-122 = a-z
	// 106 = J
	 
	private void getKeyIndex ()
	{
		// Same mapping as in typeLog but without Space and punctuation, so those keys add nothing;
		// Backspace gives the delete token.
		if (Input.GetKeyDown ("a")) {
			currentLetter = "a";
		} else if (Input.GetKeyDown ("b")) {
			currentLetter = "b";
		} else if (Input.GetKeyDown ("c")) {
			currentLetter = "c";
		}else if (Input.GetKeyDown ("d")) {
			currentLetter = "d";
		}else if (Input.GetKeyDown ("e")) {
			currentLetter = "e";
		}else if (Input.GetKeyDown ("f")) {
			currentLetter = "f";
		}else if (Input.GetKeyDown ("g")) {
			currentLetter = "g";
		}else if (Input.GetKeyDown ("h")) {
			currentLetter = "h";
		}else if (Input.GetKeyDown ("i")) {
			currentLetter = "i";
		}else if (Input.GetKeyDown ("j")) {
			currentLetter = "j";
		}else if (Input.GetKeyDown ("k")) {
			currentLetter = "k";
		}else if (Input.GetKeyDown ("l")) {
			currentLetter = "l";
		}else if (Input.GetKeyDown ("m")) {
			currentLetter = "m";
		}else if (Input.GetKeyDown ("n")) {
			currentLetter = "n";
		}else if (Input.GetKeyDown ("o")) {
			currentLetter = "o";
		}else if (Input.GetKeyDown ("p")) {
			currentLetter = "p";
		}else if (Input.GetKeyDown ("q")) {
			currentLetter = "q";
		}else if (Input.GetKeyDown ("r")) {
			currentLetter = "r";
		}else if (Input.GetKeyDown ("s")) {
			currentLetter = "s";
		}else if (Input.GetKeyDown ("t")) {
			currentLetter = "t";
		}else if (Input.GetKeyDown ("u")) {
			currentLetter = "u";
		}else if (Input.GetKeyDown ("v")) {
			currentLetter = "v";
		}else if (Input.GetKeyDown ("w")) {
			currentLetter = "w";
		}else if (Input.GetKeyDown ("x")) {
			currentLetter = "x";
		}else if (Input.GetKeyDown ("y")) {
			currentLetter = "y";
		}else if (Input.GetKeyDown ("z")) {
			currentLetter = "z";
		}else if (Input.GetKeyDown (KeyCode.Keypad0)) {
			currentLetter = "0";
		}else if (Input.GetKeyDown (KeyCode.Alpha0)) {
			currentLetter = "0";
		}else if (Input.GetKeyDown (KeyCode.Keypad1)) {
			currentLetter = "1";
		}else if (Input.GetKeyDown (KeyCode.Alpha1)) {
			currentLetter = "1";
		}else if (Input.GetKeyDown (KeyCode.Keypad2)) {
			currentLetter = "2";
		}else if (Input.GetKeyDown (KeyCode.Alpha2)) {
			currentLetter = "2";
		}else if (Input.GetKeyDown (KeyCode.Keypad3)) {
			currentLetter = "3";
		}else if (Input.GetKeyDown (KeyCode.Alpha3)) {
			currentLetter = "3";
		}else if (Input.GetKeyDown (KeyCode.Keypad4)) {
			currentLetter = "4";
		}else if (Input.GetKeyDown (KeyCode.Alpha4)) {
			currentLetter = "4";
		}else if (Input.GetKeyDown (KeyCode.Keypad5)) {
			currentLetter = "5";
		}else if (Input.GetKeyDown (KeyCode.Alpha5)) {
			currentLetter = "5";
		}else if (Input.GetKeyDown (KeyCode.Keypad6)) {
			currentLetter = "6";
		}else if (Input.GetKeyDown (KeyCode.Alpha6)) {
			currentLetter = "6";
		}else if (Input.GetKeyDown (KeyCode.Keypad7)) {
			currentLetter = "7";
		}else if (Input.GetKeyDown (KeyCode.Alpha7)) {
			currentLetter = "7";
		}else if (Input.GetKeyDown (KeyCode.Keypad8)) {
			currentLetter = "8";
		}else if (Input.GetKeyDown (KeyCode.Alpha8)) {
			currentLetter = "8";
		}else if (Input.GetKeyDown (KeyCode.Keypad9)) {
			currentLetter = "9";
		}else if (Input.GetKeyDown (KeyCode.Alpha9)) {
			currentLetter = "9";
		}else if (Input.GetKeyDown (KeyCode.Backspace)) {
			currentLetter = "backspace";
		} 
	}
}
