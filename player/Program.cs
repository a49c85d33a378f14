using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game in a terminal: builds the scene, runs about 60 frames a second in real time with
/// the keys typed since the last frame, and prints the picture whenever it changes. Ctrl+C quits.
/// </summary>
public static class Program {
	static void Main() {
		Scene.Build();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		string shown = null;
		while(true) {
			List<KeyCode> keys = new List<KeyCode>();
			while(Console.KeyAvailable) {
				keys.Add((KeyCode)char.ToLowerInvariant(Console.ReadKey(true).KeyChar));
			}
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last), keys.ToArray());
			last = now;
			string picture = Scene.Picture();
			if(picture != shown) {
				Console.WriteLine(shown = picture);
			}
			Thread.Sleep(16);
		}
	}
}
