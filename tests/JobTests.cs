/*
 * Builds each scene through Example.Build, drives it with text commands through Example.Run, then
 * checks the camera, GUI text and draw list, particle emitters, render settings and the positions
 * of moved objects. Every helper finds objects by name through Example.Find, so Build must run
 * before any lookup. Positions are compared within 0.01 and angles to two decimals. TakenOver
 * checks whichever of the three mode controllers the camera ends up with, so the same travel test
 * serves Web, Orbit and MagicWall.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out its scene with the example's own code and drives it with typed commands, frame
// by frame, as a user would.
public class JobTests
{
	static GameObject Find(string name) { return Example.Find(name); }

	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	static Transform Camera { get { return Find("Main Camera").transform; } }

	static bool Emits(string name) { return Get<ParticleEmitter>(name).emit; }

	/// <summary>
	/// Any non-empty reply fails the test at that command; only "show" is read for its text,
	/// through Example.Run directly.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Assert.Equal("", Example.Run(line));
	}

	static float Distance(Vector3 a, Vector3 b)
	{
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	// Eased moves may stop a hair short.
	static void Near(float x, float y, float z, Vector3 actual) { Assert.InRange(Distance(new Vector3(x, y, z), actual), 0, 0.01f); }

	/// <summary>
	/// The stub keeps angles within 0..360, so expected yaw and pitch are given in that range, as
	/// 354 is in the boat test.
	/// </summary>
	static void Angles(float pitch, float yaw) { Assert.Equal(pitch, Camera.eulerAngles.x, 2); Assert.Equal(yaw, Camera.eulerAngles.y, 2); }

	/// <summary>
	/// For Web, the controller must also have stopped moving. For the other modes, the camera must
	/// actually stand that distance from the focus, to three decimals.
	/// </summary>
	static void TakenOver(string mode, string focus, float distance)
	{
		// The last branch is cast to Component so that the conditional has one type for all three
		// controller classes; dynamic then reaches target, distance and moving on whichever one it
		// gets.
		dynamic controller = mode == "Web" ? Get<LANNORIX_sideBar>("Main Camera") : mode == "Orbit" ? Get<OrbitZoom>("Main Camera") : (Component)Get<TouchSystemCamera>("Main Camera");
		Assert.True(controller.enabled);
		Assert.Equal(focus, controller.target.gameObject.name);
		Assert.Equal(distance, (float)controller.distance, 3);
		if (mode == "Web")
			Assert.False(controller.moving);
		else
			Assert.Equal(distance, Distance(Camera.position, Find(focus).transform.position), 3);
	}

	[Theory]
	[InlineData("Web")]
	[InlineData("Orbit")]
	[InlineData("MagicWall")]
	public void Travel_key_dives_and_rises_then_hands_over_to_the_modes_controller(string mode)
	{
		Example.Build("dive", mode);
		// Space starts the dive: the oil and the depth text come on at once, and the bubbles start
		// by 2 seconds. By 3 seconds the bubbles are off and the camera is just below the surface,
		// at pitch 0 and yaw 82.57.
		Run("key Space");
		Assert.True(Emits("Oil"));
		Assert.True(Get<GUIText>("Depth Text").enabled);
		Run("wait 2");
		Assert.True(Emits("Bubbles"));
		Run("wait 1");
		Assert.True(Get<TwoPointTravel>("Main Camera").down);
		Assert.False(Emits("Bubbles"));
		Near(-31.24f, -3.7f, 28.25f, Camera.position);
		Angles(0, 82.57f);
		// At 8 seconds the s and fLight objects are off; by 13 the mode's controller holds Focus
		// Below at distance 10.
		Run("wait 5");
		Assert.False(Find("s").active);
		Assert.False(Find("fLight").active);
		Run("wait 5");
		TakenOver(mode, "Focus Below", 10);
		Assert.Contains("text \"Depth:5000ft.\"", Example.Run("show"));
		if (mode == "Web")
			Near(-31.5f, -53, 27.8f, Camera.position);

		Run("key Space");
		Assert.False(Get<TwoPointTravel>("Main Camera").down);
		Assert.False(Emits("Oil"));
		Run("wait 5");
		Assert.True(Find("s").active);
		Assert.True(Find("fLight").active);
		Run("wait 5");
		// After the climb Orbit is left at distance 25, and the other two controllers at 40.
		TakenOver(mode, "Focus Above", mode == "Orbit" ? 25 : 40);
		if (mode == "Web")
			Near(-31.24f, 3.7f, 28.25f, Camera.position);
	}

	[Theory]
	[InlineData(3.7f, "Depth:0ft.")]
	[InlineData(-3.7f, "Depth:370ft.")]
	[InlineData(-53f, "Depth:5000ft.")]
	public void Depth_reads_y_times_minus_100_kept_within_0_to_5000(float y, string text)
	{
		Example.Build("dive");
		// The camera is placed directly, and two frames let the depth text update. 3.7 gives −370,
		// which is kept to 0, and −53 gives 5300, which is kept to 5000.
		Camera.position = new Vector3(0, y, 0);
		Run("wait 0.04");
		Assert.Equal(text, Get<GUIText>("Depth Text").text);
	}

	[Fact]
	public void Plain_travel_hands_over_to_the_plain_side_bar()
	{
		Example.Build("plain");
		var sideBar = Get<LANNORIX_sideBar_plain>("Main Camera");
		// Thirteen seconds cover the dive and the hand-over; ten cover the climb.
		Run("key Space", "wait 13");
		Near(-31.5f, -53, 27.8f, Camera.position);
		Assert.Equal("Depth:5000ft.", Get<GUIText>("Depth Text").text);
		Assert.Equal("Focus Below", sideBar.target.gameObject.name);
		Assert.Equal(10, sideBar.distance);
		Run("key Space", "wait 10");
		Near(-31.24f, 3.7f, 28.25f, Camera.position);
		Assert.Equal("Focus Above", sideBar.target.gameObject.name);
		Assert.Equal(40, sideBar.distance);
	}

	[Fact]
	public void Key_9_logs_the_level_count_and_asks_for_the_movie()
	{
		Example.Build("dive");
		var log = new StringWriter();
		var console = Console.Out;
		// Debug.Log writes to Console.Out in the stub, so the output is captured here; finally
		// restores the console even if the command throws.
		Console.SetOut(log);
		try { Run("key Alpha9"); }
		finally { Console.SetOut(console); }
		Assert.Equal(Application.levelCount.ToString(), log.ToString().Trim());
		Assert.Equal("Relief Well Movie", Application.levelAsked);
	}

	[Fact]
	public void Side_bar_keys_orbit_and_zoom_around_the_target()
	{
		Example.Build("dive");
		// Each key step turns 5 degrees of yaw or 2.4 of pitch: D takes yaw from 82.57 to 87.57,
		// LeftArrow and A together take 10 off to 77.57, and UpArrow takes pitch from 1 to 3.4.
		Run("key D");
		Angles(1, 87.57f);
		Assert.Equal(10, Distance(Camera.position, Find("Focus Above").transform.position), 3);
		Run("key LeftArrow", "key A", "key UpArrow");
		Angles(3.4f, 77.57f);
		// Minus adds a tenth of the distance, 10 to 11, and Plus takes a tenth off, 11 to 9.9.
		Run("key Minus");
		Assert.Equal(11, Distance(Camera.position, Find("Focus Above").transform.position), 3);
		Run("key Plus");
		Assert.Equal(9.9f, Get<LANNORIX_sideBar>("Main Camera").distance, 3);
	}

	[Theory]
	[InlineData("dive", 1)]
	[InlineData("plain", 3)]
	public void Side_bars_keep_pitch_within_1_to_80_and_distance_within_their_limits(string scene, float nearest)
	{
		Example.Build(scene);
		dynamic sideBar = scene == "dive" ? Get<LANNORIX_sideBar>("Main Camera") : (Component)Get<LANNORIX_sideBar_plain>("Main Camera");
		// Forty held frames reach each pitch limit. The zoom stops at 75 going out, and going in
		// at 1 in the dive scene or 3 in the plain one.
		Run("hold W 40");
		Angles(80, 82.57f);
		Run("hold S 40");
		Angles(1, 82.57f);
		Run("hold Minus 100");
		Assert.Equal(75f, sideBar.distance);
		Run("hold Plus 300");
		Assert.Equal(nearest, sideBar.distance);
	}

	[Fact]
	public void ClampAngle_wraps_once_then_clamps()
	{
		foreach (var clamp in new Func<float, float, float, float>[] { LANNORIX_sideBar.ClampAngle, LANNORIX_sideBar_plain.ClampAngle })
		{
			// One 360 is added or taken off before clamping, so 800 gives 440, not 80.
			Assert.Equal(40, clamp(400, -1000, 1000));
			Assert.Equal(-40, clamp(-400, -1000, 1000));
			Assert.Equal(440, clamp(800, -1000, 1000));
			Assert.Equal(80, clamp(100, 1, 80));
		}
	}

	[Fact]
	public void Side_bar_stands_still_while_moving_or_without_a_target()
	{
		Example.Build("dive");
		var sideBar = Get<LANNORIX_sideBar>("Main Camera");
		// Five frames of turning and zooming while moving is set, then five with no target, must
		// leave the camera and its distance as built.
		sideBar.moving = true;
		Run("hold D 5", "hold Minus 5");
		sideBar.moving = false;
		sideBar.target = null;
		Run("hold D 5", "hold Minus 5");
		Near(-31.24f, 3.7f, 28.25f, Camera.position);
		Assert.Equal(10, sideBar.distance);
	}

	[Fact]
	public void Side_bar_draws_its_controls_and_its_buttons_orbit_zoom_dive_and_rise()
	{
		Example.Build("dive");
		var travel = Get<TwoPointTravel>("Main Camera");
		Run("wait 0.02");
		// Only the kind and content of the first four drawn controls are compared, cut off at "
		// at" so their rects are left out.
		Assert.Equal(new[] { "Box backg", "Label \"0ft.\"", "Label dep", "Label zoom" }, GUI.drawn.Take(4).Select(d => d.Substring(0, d.IndexOf(" at"))));
		Run("click 894 302 2");
		// These clicks end 10 degrees of yaw on, from 82.57 to 92.57, and then set the zoom to 8.
		Angles(1, 92.57f);
		Run("click 284 92");
		Assert.Equal(8, Get<LANNORIX_sideBar>("Main Camera").distance, 3);
		// The buttons at 734 and 824 dive and rise as Space does.
		Run("click 734 92", "wait 13");
		Assert.True(travel.down);
		Near(-31.5f, -53, 27.8f, Camera.position);
		TakenOver("Web", "Focus Below", 10);
		Run("click 824 92", "wait 10");
		Near(-31.24f, 3.7f, 28.25f, Camera.position);
		TakenOver("Web", "Focus Above", 40);
	}

	[Fact]
	public void Touch_side_bar_is_hit_where_its_turned_buttons_are_drawn()
	{
		Example.Build("dive", "Web", true);
		// 1140, 284 is the centre of the turned plus button drawn at (1124, 268, 32, 32), and
		// clicking it zooms to 8.
		Run("click 1140 284");
		Assert.Contains("RepeatButton skin plusSkin at (1124, 268, 32, 32) depth 0", GUI.drawn);
		Assert.Equal(8, Get<LANNORIX_sideBar>("Main Camera").distance, 3);
		// Clicks at the unturned layout's zoom and dive spots change nothing here.
		Run("click 284 92", "click 734 92", "wait 3");
		Assert.Equal(8, Get<LANNORIX_sideBar>("Main Camera").distance, 3);
		Assert.False(Get<TwoPointTravel>("Main Camera").down);
		Run("click 1140 452", "wait 13");
		TakenOver("Web", "Focus Below", 10);
		Run("click 1140 542", "wait 10");
		TakenOver("Web", "Focus Above", 40);
	}

	[Fact]
	public void Plain_side_bar_orbits_and_zooms_by_keys_and_buttons_and_has_no_travel_buttons()
	{
		Example.Build("plain");
		Run("key RightArrow");
		Angles(1, 87.57f);
		Run("click 480 61");
		Angles(3.4f, 87.57f);
		Run("click 184 92");
		Assert.Equal(8, Get<LANNORIX_sideBar_plain>("Main Camera").distance, 3);
		// The plain side bar draws neither travel button.
		Assert.DoesNotContain(GUI.drawn, d => d.Contains("oceanFloor") || d.Contains("surface"));
	}

	[Fact]
	public void Next_button_removes_the_cap_one_step_a_press_and_stops_after_the_last()
	{
		Example.Build("cap");
		var next = "click 824 92";
		// Each press, given three seconds to finish, moves the next part: the Stack to −57 and
		// then −42, then the Cap to −40 and New Stuff to −53.5, then New Stuff 2 and New Stuff 3
		// in turn.
		Run(next, "wait 3");
		Assert.False(Emits("Oil"));
		Near(-31.5f, -57, 40, Find("Stack").transform.position);
		Run(next, "wait 3");
		Near(-31.5f, -42, 40, Find("Stack").transform.position);
		Run(next, "wait 3");
		Near(-31.5f, -40, 40, Find("Cap").transform.position);
		Near(-31.5f, -53.5f, 40, Find("New Stuff").transform.position);
		Run(next, "wait 3");
		Near(-31.5f, -53.5f, 42, Find("New Stuff 2").transform.position);
		Run(next, "wait 3");
		Near(-31.5f, -57, 44, Find("New Stuff 3").transform.position);
		// After the last part the Flow emits at 50. The next press stops it, and one more press
		// moves nothing.
		Assert.Equal(50, Get<ParticleEmitter>("Flow").minEmission);
		Assert.Equal(50, Get<ParticleEmitter>("Flow").maxEmission);
		Assert.True(Emits("Flow"));
		Run(next);
		Assert.False(Emits("Flow"));
		// Positions are compared as text rounded to two decimals, so every object must stay put
		// within that.
		var before = Engine.objects.Select(o => o.transform.position.ToString()).ToList();
		Run(next, "wait 3");
		Assert.Equal(before, Engine.objects.Select(o => o.transform.position.ToString()));
	}

	[Fact]
	public void Keys_1_to_4_remove_the_cap_and_the_first_lift_waits_for_the_seafloor()
	{
		Example.Build("cap");
		Run("key Alpha1");
		Assert.False(Emits("Oil"));
		// Before the dive, key 2 leaves the Stack at −57; once Space has taken the camera down,
		// the same key lifts it to −42.
		Run("key Alpha2", "key Alpha3", "wait 3");
		Near(-31.5f, -57, 40, Find("Stack").transform.position);
		Near(-31.5f, -45, 40, Find("New Stuff").transform.position);
		Run("key Space", "wait 3", "key Alpha2", "wait 3");
		Near(-31.5f, -42, 40, Find("Stack").transform.position);
		Run("key Alpha2", "wait 3");
		Near(-31.5f, -40, 40, Find("Cap").transform.position);
		Run("key Alpha3", "wait 3", "key Alpha3", "wait 3", "key Alpha4");
		Near(-31.5f, -53.5f, 40, Find("New Stuff").transform.position);
		Near(-31.5f, -53.5f, 42, Find("New Stuff 2").transform.position);
		Assert.True(Emits("Flow"));
		Run("key Alpha3", "wait 3");
		Near(-31.5f, -57, 44, Find("New Stuff 3").transform.position);
		Run("key Alpha4");
		Assert.False(Emits("Flow"));
	}

	[Fact]
	public void Key_4_toggles_the_boat_circling()
	{
		Example.Build("cap");
		var boat = Find("Boat").transform;
		Run("key Alpha4", "wait 0.02");
		// After one frame the boat stands 3 degrees round a circle of radius 0.8 about (−9.2, 0,
		// 60), heading 354.
		Near(-10 + 0.8f + 0.8f * (float)Math.Cos(3 * Math.PI / 180), 0, 60 + 0.8f * (float)Math.Sin(3 * Math.PI / 180), boat.position);
		Assert.Equal(354, boat.eulerAngles.y, 2);
		var circled = boat.position.ToString();
		// A second press stops the circling: five more frames leave the position and heading
		// unchanged.
		Run("key Alpha4", "wait 0.1");
		Assert.Equal(circled, boat.position.ToString());
		Assert.Equal(354, boat.eulerAngles.y, 2);
	}

	[Fact]
	public void Clicking_the_BOP_puts_its_info_in_the_side_bar_and_its_tag_at_the_mouse_for_10_seconds()
	{
		Example.Build("dive");
		Run("pick BOP 700 300");
		Assert.Equal("The blowout preventer sits on the wellhead.", Get<LANNORIX_sideBar>("Main Camera").infoText);
		// The tag shows at an offset of (60, 60) and is hidden between 9.9 and 10 seconds.
		Assert.Contains("text \"BOP\" offset (60.00, 60.00)", Example.Run("show"));
		Run("wait 9.9");
		Assert.True(Get<GUIText>("Tag Text").enabled);
		Run("wait 0.1");
		Assert.False(Get<GUIText>("Tag Text").enabled);
	}

	[Fact]
	public void Under_water_fog_skybox_surfaces_and_effects_follow_the_dive_and_go_back_above()
	{
		Example.Build("dive");
		Run("key Space", "wait 13");
		// After 13 seconds at the bottom the camera background, fog, skybox and blend, water
		// surfaces, depth of field and emitters have all switched to their underwater state.
		Assert.Equal("(0.000, 0.400, 0.700, 0.600)", Get<Camera>("Main Camera").backgroundColor.ToString());
		Assert.True(RenderSettings.fog);
		Assert.Equal(new Color(8 / 255f, 39 / 255f, 66 / 255f).ToString(), RenderSettings.fogColor.ToString());
		Assert.Equal(0.04f, RenderSettings.fogDensity);
		Assert.Equal("noSkybox", RenderSettings.skybox.name);
		Assert.Equal(1, RenderSettings.skybox.floats["_Blend"]);
		Assert.True(Find("Bottom Water").active);
		Assert.False(Find("Top Water").active);
		Assert.True(Get<DepthOfFieldEffect>("Main Camera").enabled);
		Assert.True(Emits("Effect 1") && Emits("Effect 2") && !Emits("Effect 3"));

		Run("key Space", "wait 10");
		Assert.False(RenderSettings.fog);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f).ToString(), RenderSettings.fogColor.ToString());
		Assert.Equal(0.01f, RenderSettings.fogDensity);
		Assert.Equal("skybox", RenderSettings.skybox.name);
		Assert.False(Find("Bottom Water").active);
		Assert.True(Find("Top Water").active);
		Assert.False(Get<DepthOfFieldEffect>("Main Camera").enabled);
		Assert.True(!Emits("Effect 1") && !Emits("Effect 2") && Emits("Effect 3"));

		// A second dive starts the underwater effects again.
		Run("key Space", "wait 13");
		Assert.True(Emits("Effect 1") && Emits("Effect 2") && !Emits("Effect 3"));
	}

	[Fact]
	public void Under_water_switches_the_emitters_on_the_first_frame_only_and_fades_the_fog_halfway()
	{
		Example.Build("dive");
		// At y −25 the skybox blend reads 0.5, halfway between above and below.
		Camera.position = new Vector3(0, -25, 0);
		Run("wait 0.02");
		Assert.Equal(new Color(14 / 255f, 70 / 255f, 116.5f / 255f).ToString(), RenderSettings.fogColor.ToString());
		Assert.Equal(0.5f, RenderSettings.skybox.floats["_Blend"], 3);
		// The emitters are set against the underwater state; if a second frame leaves them that
		// way, the switch happened on the first frame only.
		Get<ParticleEmitter>("Effect 1").emit = false;
		Get<ParticleEmitter>("Effect 3").emit = true;
		Run("wait 0.02");
		Assert.False(Emits("Effect 1"));
		Assert.True(Emits("Effect 3"));
	}

	[Fact]
	public void Fish_wanders_smoothly_around_its_start_within_its_range()
	{
		Example.Build("dive");
		var fish = Find("Fish").transform;
		Run("wait 0.02");
		Vector3 last = fish.position;
		float farthest = 0;
		// Over 500 frames the fish stays within 2 of (−20, −30, 45) in x and z and within 1 in y,
		// moves at most 0.2 a frame, and at some point gets more than 0.5 from that start.
		for (int i = 0; i < 500; i++)
		{
			Run("wait 0.02");
			Assert.InRange(fish.position.x, -22, -18);
			Assert.InRange(fish.position.y, -31, -29);
			Assert.InRange(fish.position.z, 43, 47);
			Assert.InRange(Distance(last, fish.position), 0, 0.2f);
			farthest = Math.Max(farthest, Distance(new Vector3(-20, -30, 45), fish.position));
			last = fish.position;
		}
		Assert.True(farthest > 0.5f);
	}

	[Fact]
	public void Seagull_heat_drains_by_a_frame_while_positive()
	{
		Example.Build("dive");
		Run("wait 0.5");
		Assert.Equal(0.5f, SeagullSoundHeat.heat, 3);
		// A second later the heat has drained to 0, or to at most one 0.02 frame below it.
		Run("wait 1");
		Assert.InRange(SeagullSoundHeat.heat, -0.021f, 0.001f);
	}

	[Fact]
	public void Orbit_mode_camera_keeps_its_orbit_and_follows_drag_and_wheel()
	{
		Example.Build("dive", "Orbit");
		Run("wait 0.02");
		TakenOver("Orbit", "Focus Above", 25);
		// OrbitZoom turns by amount × speed × 0.02: a drag of 1 adds 250 × 0.02 = 5 of yaw, 82.57
		// to 87.57, and a drag of −1 adds 120 × 0.02 = 2.4 of pitch, 1 to 3.4.
		Run("drag 1 0", "drag 0 -1");
		Angles(3.4f, 87.57f);
		// A wheel amount of 1 takes 0.02 × 5 × 25 = 2.5 off the distance, leaving 22.5.
		Run("wheel 1");
		TakenOver("Orbit", "Focus Above", 22.5f);
	}

	[Fact]
	public void MagicWall_camera_orbits_by_one_finger_and_zooms_by_a_pinch()
	{
		Example.Build("dive", "MagicWall");
		Run("wait 0.02");
		TakenOver("MagicWall", "Focus Above", 40);
		// Touch deltas are scaled by a tenth, so 10 and −10 turn like a drag of 1 and −1 and give
		// the same angles.
		Run("touch 10 -10");
		Angles(3.4f, 87.57f);
		// A zoom amount of 1 takes 0.02 × 5 × 40 = 4 off the distance, leaving 36.
		Run("pinch 10");
		TakenOver("MagicWall", "Focus Above", 36);
	}
}
