/*
 * Builds the knight scene on the stub engine with the player at the origin and both cameras 3.2
 * straight above it. It then prints where both cameras are, and how the main camera is turned,
 * after each simulated second.
 */
using System;
using UnityEngine;

// Plays the scene's part: the two knights 3.9 apart and the cameras, for 8 seconds of frames.
Transform player = new GameObject ("knight dranzer").transform;
new GameObject ("knight dranzerAI").transform.position = new Vector3 (0f, 0f, 3.9f);
GameObject main = new GameObject ("main camera");
main.AddComponent<Rigidbody> ();
main.AddComponent<SmoothFollow> ().target = player;
main.AddComponent<SmoothLookAt> ().target = player;
GameObject arcade = new GameObject ("arcade camera");
arcade.AddComponent<SmoothFollowArcade> ().target = player;
main.transform.position = arcade.transform.position = new Vector3 (0f, 3.2f, 0f);
string At (GameObject camera) => $"({camera.transform.position.x:F2}, {camera.transform.position.y:F2}, {camera.transform.position.z:F2})";
for (int second = 1; second <= 8; second++)
{
	// Fifty frames of 1/50 s each make one second.
	Engine.Run (50);
	Console.WriteLine ($"{second} s: main camera at {At (main)}, rotation {main.transform.rotation.value}; arcade camera at {At (arcade)}");
}
