/*
 * Loads numbered ambient clips from Resources into shared static lists, then keeps two sources
 * (the built-in audio and one added here) playing a pair of clips. Each pair is chosen by the
 * current list pair and an index sequence. reGenSequence derives that sequence from coordinates
 * and picks the list pair and a transmission clip, and playRadio starts the transmission. Update
 * fades the ambient pair toward a target gated by the static volume, drops it to a third while a
 * transmission plays, and mirrors volume and pitch onto the second source. sequenceMusic and the
 * chosen lists must be non-empty before Update picks clips, since it indexes modulo their counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ambienSound : MonoBehaviour {

	//sons des planetes 
	public static List<AudioClip> planetMusics1 = new List<AudioClip>();
	/// <summary>
	/// Being static, these lists outlive this component, and each run of Start appends to them
	/// again.
	/// </summary>
	public static List<AudioClip> planetMusics2 = new List<AudioClip>();
	public static List<AudioClip> planetMusics3 = new List<AudioClip>();
	public static List<AudioClip> planetMusics4 = new List<AudioClip>();
	public static List<AudioClip> planetMusics5 = new List<AudioClip>();
	public static List<AudioClip> planetMusics6 = new List<AudioClip>();
	public static List<AudioClip> planetMusics7 = new List<AudioClip>();
	public static List<AudioClip> planetMusics8 = new List<AudioClip>();
	public static List<AudioClip> spaceMusics = new List<AudioClip>();
	public static List<AudioClip> spaceMusics2 = new List<AudioClip>();
	public static List<AudioClip> transmissions = new List<AudioClip>();
	/// <summary>
	/// Digit indices filled by reGenSequence, cycled by indexSequence to pick clips.
	/// </summary>
	public static List<int> sequenceMusic = new List<int>();

	/// <summary>
	/// Shared fade gate: above zero the sounds fade in, and exactly zero fades them out and stops
	/// them.
	/// </summary>
	public static float volume = 0f;
	public static float pitch = 1f;
	private int indexSequence;
	public AudioSource sourceTransmissions;
	private float panTransmission;
	public AudioSource sourcePlanet2;
	private AudioClip mute;
	public float ambientVolume = 0.4f;
	public float spaceAmbientVolume = 1f;
	public float radioVolume = 0.5f;

	/// <summary>
	/// List pair selector, read only when a new pair of clips is chosen.
	/// </summary>
	public int currentList = 3;

	// Use this for initialization
	void Start () {
		sourceTransmissions = this.gameObject.AddComponent<AudioSource> ();
		sourceTransmissions.loop = false;
		sourceTransmissions.volume = 0f;
		sourceTransmissions.Stop ();

		sourcePlanet2 = this.gameObject.AddComponent<AudioSource> ();
		sourcePlanet2.loop = false;
		sourcePlanet2.volume = 0f;
		sourcePlanet2.Stop ();

		mute = Resources.Load("planetSounds/mute",typeof(AudioClip)) as AudioClip;

		// Loads "a (1)", "a (2)", and so on, until the first missing index; setting i to 51 ends
		// the loop, so each list holds at most 49 clips.
		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/a ("+i+")",typeof(AudioClip))!=null){
				planetMusics1.Add(Resources.Load("planetSounds/a ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}	
		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/b ("+i+")",typeof(AudioClip))!=null){
				planetMusics2.Add(Resources.Load("planetSounds/b ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/c ("+i+")",typeof(AudioClip))!=null){
				planetMusics3.Add(Resources.Load("planetSounds/c ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/d ("+i+")",typeof(AudioClip))!=null){
				planetMusics4.Add(Resources.Load("planetSounds/d ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/e ("+i+")",typeof(AudioClip))!=null){
				planetMusics5.Add(Resources.Load("planetSounds/e ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/f ("+i+")",typeof(AudioClip))!=null){
				planetMusics6.Add(Resources.Load("planetSounds/f ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/i ("+i+")",typeof(AudioClip))!=null){
				planetMusics7.Add(Resources.Load("planetSounds/i ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/j ("+i+")",typeof(AudioClip))!=null){
				planetMusics8.Add(Resources.Load("planetSounds/j ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/space ("+i+")",typeof(AudioClip))!=null){
				spaceMusics.Add(Resources.Load("planetSounds/space ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/altSpace ("+i+")",typeof(AudioClip))!=null){
				spaceMusics2.Add(Resources.Load("planetSounds/altSpace ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}

		for(int i=1;i<50;i++){
			if(Resources.Load("planetSounds/transmission ("+i+")",typeof(AudioClip))!=null){
				transmissions.Add(Resources.Load("planetSounds/transmission ("+i+")",typeof(AudioClip)) as AudioClip);
			}else{
				i=51;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// A new pair starts only when both sources have finished. The index is incremented before
		// use, so after a reset the first pick reads entry 1. Example: sequenceMusic [4,7] and 5
		// clips in the list give entry 7, and 7 % 5 = 2.
		if(!audio.isPlaying && !sourcePlanet2.isPlaying){
			indexSequence++;


			// Pairs by value: 0 gives lists 3 and 4, 1 gives 1 and 2, 2 gives 2 and 3, 3 gives 1
			// and 4, 4 gives 5 and 6, 5 gives 7 and 8, and 6 gives the two space lists; any other
			// value replays the previous clips.
			if(currentList == 1){
				audio.clip = planetMusics1[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics1.Count];
				sourcePlanet2.clip = planetMusics2[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics2.Count];
			}else if(currentList == 2){
				audio.clip = planetMusics2[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics2.Count];
				sourcePlanet2.clip = planetMusics3[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics3.Count];
			}else if(currentList == 0){
				audio.clip = planetMusics3[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics3.Count];
				sourcePlanet2.clip = planetMusics4[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics4.Count];
			}else if(currentList == 3){
				audio.clip = planetMusics1[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics1.Count];
				sourcePlanet2.clip = planetMusics4[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics4.Count];
			}else if(currentList == 4){
				audio.clip = planetMusics5[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics5.Count];
				sourcePlanet2.clip = planetMusics6[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics6.Count];
			}else if(currentList == 5){
				audio.clip = planetMusics7[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics7.Count];
				sourcePlanet2.clip = planetMusics8[sequenceMusic[indexSequence%sequenceMusic.Count]%planetMusics8.Count];
			}else if(currentList == 6){
				audio.clip = spaceMusics[sequenceMusic[indexSequence%sequenceMusic.Count]%spaceMusics.Count];
				sourcePlanet2.clip = spaceMusics2[sequenceMusic[indexSequence%sequenceMusic.Count]%spaceMusics2.Count];
			}
		
			audio.Play();
			sourcePlanet2.Play();
		}


		// Each step is deltaTime times the target, so a full fade lasts about one second whatever
		// the target, and it may overshoot by one frame's step. Fading out to zero stops the clip
		// and resets indexSequence, so the sequence restarts. The planet uses the shared pitch,
		// while space forces pitch 1.
		if(!sourceTransmissions.isPlaying){

			if(planetGen.isPlanet){
				if(volume>0 && audio.volume<ambientVolume){
					audio.volume+=Time.deltaTime*ambientVolume;
				}else if(volume==0 && audio.volume>0){
					audio.volume-=Time.deltaTime*ambientVolume;
					if(audio.volume<=0){
						audio.Stop();
						indexSequence = 0;
					}
				}
				if(audio.pitch!=pitch){
					audio.pitch=pitch;
				}
			}else{
				if(volume>0 && audio.volume<spaceAmbientVolume){
					audio.volume+=Time.deltaTime*spaceAmbientVolume;
				}else if(volume==0 && audio.volume>0){
					audio.volume-=Time.deltaTime*spaceAmbientVolume;
					if(audio.volume<=0){
						audio.Stop();
						indexSequence = 0;
					}
				}
				if(audio.pitch!=1){
					audio.pitch=1;
				}
			}
			
		}else{

			if(planetGen.isPlanet){
				// While a transmission plays, the target is a third of normal, with a dead band of
				// one frame's step either side to stop oscillation. Example: ambientVolume 0.4 at
				// 60 fps gives a target of about 0.133 and settles between about 0.127 and 0.140.
				if(volume>0 && audio.volume<ambientVolume/3-Time.deltaTime*ambientVolume){
					audio.volume+=Time.deltaTime*ambientVolume;
				}else if(volume>0 && audio.volume>ambientVolume/3+Time.deltaTime*ambientVolume){
					audio.volume-=Time.deltaTime*ambientVolume;
				}else if(volume==0 && audio.volume>0){
					audio.volume-=Time.deltaTime*ambientVolume;
					if(audio.volume<=0){
						audio.Stop();
						indexSequence = 0;
					}
				}
				if(audio.pitch!=pitch){
					audio.pitch=pitch;
				}
			}else{
				if(volume>0 && audio.volume<spaceAmbientVolume/3-Time.deltaTime*spaceAmbientVolume){
					audio.volume+=Time.deltaTime*spaceAmbientVolume;
				}else if(volume>0 && audio.volume>spaceAmbientVolume/3+Time.deltaTime*spaceAmbientVolume){
					audio.volume-=Time.deltaTime*spaceAmbientVolume;
				}else if(volume==0 && audio.volume>0){
					audio.volume-=Time.deltaTime*spaceAmbientVolume;
					if(audio.volume<=0){
						audio.Stop();
						indexSequence = 0;
					}	
				}
				if(audio.pitch!=1){
					audio.pitch=1;
				}
			}
		
		}

		// The radio fades independently of whether it is playing, and reaching zero stops the
		// transmission.
		if(volume>0 && sourceTransmissions.volume<radioVolume){
			sourceTransmissions.volume+=Time.deltaTime*radioVolume;
		}else if(volume==0 && sourceTransmissions.volume>0){
			sourceTransmissions.volume-=Time.deltaTime*radioVolume;
			if(sourceTransmissions.volume<=0){
				sourceTransmissions.Stop();
			}
		}

		if(sourceTransmissions.isPlaying){
			// The phase advances at a random rate of 0.5 to 3 per second. Cubing the sine keeps
			// pan within ±0.15 and makes it linger near the centre.
			panTransmission+=Random.Range(0.5f,3f)*Time.deltaTime;
			sourceTransmissions.pan = 0.15f*Mathf.Pow((Mathf.Sin(panTransmission)),3);
		}


		// Only audio is faded above, so copying here keeps the pair in step.
		sourcePlanet2.volume = audio.volume;
		sourcePlanet2.pitch = audio.pitch;
	}

	/// <summary>
	/// Stopping both sources makes the next Update choose new clips with the new list pair.
	/// </summary>
	public void reGenSequence(int listInt,Vector3 coord,Vector3 inicoord){
		audio.Stop ();
		sourcePlanet2.Stop ();

		sequenceMusic.Clear ();
		int recup = 0;
		int[] sequencetempo = new int[6];
		// Casting truncates, so x = 47.3 gives 4 and 7; a negative coordinate gives the digits of
		// its size, as a negative entry would make the later list index negative.
		sequencetempo [0] = (int)(Mathf.Abs(coord.x) / 10f);
		sequencetempo [1] = (int)(Mathf.Abs(coord.x) % 10f);
		sequencetempo [2] = (int)(coord.y / 10f);
		sequencetempo [3] = (int)(coord.y % 10f);
		sequencetempo [4] = (int)(coord.z / 10f);
		sequencetempo [5] = (int)(coord.z % 10f);
		// Only entries 0 and 1, the tens and units of |x|, enter the sequence.
		for (int i = 0; i<2; i++){
			bool test = false;
			recup = sequencetempo[i];
			// Bumps the value until it matches no existing entry. Example: x = 44 gives 4 then 4,
			// and the second is raised to 5, giving [4,5].
			while(!test){
				test = true;
				if(sequenceMusic.Count>0){
					for(int j=0;j<sequenceMusic.Count;j++){
						if(recup == sequenceMusic[j]){
							test=false;
							recup++;
						}
					}
				}
			}
			sequenceMusic.Add(recup);
		}

		currentList = listInt;

		string recupLog = "";
		for(int j=0;j<sequenceMusic.Count;j++){
			recupLog+= sequenceMusic[j];
		}
		Debug.Log ("soundtrack : "+recupLog);

		Debug.Log (Mathf.Floor((coord.x+coord.z-coord.y+planetGen.seed))%3);

		// The remainder of a negative value is negative in C#, so both signs of nonzero pick a
		// transmission. Example: x=10, y=3, z=5 and seed 0 give 12 % 3 = 0, so mute. Otherwise the
		// index is the truncated squared magnitude modulo the count, for example 134 % 4 = 2.
		if(Mathf.Floor((coord.x+coord.z-coord.y+planetGen.seed))%3!=0){
			sourceTransmissions.clip =  transmissions[(int)coord.sqrMagnitude%transmissions.Count];
		}else{
			sourceTransmissions.clip =  mute;
		}

	}

	/// <summary>
	/// Plays whichever clip reGenSequence set, a transmission or mute; it is heard only once the
	/// shared volume lets Update fade it in.
	/// </summary>
	public void playRadio(){
		sourceTransmissions.Play ();
	}
}
