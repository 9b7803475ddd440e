/*
 * Runs the warp-coordinate prompt while this object's renderer is on. Keys are gathered into a
 * six-character entry shown in pairs, which is then checked as a number. A valid entry is split
 * into three two-digit coordinates. Enter commits them to planetGen, spends one fuel, redraws the
 * fuel gauge and starts the warp through warpFov.fovBoost and the ship animator, while Space
 * cancels. An invalid entry shows an error for a set delay and then closes. Closing by any route
 * hands control back to typing mode through the typing statics.
 */
using UnityEngine;

public class warpCoordPrompt : MonoBehaviour {
	private TextMesh textmesh;
	private MeshRenderer thisrenderer;
	/// <summary>
	/// Refreshed every frame while a valid entry is on screen, before Enter is pressed, so it can
	/// hold coordinates that were never committed.
	/// </summary>
	public static Vector3 nextCoord = Vector3.zero;
	/// <summary>
	/// True while keys are being collected; false once six characters are in and the result is
	/// being shown.
	/// </summary>
	public bool prompting = true;
	/// <summary>
	/// Set by a key press in one frame and consumed the next, since the press is read after the
	/// isPressed block in Update.
	/// </summary>
	private bool isPressed;
	/// <summary>
	/// Set by getKeyIndex to a one-character string or to "backspace"; stays null for keys it does
	/// not map.
	/// </summary>
	private string currentLetter;
	private string currentText = string.Empty;
		
	public Transform warpTextHelp;
	public Transform warpTextValidation;
	public Transform warpTextInvalid;
	public Transform warpTextAsk;
	public Transform textFuel;
	public Transform typingText;
	
	/// <summary>
	/// Holds the whole six-character entry parsed as one int, e.g. 120507.
	/// </summary>
	public int coordout;
	private int coordX;
	private int coordY;
	private int coordZ;
	private bool isAlphaNum;
	private bool isValid;
	/// <summary>
	/// Seconds the error message has been shown; compared against timerCantTypeAfterMistake, then
	/// reset to 0.
	/// </summary>
	private float timerCantType;
	public float timerCantTypeAfterMistake = 1.4f;
	
	public Transform spaceShipAnim;

	// Use this for initialization
	void Start () {
		textmesh = GetComponent<TextMesh>();
		thisrenderer = GetComponent<MeshRenderer>();
		// Hides the prompt and its helper texts; Update shows them as the state requires.
		textmesh.text = string.Empty;
		warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
		warpTextValidation.GetComponent<MeshRenderer>().enabled = false;
		warpTextInvalid.GetComponent<MeshRenderer>().enabled = false;
		warpTextAsk.GetComponent<MeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(thisrenderer.enabled) {
			warpTextAsk.GetComponent<MeshRenderer>().enabled = true;
			if(prompting) {
				warpTextHelp.GetComponent<MeshRenderer>().enabled = true;
				warpTextValidation.GetComponent<MeshRenderer>().enabled = false;

				if(isPressed) {
					if (currentLetter == "backspace" && currentText.Length > 0) {
						currentText = currentText.Remove(currentText.Length - 1);
						currentLetter = null;
						textmesh.text = string.Empty;
						// Text is rebuilt from scratch with a dot before the third and fifth
						// characters, so "1205" displays as "12·05".
						for(int n = 0 ; n < currentText.Length ; n++) {
							if(n == 2 || n == 4) {
								textmesh.text += "·"+currentText[n].ToString();
							}
							else {
								textmesh.text += currentText[n].ToString();
							}
						}
					}
					else if (currentLetter == "backspace" && currentText.Length == 0) {
						textmesh.text = string.Empty;
						currentText = string.Empty;
						currentLetter = null;
						warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
						warpTextValidation.GetComponent<MeshRenderer>().enabled = false;
						warpTextInvalid.GetComponent<MeshRenderer>().enabled = false;
						warpTextAsk.GetComponent<MeshRenderer>().enabled = false;
						GetComponent<MeshRenderer>().enabled = false;
						typing.warpCoord = false;
						typing.typeMode = true;
						prompting = true;
					}
					else if (currentLetter != null && currentLetter != "backspace") {
						currentText += currentLetter;
						currentLetter = null;
						textmesh.text = string.Empty;
						for(int n = 0 ; n < currentText.Length ; n++) {
							if(n == 2 || n == 4) {
								textmesh.text += "·"+currentText[n].ToString();
							}
							else {
								textmesh.text += currentText[n].ToString();
							}
						}
					}
					isPressed = false;

					// int.TryParse succeeds only when all six characters are digits; the prompt
					// stops collecting either way.
					if(currentText.Length >= 6) {
						prompting = false;
						isValid = int.TryParse(currentText, out coordout);
					}
				}

				if(Input.anyKeyDown) {
					isPressed = true;
					getKeyIndex();
				}
			}	
			else {
				// Discards a key caught in the frame the sixth character was processed, so it is
				// not applied to the next entry.
				if(isPressed) {
					isPressed = false;
				}
				if(isValid) {
					warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
					warpTextValidation.GetComponent<MeshRenderer>().enabled = true;
					// Splits the entry into pairs: "120507" gives X 12, Y 5, Z 7.
					int.TryParse(currentText.Substring(0, 2), out coordX);
					int.TryParse(currentText.Substring(2, 2), out coordY);
					int.TryParse(currentText.Substring(4, 2), out coordZ);
					nextCoord = new Vector3(coordX, coordY, coordZ);

					if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
						planetGen.coordinates = new Vector3(coordX, coordY, coordZ);

						textmesh.text = string.Empty;
						currentText = string.Empty;
						warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
						warpTextValidation.GetComponent<MeshRenderer>().enabled = false;
						warpTextInvalid.GetComponent<MeshRenderer>().enabled = false;
						warpTextAsk.GetComponent<MeshRenderer>().enabled = false;
						GetComponent<MeshRenderer>().enabled = false;
						ambienSound.volume = 0;
						// Starts the warp: fovBoost drives the camera sequence in warpFov, and the
						// animator trigger drives the ship.
						warpFov.fovBoost = true;
						typing.warpCoord = false;
						prompting = true;
						spaceShipAnim.GetComponent<Animator>().SetTrigger("prepaWarp");
						transform.parent.FindChild("typingText").GetComponent<typing>().fuel--;
						textFuel.GetComponent<TextMesh>().text = string.Empty;
						// The gauge is ten characters: empty slots as dots, then one bar per tenth
						// of fuel left, rounded up; a ratio of 0.7 gives "...IIIIIII  fuel".
						for(int n = Mathf.CeilToInt(typingText.GetComponent<typing>().fuel / typingText.GetComponent<typing>().maxFuel * 10) ; n < 10 ; n++) {
							textFuel.GetComponent<TextMesh>().text += ".";
						}
						for(int n = Mathf.CeilToInt(typingText.GetComponent<typing>().fuel / typingText.GetComponent<typing>().maxFuel * 10) ; n > 0 ; n--) {
							textFuel.GetComponent<TextMesh>().text += "I";
						}
						textFuel.GetComponent<TextMesh>().text += "  fuel";
					}
					else if(Input.GetKeyDown(KeyCode.Space)) {
						textmesh.text = string.Empty;
						currentText = string.Empty;
						currentLetter = null;
						warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
						warpTextValidation.GetComponent<MeshRenderer>().enabled = false;
						warpTextInvalid.GetComponent<MeshRenderer>().enabled = false;
						warpTextAsk.GetComponent<MeshRenderer>().enabled = false;
						GetComponent<MeshRenderer>().enabled = false;
						typing.warpCoord = false;
						typing.typeMode = true;
						prompting = true;
					}
				}
				else {
					// Invalid entry: the error stays up and input is ignored until the timer
					// passes timerCantTypeAfterMistake, 1.4 seconds by default.
					warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
					warpTextInvalid.GetComponent<MeshRenderer>().enabled = true;
					timerCantType += Time.deltaTime;
					if(timerCantType >= timerCantTypeAfterMistake) {
						timerCantType = 0;
						textmesh.text = string.Empty;
						currentText = string.Empty;
						warpTextHelp.GetComponent<MeshRenderer>().enabled = false;
						warpTextValidation.GetComponent<MeshRenderer>().enabled = false;
						warpTextInvalid.GetComponent<MeshRenderer>().enabled = false;
						warpTextAsk.GetComponent<MeshRenderer>().enabled = false;
						GetComponent<MeshRenderer>().enabled = false;
						typing.warpCoord = false;
						typing.typeMode = true;
						prompting = true;
					}
				}
			}
		}
		else {
			// While hidden, any leftover text is cleared so the prompt reopens empty.
			if(textmesh.text != string.Empty) {
				textmesh.text = string.Empty;
				currentText = string.Empty;
			}
		}
	}

	/// <summary>
	/// Maps the key pressed this frame to currentLetter, checking letters, then digits on keypad or
	/// top row, then backspace. The first match wins if several go down at once, and unmapped keys
	/// leave it unchanged.
	/// </summary>
	void getKeyIndex() {
		if(Input.GetKeyDown("a")) {currentLetter = "a";}
		else if(Input.GetKeyDown("b")) {currentLetter = "b";}
		else if(Input.GetKeyDown("c")) {currentLetter = "c";}
		else if(Input.GetKeyDown("d")) {currentLetter = "d";}
		else if(Input.GetKeyDown("e")) {currentLetter = "e";}
		else if(Input.GetKeyDown("f")) {currentLetter = "f";}
		else if(Input.GetKeyDown("g")) {currentLetter = "g";}
		else if(Input.GetKeyDown("h")) {currentLetter = "h";}
		else if(Input.GetKeyDown("i")) {currentLetter = "i";}
		else if(Input.GetKeyDown("j")) {currentLetter = "j";}
		else if(Input.GetKeyDown("k")) {currentLetter = "k";}
		else if(Input.GetKeyDown("l")) {currentLetter = "l";}
		else if(Input.GetKeyDown("m")) {currentLetter = "m";}
		else if(Input.GetKeyDown("n")) {currentLetter = "n";}
		else if(Input.GetKeyDown("o")) {currentLetter = "o";}
		else if(Input.GetKeyDown("p")) {currentLetter = "p";}
		else if(Input.GetKeyDown("q")) {currentLetter = "q";}
		else if(Input.GetKeyDown("r")) {currentLetter = "r";}
		else if(Input.GetKeyDown("s")) {currentLetter = "s";}
		else if(Input.GetKeyDown("t")) {currentLetter = "t";}
		else if(Input.GetKeyDown("u")) {currentLetter = "u";}
		else if(Input.GetKeyDown("v")) {currentLetter = "v";}
		else if(Input.GetKeyDown("w")) {currentLetter = "w";}
		else if(Input.GetKeyDown("x")) {currentLetter = "x";}
		else if(Input.GetKeyDown("y")) {currentLetter = "y";}
		else if(Input.GetKeyDown("z")) {currentLetter = "z";}
		else if(Input.GetKeyDown(KeyCode.Keypad0)) {currentLetter = "0";}
		else if(Input.GetKeyDown(KeyCode.Alpha0)) {currentLetter = "0";}
		else if(Input.GetKeyDown(KeyCode.Keypad1)) {currentLetter = "1";}
		else if(Input.GetKeyDown(KeyCode.Alpha1)) {currentLetter = "1";}
		else if(Input.GetKeyDown(KeyCode.Keypad2)) {currentLetter = "2";}
		else if(Input.GetKeyDown(KeyCode.Alpha2)) {currentLetter = "2";}
		else if(Input.GetKeyDown(KeyCode.Keypad3)) {currentLetter = "3";}
		else if(Input.GetKeyDown(KeyCode.Alpha3)) {currentLetter = "3";}
		else if(Input.GetKeyDown(KeyCode.Keypad4)) {currentLetter = "4";}
		else if(Input.GetKeyDown(KeyCode.Alpha4)) {currentLetter = "4";}
		else if(Input.GetKeyDown(KeyCode.Keypad5)) {currentLetter = "5";}
		else if(Input.GetKeyDown(KeyCode.Alpha5)) {currentLetter = "5";}
		else if(Input.GetKeyDown(KeyCode.Keypad6)) {currentLetter = "6";}
		else if(Input.GetKeyDown(KeyCode.Alpha6)) {currentLetter = "6";}
		else if(Input.GetKeyDown(KeyCode.Keypad7)) {currentLetter = "7";}
		else if(Input.GetKeyDown(KeyCode.Alpha7)) {currentLetter = "7";}
		else if(Input.GetKeyDown(KeyCode.Keypad8)) {currentLetter = "8";}
		else if(Input.GetKeyDown(KeyCode.Alpha8)) {currentLetter = "8";}
		else if(Input.GetKeyDown(KeyCode.Keypad9)) {currentLetter = "9";}
		else if(Input.GetKeyDown(KeyCode.Alpha9)) {currentLetter = "9";}
		else if(Input.GetKeyDown(KeyCode.Backspace)) {currentLetter = "backspace";}
	}
}
