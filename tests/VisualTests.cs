/*
 * Checks the display helpers one component at a time on a reset engine: camera and plane sizing,
 * width-share scaling, screen anchoring, gradient text, materials, curve-driven animator time,
 * animation-event toggles and the scene transition. Placed adds any required components first and
 * sets the fields while the object is inactive. It then activates it so start-up code sees them.
 * The expected numbers assume a 1280x720 screen and MainCam's 48 pixels a world unit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests
{
	// The main camera as a scene holds it: orthographic size 7.5 at 1280x720 is 48 pixels a world unit.
	static Camera MainCam(float x = 0f)
	{
		GameObject go = new GameObject("MainCamera", typeof(Camera));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(x, 0f, -10f);
		Camera cam = go.GetComponent<Camera>();
		cam.orthographicSize = 7.5f;
		return cam;
	}

	static T Placed<T>(System.Action<T> set, params System.Type[] before) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		// These are added ahead of T so anything it fetches on Awake, such as a Renderer or Text,
		// is already there.
		foreach (System.Type t in before) go.AddComponent(t);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}

	[Theory]
	[InlineData(false, 7.5f)]
	[InlineData(true, 8.660254f)]
	public void CameraSizeFollowsTheScreenEachFrameWhenAsked(bool everyFrame, float after)
	{
		Engine.Reset();
		Camera cam = new GameObject("cam", typeof(Camera)).GetComponent<Camera>();
		Placed<MainCamSize>(m => { m.cam = cam; m.everyFrame = everyFrame; });
		Assert.Equal(7.5f, cam.orthographicSize, 4);

		// At 1280x960 the size 7.5 becomes 8.660254, which is 7.5 times the square root of
		// 960/720; this happens only with everyFrame set.
		Screen.height = 960;
		Engine.Frame();
		Assert.Equal(after, cam.orthographicSize, 4);
	}

	[Theory]
	[InlineData(10f, 16f, 1280, 720, 28.444445f, 16f)]
	[InlineData(10f, 16f, 1080, 1920, 10f, 17.777779f)]
	[InlineData(0f, 16f, 1080, 1920, 0f, 16f)]
	public void PlaneCoversTheScreenKeepingTheDefaultOnOneAxis(float dx, float dy, int w, int h, float x, float y)
	{
		Engine.Reset();
		Screen.width = w;
		Screen.height = h;
		// Landscape keeps y and widens x to 16 × 1280/720 = 28.44. Portrait keeps x and stretches
		// y to 10 × 1920/1080 = 17.78. A default x of 0 leaves both values at their defaults.
		PlaneFitToScreen fit = Placed<PlaneFitToScreen>(p => p.defaultScale = new Vector3(dx, dy, 1f));
		Engine.Frame();
		Vector3 s = fit.transform.localScale;
		Assert.Equal(x, s.x, 3);
		Assert.Equal(y, s.y, 3);
	}

	[Theory]
	[InlineData(false, 1f, 2.6666667f)]
	[InlineData(true, 1f, 1f)]
	[InlineData(true, 5f, 2.6666667f)]
	public void ObjectIsScaledToItsShareOfTheScreenWidth(bool downOnly, float scale, float expected)
	{
		Engine.Reset();
		MainCam();
		// A unit square at scale 1 is 48 px wide; 10 % of 1280 is 128 px.
		XScaleModifayer x = Placed<XScaleModifayer>(m =>
		{
			m.scaleDownOnly = downOnly;
			m.transform.localScale = Vector3.one * scale;
		}, typeof(Renderer));
		// With scaleDownOnly the scale can only shrink: 1 (48 px) stays, while 5 (240 px) drops to
		// 2.667, whose bounds are 128 px.
		Assert.Equal(expected, x.transform.localScale.x, 4);
		Assert.Equal(expected * 48f, PreviewScreenUtil.getObjectBounds(x.gameObject).width, 2);
	}

	[Theory]
	[InlineData(false, 5.333333f)]
	[InlineData(true, 2.666667f)]
	public void ScaleIsRecomputedEachFixedStepUnlessAtStartOnly(bool startOnly, float expected)
	{
		Engine.Reset();
		MainCam();
		XScaleModifayer x = Placed<XScaleModifayer>(m => m.calulateStartOnly = startOnly, typeof(Renderer));
		// Doubling the width makes the share 256 px, or 5.333 units, after one 0.1 s frame;
		// calulateStartOnly keeps the 2.667 set at start.
		Screen.width = 2560;
		Engine.Frame(0.1f);
		Assert.Equal(expected, x.transform.localScale.x, 4);
	}

	[Theory]
	[InlineData(ScreenPosition.UpperLeft, 48, 624)]
	[InlineData(ScreenPosition.UpperMiddle, 688, 624)]
	[InlineData(ScreenPosition.UpperRight, 1232, 624)]
	[InlineData(ScreenPosition.Left, 48, 264)]
	[InlineData(ScreenPosition.Middle, 688, 264)]
	[InlineData(ScreenPosition.Right, 1232, 264)]
	[InlineData(ScreenPosition.LowerLeft, 48, 96)]
	[InlineData(ScreenPosition.LowerMiddle, 688, 96)]
	[InlineData(ScreenPosition.LowerRight, 1232, 96)]
	public void ObjectIsPlacedAtTheScreenPositionWithItsOffset(ScreenPosition pos, float px, float py)
	{
		Engine.Reset();
		MainCam();
		Camera other = MainCam(100f);
		other.tag = "Untagged";
		GameObject go = new GameObject("placed");
		Vector2 offset = new Vector2(48f, 96f);
		// The offset (48, 96) px moves x right except on the right edge, and y down except on the
		// bottom row. For example, UpperLeft is (48, 720 − 96). Unity's Vector3 == compares within
		// a small tolerance.
		Vector3 expected = new Vector3((px - 640f) / 48f, (py - 360f) / 48f, 0f);

		go.ScreenPlacement(pos, offset);
		Assert.True(expected == go.transform.position);
		// When the untagged camera 100 units to the right is passed, it is used, so the same
		// placement lands 100 units further right.
		go.transform.ScreenPlacement(pos, offset, other);
		Assert.True(expected + new Vector3(100f, 0f, 0f) == go.transform.position);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TextVerticesRunFromTheBottomColourToTheTop(bool horizontal)
	{
		Engine.Reset();
		GradientText g = Placed<GradientText>(t => t.horizonOpt = horizontal, typeof(Text));
		List<UIVertex> verts = new List<UIVertex>();
		foreach (Vector3 p in new[] { new Vector3(0f, 0f), new Vector3(0f, 10f), new Vector3(20f, 10f), new Vector3(20f, 0f), new Vector3(10f, 5f) })
			verts.Add(new UIVertex { position = p });
		g.ModifyVertices(verts);

		// Vertical: low y black, high y white; horizontal: left black, right white.
		byte[] want = horizontal ? new byte[] { 0, 0, 255, 255, 127 } : new byte[] { 0, 255, 255, 0, 127 };
		// The middle vertex, half-way along, gets 127, so 127.5 is not rounded up.
		for (int i = 0; i < want.Length; i++) Assert.Equal(want[i], verts[i].color.r);

		// With the component disabled, a fresh vertex keeps its zero alpha, so nothing is
		// recoloured.
		g.enabled = false;
		verts[0] = new UIVertex { position = Vector3.zero };
		g.ModifyVertices(verts);
		Assert.Equal(0, verts[0].color.a);
	}

	[Fact]
	public void ImagesShareTheMaterialGiven()
	{
		Engine.Reset();
		Image a = new GameObject("a", typeof(Image)).GetComponent<Image>();
		Image b = new GameObject("b", typeof(Image)).GetComponent<Image>();
		SetImageMaterial set = Placed<SetImageMaterial>(s => s.images = new[] { a, b });
		Material mat = new Material(Shader.Find("UI/Gray"));
		// Both images end up holding the very same material instance.
		set.SetRenderMat(mat);
		Assert.Same(mat, a.material);
		Assert.Same(mat, b.material);
	}

	[Fact]
	public void TextureIsSetOnTheObjectsOwnMaterial()
	{
		Engine.Reset();
		Material shared = new Material(Shader.Find("Unlit"));
		SA_Texture a = Placed<SA_Texture>(t => t.GetComponent<Renderer>().sharedMaterial = shared, typeof(Renderer));
		SA_Texture b = Placed<SA_Texture>(t => t.GetComponent<Renderer>().sharedMaterial = shared, typeof(Renderer));
		Texture tex = new Texture2D(4, 4);
		// Setting a's texture leaves b and the shared material without one, so it lands on a
		// material of a's own.
		a.texture = tex;
		Assert.Same(tex, a.texture);
		Assert.Null(b.texture);
		Assert.Null(shared.mainTexture);
	}

	[Fact]
	public void AnimatorStateTimeFollowsTheCurve()
	{
		Engine.Reset();
		AnimEvaluate e = Placed<AnimEvaluate>(a =>
		{
			a.anim = a.GetComponent<Animator>();
			a.timeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			a.stateName = "fade";
			a.layerNum = 1;
		}, typeof(Animator));
		// The linear curve maps 0.5 s to normalized time 0.5 in fade on layer 1; past the curve's
		// end it stays at 1.
		Engine.Run(0.5f);
		AnimatorStateInfo info = e.anim.GetCurrentAnimatorStateInfo(1);
		Assert.True(info.IsName("fade"));
		Assert.Equal(0.5f, info.normalizedTime, 3);
		Engine.Run(1f);
		Assert.Equal(1f, e.anim.GetCurrentAnimatorStateInfo(1).normalizedTime, 3);
	}

	[Fact]
	public void AnimationEventsTurnObjectsOnAndOff()
	{
		Engine.Reset();
		GameObject[] objs = { new GameObject("0"), new GameObject("1") };
		objs[1].SetActive(false);
		AnimObjEnable en = Placed<AnimObjEnable>(a => a.objs = objs);
		// The argument is the index into objs of the object to turn on or off.
		en.SendMessage("TurnOn", 1);
		en.SendMessage("TurnOff", 0);
		Assert.False(objs[0].activeSelf);
		Assert.True(objs[1].activeSelf);
	}

	[Fact]
	public void TransitionIsHiddenAtStartAndTurnsOnAndOff()
	{
		Engine.Reset();
		GameObject fade = new GameObject("fade");
		SceneTransition tr = Placed<SceneTransition>(s => s.activeObj = fade);
		Assert.Same(tr, SceneTransition.Instance);
		// Placing it sets Instance, and by the first frame it has hidden itself and the fade
		// object. TurnOn shows both a frame later; TurnOff hides them at once.
		Engine.Frame();
		Assert.False(tr.gameObject.activeSelf);
		Assert.False(fade.activeSelf);

		SceneTransition.Instance.TurnOn();
		Engine.Frame();
		Assert.True(tr.gameObject.activeSelf && fade.activeSelf);
		SceneTransition.Instance.TurnOff();
		Assert.False(tr.gameObject.activeSelf || fade.activeSelf);
	}
}
