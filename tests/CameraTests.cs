/*
 * Runs the camera scripts on the stub engine, with frames of 1/50 s. Each camera test starts from
 * Knights, adds one script, runs frames and asserts on the camera's transform. The look test also
 * sets the static mouse state and clears it again. The last test checks that five options enums
 * keep their member order.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using N = System.Numerics;

// The stand-in's scene is shared: the tests stay in one class.
public class CameraTests
{
	// A new scene: the player at (1, 0.5, 2), the AI `apart` from it on z, and a camera at the origin.
	static GameObject Knights (float apart)
	{
		// The scene and coroutines are static, so without this reset GameObject.Find would return
		// the first matching knight left by an earlier test.
		Engine.NewScene ();
		new GameObject ("knight dranzer").transform.position = new Vector3 (1f, 0.5f, 2f);
		new GameObject ("knight dranzerAI").transform.position = new Vector3 (1f, 0.5f, 2f + apart);
		return new GameObject ("camera");
	}

	/// <summary>
	/// Each row gives the expected final height over the player for a distance to the AI: 3.9 gives
	/// 4.5, 0.5 gives 2.7 and 10 gives 4.7.
	/// </summary>
	[Theory]
	[InlineData (3.9f, 4.5f)]
	[InlineData (0.5f, 2.7f)]
	[InlineData (10f, 4.7f)]
	public void SmoothFollowHoldsFiveSecondsThenTakesHeightFromDistance (float apart, float height)
	{
		GameObject camera = Knights (apart);
		camera.AddComponent<SmoothFollow> ().target = GameObject.Find ("knight dranzer").transform;
		// 245 frames are 4.9 s, and the 750 frames after them bring the total to 19.9 s.
		Engine.Run (245);
		Assert.Equal (3.2f, camera.transform.position.y, 0.01f);
		Engine.Run (750);
		Assert.Equal (1f, camera.transform.position.x);
		Assert.Equal (2f, camera.transform.position.z);
		Assert.Equal (0.5f + height, camera.transform.position.y, 0.01f);
	}

	[Fact]
	public void SmoothFollowArcadeHoldsUntilTargetposIsAssigned ()
	{
		GameObject camera = Knights (10f);
		SmoothFollowArcade follow = camera.AddComponent<SmoothFollowArcade> ();
		follow.target = GameObject.Find ("knight dranzer").transform;
		Engine.Run (500);
		Assert.Equal (3.2f, camera.transform.position.y, 0.01f);
		// Ten seconds in, the height is still 3.2. Ten more seconds then reach the height
		// SmoothFollow gives at 10 apart.
		follow.targetpos = GameObject.Find ("knight dranzerAI").transform;
		Engine.Run (500);
		Assert.Equal (0.5f + 4.7f, camera.transform.position.y, 0.01f);
	}

	// The cosine between the camera's forward (+z turned by its rotation) and the way to its target.
	static float Facing (SmoothLookAt look)
	{
		N.Vector3 forward = N.Vector3.Transform (N.Vector3.UnitZ, look.gameObject.transform.rotation.value);
		return N.Vector3.Dot (forward, N.Vector3.Normalize (look.target.position - look.gameObject.transform.position));
	}

	[Fact]
	public void SmoothLookAtTurnsTowardTargetUnlessTheLeftButtonIsHeld ()
	{
		GameObject camera = Knights (1f);
		Rigidbody body = camera.AddComponent<Rigidbody> ();
		SmoothLookAt look = camera.AddComponent<SmoothLookAt> ();
		look.target = GameObject.Find ("knight dranzerAI").transform;
		// The camera sits at the origin facing +z, so a target on +x starts at a cosine of 0. The
		// later ranges measure how far the camera has turned.
		look.target.position = new Vector3 (3f, 0f, 0f);
		Input.held[0] = true;
		Engine.Run (50);
		Assert.True (body.freezeRotation);
		Assert.Equal (N.Quaternion.Identity, camera.transform.rotation.value);
		Input.held[0] = false;
		Engine.Run (1);
		Assert.InRange (Facing (look), 0.1f, 0.3f);
		Engine.Run (100);
		Assert.InRange (Facing (look), 0.9999f, 1.0001f);
		look.smooth = false;
		look.target.position = new Vector3 (-5f, 3f, -1f);
		Engine.Run (1);
		Assert.InRange (Facing (look), 0.9999f, 1.0001f);
	}

	/// <summary>
	/// Each name is paired with its index, and the member with that value is looked up. So the
	/// names must be the members valued 0, 1, 2 and so on, and a missing value gives null and
	/// fails.
	/// </summary>
	static void Stored (Type options, params string[] names) => Assert.Equal (names, names.Select ((name, value) => Enum.GetName (options, value)));

	[Fact]
	public void PostEffectOptionsAreStoredInMemberOrder ()
	{
		Stored (typeof (TweakMode), "Simple", "Advanced");
		Stored (typeof (LensflareStyle), "Ghosting", "Hollywood", "Combined");
		Stored (typeof (SunShaftsResolution), "Low", "Normal", "High");
		Stored (typeof (ColorCorrectionMode), "Simple", "Advanced");
		Stored (typeof (EdgeDetectMode), "Thin", "Thick");
	}
}
