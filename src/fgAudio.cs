using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one clip of an array, picked at random. A sound played under an id is playing until its
/// clip's length has passed.
/// </summary>
public static class fgAudio
{
	static Dictionary<string, float> _endTimes = new Dictionary<string, float>();
	
	public static AudioClip Play(AudioClip[] pClips)
	{
		return Play(pClips, Vector3.zero);
	}
	
	public static AudioClip Play(AudioClip[] pClips, Vector3 pPosition)
	{
		AudioClip pClip = pClips[Random.Range(0, pClips.Length)];
		AudioSource.PlayClipAtPoint(pClip, pPosition);
		return pClip;
	}
	
	public static void Play(string pID, AudioClip[] pClips)
	{
		_endTimes[pID] = Time.time + Play(pClips).length;
	}
	
	public static bool IsSoundPlaying(string pID)
	{
		return _endTimes.ContainsKey(pID) && Time.time < _endTimes[pID];
	}
}
