// Stand-in for the Unity engine's media: audio clips and sources (which play nothing but report
// each sound and keep its timing), the microphone device, renderers, materials and particle
// emitters.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples, channels, frequency;
		float[] data;

		public float length { get { return samples / (float)frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		public bool GetData(float[] buffer, int offsetSamples)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				int j = offsetSamples + i;
				buffer[i] = data != null && j < data.Length ? data[j] : 0f;
			}
			return true;
		}

		public bool SetData(float[] buffer, int offsetSamples)
		{
			if (data == null) data = new float[samples * channels];
			Array.Copy(buffer, 0, data, offsetSamples, Math.Min(buffer.Length, data.Length - offsetSamples));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		float startedAt = -1f;

		// Follows the clip's length at this pitch, from when it was started.
		public bool isPlaying
		{
			get
			{
				if (clip == null || startedAt < 0 || Time.time < startedAt - 1e-4f || !gameObject.activeInHierarchy) return false;
				return loop || (Time.time - startedAt) * Math.Abs(pitch) < clip.length;
			}
		}

		public void Play()
		{
			startedAt = Time.time;
			Started(clip);
		}

		public void PlayDelayed(float delay)
		{
			startedAt = Time.time + delay;
			AudioClip c = clip;
			Host.After(delay, () => Started(c));
		}

		public void PlayOneShot(AudioClip oneShot) { Started(oneShot); }

		public void Stop() { startedAt = -1f; }

		public void Pause() { startedAt = -1f; }

		void Started(AudioClip c)
		{
			if (c == null) return;
			Host.Report("sound " + c.name + (pitch != 1f ? " pitch " + pitch.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : ""));
		}
	}

	// A device stand-in: it records the samples the host gives it, else silence.
	public static class Microphone
	{
		public static float[] source;
		public static int sourceFrequency = 44100;

		// The host names the microphones; null or "" starts the first, an unknown name none.
		public static string[] devices = { "Built-in Microphone" };

		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
		{
			minFreq = 0;
			maxFreq = 0;
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			if (!string.IsNullOrEmpty(deviceName) ? Array.IndexOf(devices, deviceName) < 0 : devices.Length == 0) return null;
			AudioClip clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
			float[] data = new float[clip.samples];
			for (int i = 0; source != null && i < data.Length; i++)
			{
				long j = (long)i * sourceFrequency / frequency;
				if (j < source.Length) data[i] = source[j];
			}
			clip.SetData(data, 0);
			return clip;
		}

		public static void End(string deviceName) { }
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
