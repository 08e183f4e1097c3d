// Stand-in for the audio library's AudioController: there is no sound device, so it keeps the names
// of the sounds now playing and prints each one it starts.
using System;
using System.Collections.Generic;

public static class AudioController
{
	public static readonly HashSet<string> playing = new HashSet<string>();

	public static void Play(string audioID)
	{
		playing.Add(audioID);
		Console.WriteLine("sound: " + audioID);
	}

	/// <summary>A name that is not playing is ignored.</summary>
	public static void Stop(string audioID, float fadeOut) => playing.Remove(audioID);
}
