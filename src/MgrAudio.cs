using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds by name. Each name has its own source, so playing it again restarts
/// it; MultPlay sounds share one source and may overlap each other.
/// </summary>
public class MgrAudio : MonoBehaviour {

	Dictionary<string,AudioSource> sources = new Dictionary<string,AudioSource>();
	AudioSource multSource;

	public void Play(string name,bool loop = false,float volume = 1f,float pitch = 1f){
		AudioSource source;
		if(!sources.TryGetValue(name,out source)){
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Clip(name);
			sources[name] = source;
		}
		source.loop = loop;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}

	public void Play(string name,float volume){
		Play(name,false,volume);
	}

	public void MultPlay(string name,float volume = 1f,float pitch = 1f){
		if(multSource == null){
			multSource = gameObject.AddComponent<AudioSource>();
		}
		multSource.pitch = pitch;
		multSource.PlayOneShot(Clip(name),volume);
	}

	public void Stop(string name){
		if(sources.ContainsKey(name))
			sources[name].Stop();
	}

	public bool IsPlaying(string name){
		return sources.ContainsKey(name) && sources[name].isPlaying;
	}

	public void RandomPlay(string[] names,bool loop){
		Play(names[Random.Range(0,names.Length)],loop);
	}

	/// <summary>
	/// The clips are art that the project does not ship: each is a blank one-second placeholder by
	/// its name.
	/// </summary>
	static AudioClip Clip(string name){
		return AudioClip.Create(name,44100,1,44100,false);
	}
}
