/*
 * Records five seconds from the default microphone, then plays the recording back as a mono clip
 * at a raised random pitch. Meanwhile a clipped sprite shows a bar that fills during recording and
 * empties during playback. BeginRec drives the sequence: it hides and restores the record button,
 * sets the m_bMicUp and m_bMicDown flags that Update reads, and stops the MainManager audio while
 * recording.
 */
using UnityEngine;
using System.Collections;

public class AudioTest : MonoBehaviour {

	public GameObject Btn_Rec;
	public AudioClip recClip;
	public AudioClip playClip;
	public float Pitch;
	
	public tk2dClippedSprite micTimeClipped;
	
	private bool m_bMicUp = false;
	private bool m_bMicDown = false;
	private float m_fMicTime = 0;

	// Use this for initialization
	void Start () {
		DevToLog();
		CheckAudioSource();
		
	}
	
	void DevToLog()
	{
		string[] Mics = Microphone.devices;
		int minFreq;
		int maxFreq;
		
		foreach (string Mic in Mics)
		{
			Microphone.GetDeviceCaps(Mic, out minFreq, out maxFreq);
		}
		
	}
	
	void CheckAudioSource()	{
		if (audio == null) {
			gameObject.AddComponent<AudioSource>();
		}
	}
	
	private IEnumerator BeginRec()
	{
		MonoSingleton<MainManager>.inst.audio.Stop();
		// Null selects the default device, with no looping. Five seconds at 44100 Hz gives 220500
		// samples, the buffer size that BeginPlay reads.
		recClip = Microphone.Start(null , false, 5, 44100);

		Btn_Rec.SetActive(false);
		
		m_fMicTime = 0f;
		m_bMicUp = true;
		
		yield return new WaitForSeconds(5f);
		
		Microphone.End(null);
		
		micTimeClipped.ClipRect = new Rect(0,0,1,1);
		m_bMicUp = false;
		m_fMicTime = 0f;
		
		m_bMicDown = true;
		MonoSingleton<MainManager>.inst.audio.Play();
		MonoSingleton<MainManager>.inst.RandomAction();
						
		BeginPlay();
		
		yield return new WaitForSeconds(5f);
		
		micTimeClipped.ClipRect = new Rect(0,0,1,0);
		m_bMicDown = false;
		MonoSingleton<MainManager>.inst.ActionStop();
		Btn_Rec.SetActive(true);
		
	}
	
	void OnEnable()
	{
		Btn_Rec.SetActive(true);
		m_bMicUp = false;
		m_bMicDown = false;
		m_fMicTime = 0f;
		// Picked fresh on each enable, from 1.6 to 2.0, so playback always sounds higher than the
		// recording.
		Pitch = Random.Range(1.6f, 2.0f);
		
		micTimeClipped.ClipRect = new Rect(0,0,1,0);
		
	}
	
	void OnDisable()	
	{
		// Stopping a coroutine by name only affects coroutines that were started with the
		// string-name overload.
		StopCoroutine("BeginRec");
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bMicUp)
		{
			m_fMicTime += Time.deltaTime;
			// The bar height goes from 0 to 1 over five seconds. For example, after 2.5 s the
			// height is 0.5.
			micTimeClipped.ClipRect = new Rect(0,0,1, (m_fMicTime / 5f) );
		}
		if (m_bMicDown)
		{
			m_fMicTime += Time.deltaTime;
			micTimeClipped.ClipRect = new Rect(0,0,1, 1f - (m_fMicTime / 5f) );
		}
	}
	
	void BeginPlay()
	{
		// 5 s × 44100 Hz = 220500 samples, the same length as the recording.
		float[] data = new float[220500];
		recClip.GetData(data, 0);
		
		playClip = AudioClip.Create("test", data.Length, 1, 44100, false, false);
		audio.pitch = Pitch;
		
		playClip.SetData(data, 0);
		
		audio.PlayOneShot(playClip);
	}
	
	
}
