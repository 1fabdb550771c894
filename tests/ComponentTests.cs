using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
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
	public void GUITextureControlFillsTheScreenAndFades()
	{
		var o = new GameObject("x");
		o.transform.position = new Vector3(0.5f, 0.5f, 0);
		var t = On<GUITexture>(o);
		t.pixelInset = new Rect(-10, -10, 20, 20);
		var c = On<GUITextureControl>(o);
		c.fullScreen = true;
		c.fadeSpeed = 24;
		var k = On<GUITexture>(new GameObject("y"));
		k.pixelInset = new Rect(1, 2, 3, 4);
		On<GUITextureControl>(k.gameObject);
		Engine.Frame();
		Assert.Equal(new Rect(0, 0, 800, 480), t.screenRect);
		Assert.Equal(new Rect(1, 2, 3, 4), k.pixelInset);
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
		Assert.False(o.activeSelf);
		c.SetColorOn();
		Assert.True(o.activeSelf);
		c.FadeOn(); // done: the step starts again from 0
		Assert.Equal(3, Calls(c.FadeOff, () => c.img.color.a == 0f));
		Assert.True(c.IsFadeOffCompleted());
		Assert.False(o.activeSelf);
	}

	[Fact]
	public void FollowTransformCopiesPositionAndForwardOnlyWhenAsked()
	{
		var target = new GameObject("target").transform;
		target.position = new Vector3(1, 2, 3);
		target.rotation = Quaternion.Euler(0, 90, 0);
		var f = On<FollowTransform>(new GameObject("x"));
		f.targetTransform = target;
		Engine.Frame();
		Assert.Equal(target.position, f.transform.position);
		Assert.Equal(Vector3.forward, f.transform.forward);
		f.faceForward = true;
		Engine.Frame();
		Assert.Equal(target.forward, f.transform.forward);
	}

	[Fact]
	public void ZToZeroFlattensZ()
	{
		var o = new GameObject("x");
		o.transform.position = new Vector3(1, 2, 3);
		On<ZToZero>(o);
		Engine.Frame();
		Assert.Equal(new Vector3(1, 2, 0), o.transform.position);
	}

	[Fact]
	public void InitAndFinalLocationSlidesFromScreenPercentsInTwoFrames()
	{
		var o = new GameObject("x");
		var l = On<InitAndFinalLocation>(o);
		l.initLocation = new Vector2(0, 50);
		l.finalLocation = new Vector2(50, 100);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0.5f, 0), o.transform.position);
		Engine.Frame();
		Assert.Equal(new Vector3(0.25f, 0.75f, 0), o.transform.position);
		Engine.Frame();
		Assert.Equal(new Vector3(0.5f, 1, 0), o.transform.position);
	}

	[Fact]
	public void GIUButtonsGroupSlidesUpOnlyWhilePlaying()
	{
		var o = new GameObject("x");
		On<GIUButtonsGroup>(o);
		Engine.Run(1);
		Assert.Equal(new Vector3(0, -1, 0), o.transform.position);
		Simulator.state = Simulator.STATE_PLAYING;
		Engine.Frame(); Engine.Frame();
		Assert.Equal(new Vector3(0, -0.9f, 0), o.transform.position);
		Engine.Run(1);
		Assert.Equal(Vector3.zero, o.transform.position);
	}

	static float NdcZ(Camera c, Vector3 world)
	{
		Vector3 p = c.worldToCameraMatrix.MultiplyPoint(world);
		Vector4 h = c.projectionMatrix * new Vector4(p.x, p.y, p.z, 1);
		return h.z / h.w;
	}

	[Fact]
	public void ObliqueNearPutsTheNearPlaneOnTheWaterAndClipsAbove()
	{
		var plane = new GameObject("plane").transform;
		plane.position = new Vector3(3, 2, 7);
		float t = (float) System.Math.Tan(System.Math.PI / 6); // fieldOfView 60
		foreach (float y in new[] { 5f, -1f })
		{
			var o = new GameObject("camera");
			o.transform.position = new Vector3(0, y, 0);
			o.transform.rotation = Quaternion.Euler(10, 20, 15);
			Camera cam = On<Camera>(o);
			On<ObliqueNear>(o).plane = plane;
			Engine.Frame();
			Assert.Equal(-1, NdcZ(cam, new Vector3(1, 2, 10)), 3);
			Assert.True(NdcZ(cam, new Vector3(1, 2.5f, 10)) < -1.01f);
			Assert.True(NdcZ(cam, new Vector3(1, 1.5f, 10)) > -0.99f);
			// the far plane still meets the first frustum's far corner toward the water (x-, y-)
			Vector3 corner = new Vector3(-1000 * t * 800 / 480, -1000 * t, 1000);
			Assert.Equal(1, NdcZ(cam, o.transform.position + o.transform.rotation * corner), 2);
		}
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
		Assert.Equal(new Vector3(p.x, 0, p.x / 2), p);
		Assert.Equal(new Vector3(3, 0, 1.5f), r.velocity);
		// the top turns toward the motion, one radian a unit rolled
		float d = p.magnitude;
		Vector3 top = p / d * (float) System.Math.Sin(d) + Vector3.up * (float) System.Math.Cos(d);
		Assert.True((o.transform.rotation * Vector3.up - top).magnitude < 0.01f);
	}

	[Fact]
	public void PowManagerPicksTypeAndTexture()
	{
		var textures = new[] { new Texture(), new Texture(), new Texture() };
		foreach (var (seed, type) in new[] { (14, 0), (18, 1), (0, 2) }) // Range(0, 9) gives 0, 1, 6
		{
			Random.InitState(seed);
			var o = new GameObject("x");
			On<Renderer>(o);
			var p = On<PowManager>(o);
			p.powNuclear = textures[0]; p.powLife = textures[1]; p.powSpeed = textures[2];
			Engine.Frame();
			Assert.Equal(type, p.powType);
			Assert.Same(textures[type], o.GetComponent<Renderer>().material.mainTexture);
		}
	}

	[Fact]
	public void ProjectilMovesByItsDirectionAndSpeedsUpEachFrame()
	{
		foreach (var (dir, dy) in new[] { (GameManager.DIRECTION_UP, 0.25f), (GameManager.DIRECTION_DOWN, -0.25f), (GameManager.DIRECTION_LEFT, 0) })
		{
			var p = On<Projectil>(new GameObject("x"));
			p.currentDirection = dir;
			p.currentSpeed = 6;
			p.acceleration = 3;
			Engine.Frame(); Engine.Frame(); // 6/60 + 9/60
			Assert.Equal(new Vector3(0, dy, 0), p.transform.position);
			Assert.Equal(12, p.currentSpeed);
		}
	}

	[Fact]
	public void MathLerpClampsAndAnglesConvert()
	{
		Vector2 a = new Vector2(0, 0), b = new Vector2(2, 4);
		Assert.Equal(new Vector2(1, 2), Math.Vector2Lerp(a, b, 0.5f));
		Assert.Equal(b, Math.Vector2Lerp(a, b, 3));
		Assert.Equal(a, Math.Vector2Lerp(a, b, -1));
		Assert.Equal(-90, Math.GetAngleToPosAndNeg(270));
		Assert.Equal(180, Math.GetAngleToPosAndNeg(180));
		Assert.Equal(270, Math.GetAngleFromPosAndNeg(-90));
		Assert.Equal(0, Math.GetAngleFromPosAndNeg(0));
	}
}
