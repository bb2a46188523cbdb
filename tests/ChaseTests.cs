/*
 * Scripts the chase scene, and once the race scene, through Play.Run, which joins the commands
 * with newlines, feeds them to Program.Run and cuts the console output at each show. So shows[i]
 * is the text of the i-th show, beginning with the timeScale, and Play.Line picks the one line for
 * a named object. Most tests set inputs, positions or physics values, run frames, show, and then
 * check substrings of those lines. Driven instead calls Program.Load and Program.Execute directly,
 * so that it can set a transform's rotation before the first frame.
 */
using Xunit;

public class ChaseTests
{
	/// <summary>
	/// Two shows are taken. The first comes after one frame with full throttle, full left steering
	/// and preset velocities. The second comes after the enemy is stopped, 60 more frames pass and
	/// space is pressed, so 62 frames in all have run by the time the clock is checked at 00:01.
	/// </summary>
	[Fact]
	public void Keyboard_drives_brakes_and_fills_the_hud()
	{
		string[] shows = Play.Run("chase", "axis Vertical 1", "axis Horizontal -1", "velocity player 0 0 12.7", "velocity enemy 0 0 1830",
			"frames 1", "show", "velocity enemy 0 0 0", "frames 60", "key space down", "frames 1", "show");
		Assert.Contains("motor 139.211 brake 0 steer -5", Play.Line(shows[0], "playerFL"));
		Assert.Contains("text \"25 Km\"", Play.Line(shows[0], "speed"));
		Assert.Contains("text \"30 M\"", Play.Line(shows[0], "distance"));
		Assert.Contains("text \"00:00\"", Play.Line(shows[0], "besttime"));
		Assert.Contains("text \"00:01\"", Play.Line(shows[1], "time"));
		Assert.Contains("motor 0 brake 500", Play.Line(shows[1], "playerFL"));
		Assert.Contains("drag 10 ", Play.Line(shows[1], "player"));
	}

	/// <summary>
	/// Each case loads a fresh scene and runs one frame. The small tilt (-2, -5, -3) is left as it
	/// is and reads back wrapped into 0..360 as (358, 355, 357). A player yawed to -30 and an enemy
	/// rolled to 30 both come back as (0, 0, 0), while the enemy at y 30 with roll -5 keeps both
	/// angles.
	/// </summary>
	[Fact]
	public void Only_a_tilt_beyond_a_limit_either_way_snaps_the_car_upright()
	{
		UnityEngine.Transform player = Driven("player", new UnityEngine.Vector3(-2, -5, -3));
		Assert.Equal("(358, 355, 357)", player.rotation.eulerAngles.ToString());
		player = Driven("player", new UnityEngine.Vector3(0, -30, 0));
		Assert.Equal("(0, 0, 0)", player.rotation.eulerAngles.ToString());

		UnityEngine.Transform enemy = Driven("enemy", new UnityEngine.Vector3(0, 30, -5));
		Assert.Equal("(0, 30, 355)", enemy.rotation.eulerAngles.ToString());
		enemy = Driven("enemy", new UnityEngine.Vector3(0, 0, 30));
		Assert.Equal("(0, 0, 0)", enemy.rotation.eulerAngles.ToString());
	}

	/// <summary>
	/// Sets the rotation after loading and before any frame, which a command list given to Play.Run
	/// cannot do. Execute then runs one frame on that same loaded scene, and the transform is read
	/// afterwards.
	/// </summary>
	static UnityEngine.Transform Driven(string name, UnityEngine.Vector3 angles)
	{
		Program.Load("chase");
		UnityEngine.Transform car = UnityEngine.GameObject.Find(name).transform;
		car.rotation = UnityEngine.Quaternion.Euler(angles);
		Program.Execute(new System.IO.StringReader("frames 1"));
		return car;
	}

	/// <summary>
	/// On android the touch is held at (680, 80) for three frames and then released for one more
	/// frame. After the three held frames the motor reads 20.882, far below the 139.211 reached in
	/// one keyboard frame, and after the release it reads 0.
	/// </summary>
	[Fact]
	public void On_a_phone_the_forward_button_ramps_the_throttle_and_tilt_steers()
	{
		string[] shows = Play.Run("chase", "platform android", "axis Vertical 1", "tilt 0.6",
			Play.Times(3, "touch stationary 680 80", "frames 1"), "show", "touch ended 680 80", "frames 1", "show");
		Assert.Contains("motor 20.882 brake 0 steer 12.25", Play.Line(shows[0], "playerFL"));
		Assert.Contains("motor 0 ", Play.Line(shows[1], "playerFL"));
	}

	/// <summary>
	/// A wheel rpm of 1000 puts the player in gear 1. An rpm of 200 on the next frame leaves it in
	/// gear 1, which is the case where no gear fits. An rpm of 300 on the third frame drops it to
	/// gear 0.
	/// </summary>
	[Fact]
	public void Gears_shift_up_and_down_at_the_rpm_limits_and_stay_when_none_fits()
	{
		string[] shows = Play.Run("chase", "rpm playerFL 1000", "rpm playerFR 1000", "frames 1", "show",
			"rpm playerFL 200", "rpm playerFR 200", "frames 1", "show", "rpm playerFL 300", "rpm playerFR 300", "frames 1", "show");
		Assert.Contains("pitch 2 ", Play.Line(shows[0], "player"));
		Assert.Contains("CurrentGear 1 ", Play.Line(shows[0], "player"));
		Assert.Contains("CurrentGear 1 ", Play.Line(shows[1], "player"));
		Assert.Contains("CurrentGear 0 ", Play.Line(shows[2], "player"));
		Assert.Contains("pitch 1.271 ", Play.Line(shows[2], "player"));
	}

	/// <summary>
	/// Runs twice from the main menu, once crashing into obs and once flinging the enemy far ahead.
	/// One frame after the cause, timeScale is still 1, an ad is logged and the music has stopped,
	/// but no game-over menu has appeared. After 60 more frames timeScale is 0 and the menu is
	/// shown. Assert.Single checks that the ad line is printed exactly once.
	/// </summary>
	[Fact]
	public void A_crash_into_an_obstacle_or_an_escape_ends_the_round()
	{
		foreach (string cause in new[] { "collide player obs", "velocity enemy 0 0 30000" })
		{
			string[] shows = Play.Run("mainMenu", "load chase", "show", cause, "frames 1", "show", "frames 60", "show");
			Assert.Contains("audio playing True", Play.Line(shows[0], "GameMusic"));
			Assert.Contains("HZ ad at (0, 0, 0) HeyzapAdding", shows[1]);
			Assert.Contains("audio playing False", Play.Line(shows[1], "GameMusic"));
			Assert.StartsWith("1 ", shows[1]);
			Assert.DoesNotContain("GameOverMenu", shows[1]);
			Assert.StartsWith("0 ", shows[2]);
			Assert.Contains("GameOverMenu at", shows[2]);
			Assert.DoesNotContain("pause at", shows[2]);
			Assert.Contains("isgameover True", Play.Line(shows[2], "player"));
			Assert.Single(shows[2].Split('\n'), line => line.StartsWith("HZ ad at"));
		}
	}

	/// <summary>
	/// The first hit leaves the health bar's x scale at 0.8 and the enemy where it was moved.
	/// Eighteen frames later the enemy sits at (5, 1.421, 30). Four more hits make five, yet the
	/// arrest menu appears only in shows[3], after 60 more frames, with timeScale 0.
	/// </summary>
	[Fact]
	public void Five_police_hits_arrest_the_fleeing_car()
	{
		string[] shows = Play.Run("chase", "move enemy 5 0.5 30.7", "collide enemy policecar", "frames 1", "show", "frames 18", "show",
			Play.Times(4, "collide enemy policecar", "frames 1"), "show", "frames 60", "show");
		Assert.Contains("scale (0.8, 1, 1)", Play.Line(shows[0], "health"));
		Assert.StartsWith("enemy at (5, 0.5, 30.7)", Play.Line(shows[0], "enemy"));
		Assert.StartsWith("enemy at (5, 1.421, 30)", Play.Line(shows[1], "enemy"));
		Assert.DoesNotContain("ArrestedMenu", shows[2]);
		Assert.StartsWith("0 ", shows[3]);
		Assert.Contains("ArrestedMenu at", shows[3]);
		Assert.Contains("isgameover True", Play.Line(shows[3], "player"));
		Assert.Single(shows[3].Split('\n'), line => line.StartsWith("HZ ad at"));
	}

	/// <summary>
	/// The rounds last 281, 401 and 161 frames, which are Arrest(120), Arrest(240) and Arrest(0).
	/// The first stores besttime 4, the longer second round leaves it at 4, and the shorter third
	/// round lowers it to 2. The race scene then shows that 2 in its time fields.
	/// </summary>
	[Fact]
	public void Best_time_is_kept_when_first_or_lower_and_read_back_by_the_race_car()
	{
		string[] shows = Play.Run("chase", Arrest(120), "load chase", "show", Arrest(240), "show", "load chase", Arrest(0),
			"show", "load race", "frames 1", "show");
		Assert.Contains("prefs besttime=4", shows[0]);
		Assert.Contains("text \"00:04\"", Play.Line(shows[0], "besttime"));
		Assert.Contains("prefs besttime=4", shows[1]);
		Assert.Contains("prefs besttime=2", shows[2]);
		Assert.Contains("min1 0 sec 0 sec1 2", Play.Line(shows[3], "car"));
	}

	/// <summary>
	/// Builds one block: the wait, then five police hits each followed by 20 frames, then 61 frames
	/// for the arrest to end the round, making framesBefore + 161 frames in all.
	/// </summary>
	static string Arrest(int framesBefore)
	{
		return "frames " + framesBefore + "\n" + Play.Times(5, "collide enemy policecar", "frames 20") + "\nframes 61";
	}

	/// <summary>
	/// No frame runs between the two road triggers and the show, so the Env position is checked
	/// straight after the trigger handling.
	/// </summary>
	[Fact]
	public void A_road_trigger_moves_the_environment_ahead()
	{
		string[] shows = Play.Run("chase", "trigger player road", "trigger player road", "show");
		Assert.StartsWith("Env at (0, 0, 2000)", Play.Line(shows[0], "Env"));
	}

	/// <summary>
	/// Three fresh scenes differ only in where the enemy and an obstacle 30 ahead of it stand. With
	/// no obstacle the steer is -0.17, with the obstacle at x 20 it is +0.067, and with it at x 8
	/// it is -0.046. The second part runs 60 frames at a velocity of 30 and checks the gear, pitch,
	/// published values and drag.
	/// </summary>
	[Fact]
	public void The_fleeing_car_changes_lane_on_a_hit_ahead_and_publishes_speed_and_distance()
	{
		string[] clear = Play.Run("chase", "move enemy 20 0.5 30", "frames 1", "show");
		string[] right = Play.Run("chase", "move enemy 20 0.5 30", "move obstacle 20 1 60", "frames 1", "show");
		string[] left = Play.Run("chase", "move enemy 8 0.5 30", "move obstacle 8 1 60", "frames 1", "show");
		Assert.Contains("steer -0.17", Play.Line(clear[0], "enemyFL"));
		Assert.Contains("steer 0.067", Play.Line(right[0], "enemyFL"));
		Assert.Contains("steer -0.046", Play.Line(left[0], "enemyFL"));

		string[] shows = Play.Run("chase", "velocity enemy 0 0 30", "rpm enemyFL 1000", "rpm enemyFR 1000", "frames 60", "show");
		string enemy = Play.Line(shows[0], "enemy");
		Assert.Contains("CurrentGear 1 ", enemy);
		Assert.Contains("pitch 1.903 ", enemy);
		Assert.Contains("speedEn 30 distanceEn 30", enemy);
		Assert.Contains("drag 0.12 ", enemy);
	}

	/// <summary>
	/// After 10 frames the three traffic cars sit at z 104, 153 and 203. Moving the player to z 200
	/// puts car ahead at z 273.4, in either of the lanes x 3 or x 26. After a crash and 60 frames,
	/// ten more frames leave car unchanged. The later runs check the same placing for car2 and car1
	/// at other player positions.
	/// </summary>
	[Fact]
	public void Traffic_advances_is_put_ahead_once_passed_and_stops_at_game_over()
	{
		string[] shows = Play.Run("chase", "frames 10", "show", "move player 10.5 0.5 200", "frames 1", "show",
			"collide player obs", "frames 60", "show", "frames 10", "show");
		Assert.Contains(", 0.103, 104)", Play.Line(shows[0], "car"));
		Assert.Contains(", 0.103, 153)", Play.Line(shows[0], "car1"));
		Assert.Contains(", 0.3, 203)", Play.Line(shows[0], "car2"));
		Assert.Contains(", 0.103, 273.4)", Play.Line(shows[1], "car"));
		Assert.Matches("car at \\((3|26), ", Play.Line(shows[1], "car"));
		Assert.Equal(Play.Line(shows[2], "car"), Play.Line(shows[3], "car"));

		shows = Play.Run("chase", "move car2 3 0.3 0", "move player 10.5 0.5 60", "frames 1", "show");
		Assert.Contains(", 0.103, 100.4)", Play.Line(shows[0], "car"));
		Assert.Contains(", 0.3, 200.3)", Play.Line(shows[0], "car2"));

		shows = Play.Run("chase", "frames 100", "move player 10.5 0.5 260", "frames 1", "show", "move player 10.5 0.5 400", "frames 1", "show");
		Assert.Contains(", 0.103, 279.3)", Play.Line(shows[0], "car1"));
		Assert.Contains(", 0.3, 499.3)", Play.Line(shows[1], "car2"));
	}

	/// <summary>
	/// With the wheels level the force pair is zero. Raising playerFR to y 0.7 gives equal and
	/// opposite forces of 2000.
	/// </summary>
	[Fact]
	public void The_anti_roll_bar_pushes_the_wheels_apart_by_their_travel()
	{
		string[] shows = Play.Run("chase", "frames 1", "show", "move playerFR 11.4 0.7 1.5", "frames 1", "show");
		Assert.Contains("force (0, 0, 0) (0, 0, 0) ", Play.Line(shows[0], "player"));
		Assert.Contains("force (0, 2000, 0) (0, -2000, 0) ", Play.Line(shows[1], "player"));
	}

	/// <summary>
	/// The shows fall at frames 1, 13, 37 and 50 counted from the start. Light1 and light2 are
	/// expected to alternate between 0 and 1.5 across them.
	/// </summary>
	[Fact]
	public void Police_lights_toggle()
	{
		string[] shows = Play.Run("chase", "frames 1", "show", "frames 12", "show", "frames 24", "show", "frames 13", "show");
		Assert.Contains("light 0", Play.Line(shows[0], "light1"));
		Assert.Contains("light 1.5", Play.Line(shows[1], "light1"));
		Assert.Contains("light 0", Play.Line(shows[1], "light2"));
		Assert.Contains("light 1.5", Play.Line(shows[2], "light2"));
		Assert.Contains("light 0", Play.Line(shows[3], "light1"));
	}

	/// <summary>
	/// With the enemy at (10.5, 3, 40) the label sits at (0.5, 0.545, 50). The second half narrows
	/// the main camera's field of view to 20 before the frame and expects a label y of 0.64, to
	/// three places.
	/// </summary>
	[Fact]
	public void The_label_follows_its_target_and_is_lifted_more_at_a_narrow_view()
	{
		string[] shows = Play.Run("chase", "move enemy 10.5 3 40", "frames 1", "show");
		Assert.StartsWith("label at (0.5, 0.545, 50)", Play.Line(shows[0], "label"));

		Program.Load("chase");
		UnityEngine.Camera.main.fieldOfView = 20;
		Program.Execute(new System.IO.StringReader("move enemy 10.5 3 40\nframes 1"));
		Assert.Equal(0.64f, UnityEngine.GameObject.Find("label").transform.position.y, 3);
	}

	/// <summary>
	/// Both cars are first moved away, then a single obs trigger with no frame is expected to put
	/// them back at their start positions.
	/// </summary>
	[Fact]
	public void An_obs_trigger_puts_player_and_target_back()
	{
		string[] shows = Play.Run("chase", "move player 20 0.5 300", "move enemy 26 0.5 400", "trigger player obs", "show");
		Assert.StartsWith("player at (10.5, 0.5, 0)", Play.Line(shows[0], "player"));
		Assert.StartsWith("enemy at (3.5, 0.5, 30)", Play.Line(shows[0], "enemy"));
	}

	/// <summary>
	/// The obstacle's hit flag is read before and after an xpos trigger, with no frame run in
	/// between.
	/// </summary>
	[Fact]
	public void An_xpos_trigger_hits_the_obstacle()
	{
		string[] shows = Play.Run("chase", "show", "trigger obstacle xpos", "show");
		Assert.Contains("hit False", Play.Line(shows[0], "obstacle"));
		Assert.Contains("hit True", Play.Line(shows[1], "obstacle"));
	}
}
