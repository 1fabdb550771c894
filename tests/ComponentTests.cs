/*
 * Unit tests for single game components, each built on a bare GameObject or in a loaded level,
 * checking their numbers against values traced by hand. The fade tests use a fadeSpeed that makes
 * the step grow by 0.4 a call, so a fade ends after three calls. Camera, projectile and rolling
 * tests drive whole frames through Engine and compare the resulting positions, depths and
 * velocities.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// Reuses a component that is already there, for example one added through RequireComponent,
	/// instead of adding a second one that GetComponent would never return.
	/// </summary>
	static T On<T>(GameObject o) where T : Component => o.GetComponent<T>() ?? o.AddComponent<T>();

	/// <summary>How many calls of step until done, at most 100.</summary>
	static int Calls(System.Action step, System.Func<bool> done)
	{
		int n = 0;
		while (!done() && n < 100) { step(); n++; }
		return n;
	}

	[Fact]
	public void FadeMaterialFadesToExactAlphaAndRestartsFromAZeroStep()
	{
		var o = new GameObject("x");
		Material m = On<Renderer>(o).material;
		var f = On<FadeMaterial>(o);
		f.fadeSpeed = 24; // the step grows by 0.4 a call: 0, 0.4, 0.8
		f.SetColorOff();
		Assert.Equal(3, Calls(f.FadeOn, f.IsFadeOnCompleted));
		Assert.Equal(1f, m.color.a);
		Assert.Equal(3, Calls(f.FadeOff, f.IsFadeOffCompleted));
		Assert.Equal(0f, m.color.a);
		// The fade restarts from its zero step here, so two calls leave alpha at 0 + 0.4 = 0.4,
		// and SetColor then changes only r, g and b.
		f.FadeOn(); f.FadeOn();
		f.SetColor(new Vector3(0.2f, 0.3f, 0.5f));
		Color c = m.color;
		Assert.Equal((0.2f, 0.3f, 0.5f), (c.r, c.g, c.b));
		Assert.Equal(0.4f, c.a, 5);
		f.SetColorOn();
		f.FadeOn(); // already on: the step starts again from 0
		Assert.Equal(3, Calls(f.FadeOff, f.IsFadeOffCompleted));
	}

	[Fact]
	public void GUITextureControlFillsTheScreenWithTheLogoAndFades()
	{
		Player.Start();
		// The logo's rect must cover the whole 800 x 480 test screen.
		Assert.Equal(new Rect(0, 0, 800, 480), Named("Logo").GetComponent<GUITexture>().screenRect);
		var c = On<GUITextureControl>(new GameObject("x"));
		GUITexture t = On<GUITexture>(c.gameObject);
		c.fadeSpeed = 24;
		c.SetColorOff();
		Assert.Equal(3, Calls(c.FadeOn, c.IsFadeOnCompleted));
		Assert.Equal(1f, t.color.a);
		c.FadeOn(); // done: the step starts again from 0
		Assert.Equal(3, Calls(c.FadeOff, c.IsFadeOffCompleted));
		Assert.Equal(0f, t.color.a);
	}

	[Fact]
	public void GUITextureCanvasFadesTheImageAndItsChecksHideIt()
	{
		var o = new GameObject("x");
		var c = On<GUITextureCanvas>(o);
		c.img = On<Image>(o);
		c.fadeSpeed = 24;
		c.SetColorOff();
		Assert.Equal(3, Calls(c.FadeOn, () => c.img.color.a == 1f));
		Assert.True(c.IsFadeOnCompleted());
		// Once the fade has finished, the completion check deactivates the object, and SetColorOn
		// brings it back.
		Assert.False(o.activeSelf);
		c.SetColorOn();
		Assert.True(o.activeSelf);
		c.FadeOn(); // done: the step starts again from 0
		Assert.Equal(3, Calls(c.FadeOff, () => c.img.color.a == 0f));
		Assert.True(c.IsFadeOffCompleted());
		Assert.False(o.activeSelf);
	}

	[Fact]
	public void MachineGunFollowsTheShip()
	{
		Player.Start();
		LoadLevel(1);
		Named("Ship").transform.position = new Vector3(5, 11.2f, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(5, 11.2f, 0), Named("MachineGun").transform.position);
	}

	[Fact]
	public void ScoreBoardSlidesInFromScreenPercentsInTwoFrames()
	{
		Player.Start();
		LoadLevel(1);
		Transform board = Named("ScoreBoard").transform;
		Assert.Equal(new Vector3(1, 0.95f, 0), board.position);
		Engine.Frame();
		Assert.Equal(new Vector3(1, 0.95f, 0), board.position);
		Engine.Frame();
		Assert.Equal(new Vector3(0.925f, 0.95f, 0), board.position);
		Engine.Frame();
		Assert.Equal(new Vector3(0.85f, 0.95f, 0), board.position);
	}

	[Fact]
	public void WeaponButtonsSlideUpOnlyWhilePlaying()
	{
		Player.Start();
		LoadLevel(1);
		Transform group = Named("WeaponButtons").transform;
		Do("wait 1");
		Assert.Equal(new Vector3(0, -1, 0), group.position);
		Do("click TutorialPlay");
		Engine.Frame();
		Assert.Equal(new Vector3(0, -0.9f, 0), group.position);
		Do("wait 1");
		Assert.Equal(Vector3.zero, group.position);
	}

	/// <summary>
	/// Takes a world point into camera space, projects it, and divides z by w to give normalized
	/// depth, where -1 is the near plane and 1 is the far plane.
	/// </summary>
	static float NdcZ(Camera c, Vector3 world)
	{
		Vector3 p = c.worldToCameraMatrix.MultiplyPoint(world);
		Vector4 h = c.projectionMatrix * new Vector4(p.x, p.y, p.z, 1);
		return h.z / h.w;
	}

	[Fact]
	public void ObliqueNearPutsTheNearPlaneOnTheWaterAndClipsAbove()
	{
		Player.Start();
		LoadLevel(1);
		Engine.Frame();
		Camera cam = Camera.main;
		// A point on the water at y = 11 lands on the near plane. Just above the water it falls in
		// front of it and is clipped; just below, it stays inside.
		Assert.Equal(-1, NdcZ(cam, new Vector3(1, 11, 10)), 3);
		Assert.True(NdcZ(cam, new Vector3(1, 11.5f, 10)) < -1.01f);
		Assert.True(NdcZ(cam, new Vector3(1, 10.5f, 10)) > -0.99f);
		// the far plane still meets the first frustum's far corner away from the water (x+, y-)
		float t = (float) System.Math.Tan(System.Math.PI / 6); // fieldOfView 60
		// At distance 1000 the frustum's half height is 1000 * tan 30°, and the half width is that
		// times the 800 / 480 aspect.
		Assert.Equal(1, NdcZ(cam, cam.transform.position + new Vector3(1000 * t * 800 / 480, -1000 * t, 1000)), 2);
	}

	[Fact]
	public void RollABallRollsWithTheTilt()
	{
		var o = new GameObject("x");
		On<Collider>(o).size = new Vector3(2, 2, 2); // radius 1
		var b = On<RollABall>(o);
		Rigidbody r = o.GetComponent<Rigidbody>(); // required by RollABall
		b.speed = 300;
		Input.acceleration = new Vector3(0.5f, -1, 0);
		Engine.Run(0.5f);
		Vector3 p = o.transform.position;
		Assert.True(p.x > 0.1f);
		// The tilt moves the ball along +x with z at half of x, keeps it on y = 0, and gives a
		// velocity of (3, 0, 1.5).
		Assert.Equal(new Vector3(p.x, 0, p.x / 2), p);
		Assert.Equal(new Vector3(3, 0, 1.5f), r.velocity);
		// the top turns toward the motion, one radian a unit rolled
		float d = p.magnitude;
		// A ball of radius 1 that has rolled a distance d has its top turned d radians toward the
		// motion: sin d along the direction of travel plus cos d up.
		Vector3 top = p / d * (float) System.Math.Sin(d) + Vector3.up * (float) System.Math.Cos(d);
		Assert.True((o.transform.rotation * Vector3.up - top).magnitude < 0.01f);
	}

	[Fact]
	public void PowManagerPicksTypeAndTexture()
	{
		Player.Start();
		foreach (var (seed, type) in new[] { (14, 0), (18, 1), (0, 2) }) // Range(0, 9) gives 0, 1, 6
		{
			Random.InitState(seed);
			LoadLevel(1);
			PowManager p = Find<PowManager>();
			Assert.Equal(type, p.powType);
			Assert.Same(new[] { p.powNuclear, p.powLife, p.powSpeed }[type], p.GetComponent<Renderer>().material.mainTexture);
		}
	}

	[Fact]
	public void ProjectilesMoveTheirWaySpeedingUpEachFrameOnTheZeroPlane()
	{
		Player.Start();
		LoadLevel(1);
		Squadron(-30, 2);
		GameObject charge = Object.Instantiate(Weapon("buttonCharge"), new Vector3(35, 5, 3), Quaternion.identity);
		GameObject missile = Object.Instantiate(Find<Launcher>().@object, new Vector3(-35, 5, 3), Quaternion.identity);
		Engine.Frame(); Engine.Frame();
		// Two frames of 1/60 s: the charge sinks at 2 and then 2.02, the missile rises at 3 and
		// then 3.01, so each speed grows by a fixed step per frame, and the spawn z of 3 is set to
		// 0.
		Assert.Equal(new Vector3(35, 5 - (2 + 2.02f) / 60, 0), charge.transform.position);
		Assert.Equal(new Vector3(-35, 5 + (3 + 3.01f) / 60, 0), missile.transform.position);
		Assert.Equal(2.04f, charge.GetComponent<Projectil>().currentSpeed, 5);
	}

	[Fact]
	public void MathLerpsAndAnglesConvert()
	{
		Vector2 a = new Vector2(0, 0), b = new Vector2(2, 4);
		Assert.Equal(new Vector2(1, 2), Math.Vector2Lerp(a, b, 0.5f));
		// Angles above 180 map to negative ones, 270 to -90, while 180 stays 180, and the reverse
		// conversion brings -90 back to 270.
		Assert.Equal(-90, Math.GetAngleToPosAndNeg(270));
		Assert.Equal(180, Math.GetAngleToPosAndNeg(180));
		Assert.Equal(270, Math.GetAngleFromPosAndNeg(-90));
		Assert.Equal(0, Math.GetAngleFromPosAndNeg(0));
	}
}
