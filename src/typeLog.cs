/*
 * Runs a second typed prompt that appears while typing.entryLog is set: the player first answers
 * yes or no, and on yes types a log entry that is word-wrapped to fit the mesh and saved into the
 * last item of the shared logEntries list. Update polls the keyboard each frame, and getKeyIndex
 * turns the pressed key into a letter that is appended one frame later. formatText both lays out
 * the text and sets nbLines, which Update reads to stop adding letters once the block is full.
 * Finishing either answer hides the prompt, clears the typing component on the main camera, and
 * then enables the death camera or triggers the "open" animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class typeLog : MonoBehaviour {

	/// <summary>
	/// Cached in Start; Update shows or hides it to follow typing.entryLog.
	/// </summary>
	MeshRenderer thisrenderer;

	/// <summary>
	/// Its Animator receives the "open" trigger when the player leaves the log prompt while still
	/// alive.
	/// </summary>
	public Transform blackStuff;
	/// <summary>
	/// Its renderer is hidden once the yes/no question is answered.
	/// </summary>
	public Transform wannaWrite;
	
	/// <summary>
	/// Length in seconds of one cursor blink cycle; the cursor is visible during the second half of
	/// each cycle.
	/// </summary>
	public float timeBlink = 0.5f;
	/// <summary>
	/// Raw typed text; the mesh shows a formatted copy of it plus the cursor.
	/// </summary>
	string currentText = string.Empty;
	
	/// <summary>
	/// Set by a key press and consumed at the top of the next frame, so a letter appears one frame
	/// after its key.
	/// </summary>
	private bool isPressed;
	/// <summary>
	/// False during the lockout after an unknown answer.
	/// </summary>
	public bool canType=true;

	private TextMesh textmesh ;
	/// <summary>
	/// Letter from the last key press, or the "backspace" token; set back to null once applied.
	/// </summary>
	public string currentLetter;

	/// <summary>
	/// Seconds the lockout lasts when no key is pressed to end it.
	/// </summary>
	public float timerCantTypeAfterMistake = 1;

	/// <summary>
	/// Counts up from zero during the lockout.
	/// </summary>
	public float timerCantType;
	/// <summary>
	/// Either "askYesNo" or "writeLog"; decides what Enter does.
	/// </summary>
	public string currentState = "askYesNo";

	/// <summary>
	/// Static, so every instance shares the entries; a yes answer loads the newest entry whose
	/// coordinates equal planetGen.coordinates, and confirming a log writes into the last entry.
	/// </summary>
	public static List<logClass> logEntries = new List<logClass>();

	public int lineLength = 20;
	public int totalLength = 160;

	/// <summary>
	/// Maximum width in world units, measured with rotation removed, that formatText lets a line
	/// reach.
	/// </summary>
	public float lineWidth = 0.7f;
	/// <summary>
	/// Maximum number of lines; once formatText counts this many overflows, no further breaks are
	/// added and Update stops appending letters.
	/// </summary>
	public float nbOfLines = 5;

	/// <summary>
	/// Overflow count from the most recent formatText call.
	/// </summary>
	float nbLines;

	/// <summary>
	/// Wraps text by growing the current line one word at a time, writing it into the TextMesh and
	/// measuring the renderer bounds; when the line gets too wide, that word starts a new line. The
	/// mesh text is left holding the last measured line, so callers assign the result afterwards.
	/// Example with nbOfLines 5: overflows 1 to 4 insert a break, while the fifth and later ones
	/// append to the last line.
	/// </summary>
	string formatText(string textToFormat, TextMesh textObj, float desiredWidthOfMesh)
	{

		// Existing newlines are stripped first and empty words dropped, so text that was already
		// formatted, like a stored log, can be wrapped again without doubling breaks or spaces.
		string[] splits = textToFormat.Replace("\n", string.Empty).Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
		
		
		string temptext = string.Empty;
		string wordtoCheck = string.Empty;

		// Reset on each call, so nbLines reflects only this text.
		nbLines = 0;

		for (int wordIndex = 0; wordIndex < splits.Length; wordIndex++)
		{
			wordtoCheck += splits[wordIndex] + " ";
			textObj.text = wordtoCheck;

			var originalRotation = textObj.transform.rotation; //Store original rotation
			textObj.transform.rotation = Quaternion.identity;  //Temporally reset rotation for accurate width calculation
			
			float width = textObj.renderer.bounds.size.x;  //Calculate width
			
			textObj.transform.rotation = originalRotation; //Restore rotation
			
			if (width > desiredWidthOfMesh) //If too wide
			{
				nbLines++;		
				if (nbLines < nbOfLines) {
					// The new measured line begins with the overflowing word, since that word
					// moves down with the break.
					wordtoCheck = splits[wordIndex] + "  ";
					temptext = temptext + "\n " + splits[wordIndex] + " ";
				} else {
					// Past the line limit the word stays on the current line; wordtoCheck is not
					// reset, so each later word overflows again and raises nbLines.
					temptext = temptext + splits[wordIndex] + " ";
				}


			}
			else
			{
				temptext = temptext + splits[wordIndex] + " ";
			}
		}
		
		
		return temptext;
	}

	/// <summary>
	/// Greedy wrap by character count: each word joins the line unless the result would exceed
	/// lineLength, in which case the line is flushed first. Example with lineLength 10 and "aa bbb
	/// cccc": " aa bbb" is 7 characters, " aa bbb cccc" would be 12, so the result is "aa
	/// bbb\ncccc".
	/// </summary>
	private string ResolveTextSize(string input, int lineLength)
	{	
		// Split string into words			
		string[] words = input.Split(' ');
		
		string wrapped = string.Empty, line = string.Empty;
		
		foreach (string word in words)
		{
			
			string temp = line + " " + word;
			
			if (temp.Length > lineLength)
			{
				wrapped += line + "\n";
				line = word;
			}
			else
			{
				line = temp;				
			}
		}
		
		wrapped += line;
		
		// Drops the first character, which is the space added before the first word. An empty result
		// would make Substring throw.
		return wrapped.Substring(1, wrapped.Length - 1);
	}

	// Use this for initialization
	void Start () {
		thisrenderer = GetComponent<MeshRenderer>();
		// Hidden until Update sees typing.entryLog.
		thisrenderer.enabled = false;

		textmesh = GetComponent<TextMesh> ();
		textmesh.text = string.Empty;

		transform.GetComponent<MeshRenderer> ().enabled = false;
	} 

	void Awake()
	{
	}


	
	// Update is called once per frame
	void Update () {
		// typing sets this static flag after the solar or stay commands; while it is false, this
		// component only keeps itself hidden.
		if (typing.entryLog) {
			if (!thisrenderer.enabled)
			thisrenderer.enabled = true;

		
					if (canType) {
					
						// if a key has been pressed, create the corresponding letters
						if (isPressed) {
							if (currentLetter == "backspace" && currentText.Length >0) {
								currentText = currentText.Remove (currentText.Length - 1);
								currentLetter = null;
							} else if (currentLetter != null && currentLetter != "backspace") {
								// Letters are dropped once the last formatText call reached the
								// line limit; backspace still works.
								if (nbLines < nbOfLines)
								{
									currentText += currentLetter;	
								}
								currentLetter = null;
							}
							isPressed = false;
						}
			
		
						// When a key is pressed,change all the indexes
						if (Input.anyKeyDown) {
							// Recorded now and applied at the top of the next frame.
							isPressed = true;
							getKeyIndex ();
						}
			
					
			
					// Add a little line to the end of the word
						if (Time.timeSinceLevelLoad % timeBlink > timeBlink * 0.5f) {
							textmesh.text = formatText(currentText,textmesh,lineWidth) + "_";
						} else if (Time.timeSinceLevelLoad % timeBlink < timeBlink * 0.5f) {
							textmesh.text = formatText(currentText,textmesh,lineWidth) + "<color=#ffffff00>_</color>";
						}
			
						// Enter is also seen by anyKeyDown above; clearing isPressed here drops
						// that key press.
						if ((Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter))) {
							isPressed = false;
							if (currentState == "askYesNo") {
							
								if (currentText == "yes") {
									currentState = "writeLog";	
									wannaWrite.renderer.enabled = false;
									textmesh.text = string.Empty;
									currentText = string.Empty;

									// Walks from newest to oldest and loads the first entry for
									// the current coordinates; the last entry only counts if its
									// log is not empty. Setting i to -1 ends the loop after a
									// match.
									for (int i = logEntries.Count-1; i >=0; i--) {
										if (logEntries[i].coordinates == planetGen.coordinates)
											{
												if ((i == logEntries.Count - 1 && logEntries[i].log != string.Empty) || (i < logEntries.Count - 1)
												)				 
												{
													// The stored log is formatted again, which
													// formatText handles because it strips newlines
													// first.
													currentText = formatText (logEntries[i].log, textmesh, lineWidth);
													i=-1;
												}
											}
									}

								} else if (currentText == "no") {
									currentState = "nope";
									textmesh.text = string.Empty;
									currentText = string.Empty;
								
									wannaWrite.renderer.enabled = false;
									thisrenderer.enabled = false;

								// Clears the ship command line, so the player comes back to an
								// empty prompt.
								Camera.main.GetComponentInChildren<typing>().currentText = string.Empty;		
								Camera.main.GetComponentInChildren<typing>().currentLetter = string.Empty;	

									currentState = "askYesNo";

									// An age at or beyond ageDeath switches to the death camera
									// instead of reopening the view.
									if (Camera.main.GetComponentInChildren<typing> ().age >= Camera.main.GetComponentInChildren<typing> ().ageDeath) {
										GameObject.Find ("deathCam").GetComponent<Camera> ().enabled = true;
									} else {
										blackStuff.GetComponent<Animator> ().SetTrigger ("open");
									}

								} else if (currentText != string.Empty) {
									// Starts the lockout handled in the else branch of canType
									// below.
									textmesh.text = "*_command_unknown";
									canType = false;
									timerCantType = 0;

								}
							} else if (currentState == "writeLog") {
							// Writes into the last entry, so the list must hold at least one entry
							// when the log is confirmed.
							logEntries[logEntries.Count-1].log = formatText (currentText,textmesh,lineWidth);

							for (int i = 0; i < logEntries.Count; i++)
							{
								Debug.Log (i + "" + logEntries[i].coordinates + " - " + logEntries[i].log);
							}


								textmesh.text = string.Empty;
								currentText = string.Empty;

								wannaWrite.renderer.enabled = false;
								thisrenderer.enabled = false; 

							Camera.main.GetComponentInChildren<typing>().currentText = string.Empty;		
							Camera.main.GetComponentInChildren<typing>().currentLetter = string.Empty;	
								// Back to the question, so the next visit starts with yes or no
								// again.
								currentState = "askYesNo";

								if (Camera.main.GetComponentInChildren<typing> ().age >= Camera.main.GetComponentInChildren<typing> ().ageDeath) {
									GameObject.Find ("deathCam").GetComponent<Camera> ().enabled = true;
								} else {
								blackStuff.GetComponent<Animator> ().SetTrigger ("open");
								}

							}
					
						}
					
					
					} else {
						// Any key ends the lockout early, and that key becomes the first letter of
						// the new text on the next frame.
						if (Input.anyKeyDown) {
						currentText = string.Empty;
						textmesh.text = string.Empty;
									getKeyIndex ();
									isPressed = true;
									canType = true;
						} else {
							// Otherwise the lockout ends by itself after timerCantTypeAfterMistake
							// seconds of no input.
							timerCantType += Time.deltaTime;
							if (timerCantType >= timerCantTypeAfterMistake) {
								canType = true;
								textmesh.text = string.Empty;
								currentText = string.Empty;
							}
						}
					}
			
		} else {
		if (thisrenderer.enabled)
			thisrenderer.enabled = false;
		}
		
	}

	// 97-122 = a-z
	// 106 = J

	private void getKeyIndex ()
	{
		// Maps the key pressed this frame to a string, and the first match in this order wins.
		// Top-row and keypad digits give the same digit, Comma, Slash and Question give "?",
		// Semicolon and Period give ".", and Backspace gives the token Update treats as delete.
		// Unmapped keys leave currentLetter as it was.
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
		}else if (Input.GetKeyDown (KeyCode.Space)) {
			currentLetter = " ";
		}else if (Input.GetKeyDown (KeyCode.Question)||Input.GetKeyDown (KeyCode.Comma)||Input.GetKeyDown (KeyCode.Slash)) {
			currentLetter = "?";
		}else if (Input.GetKeyDown (KeyCode.Semicolon)||Input.GetKeyDown (KeyCode.Period)) {
			currentLetter = ".";
		}else if (Input.GetKeyDown (KeyCode.Backspace)) {
			currentLetter = "backspace";
		} 
	}
}
