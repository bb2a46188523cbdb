/*
 * Drives the main menu, settings and race scenes through Play.Run, using click, touch and screen
 * commands at given screen points, and checks the saved prefs and the object lines printed by each
 * show.
 */
using Xunit;

public class MenuAndRaceTests
{
	/// <summary>
	/// The button at (284, 474) is clicked twice on the default platform, turning the music off and
	/// then on again. On android a click at the same point leaves music at 1, while a touch at
	/// (284, 550) turns it off. Reloading the menu keeps it off, with MainMusic silent.
	/// </summary>
	[Fact]
	public void The_music_button_starts_on_and_flips_by_mouse_or_touch_and_is_kept()
	{
		string[] shows = Play.Run("mainMenu", "show", "click 284 474", "frames 1", "show", "click 284 474", "frames 1", "show",
			"platform android", "click 284 474", "frames 1", "show", "touch began 284 550", "frames 1", "show", "load mainMenu", "show");
		Assert.Contains("is_first_music=1", shows[0]);
		Assert.Contains("audio playing True", Play.Line(shows[0], "MainMusic"));
		Assert.Contains("texture music on", Play.Line(shows[0], "music"));
		Assert.Contains("music=0", shows[1]);
		Assert.Contains("audio playing False", Play.Line(shows[1], "MainMusic"));
		Assert.Contains("texture music off audio playing False volume 1 pitch 1 oneshots 2 last click", Play.Line(shows[1], "music"));
		Assert.Contains("music=1", shows[2]);
		Assert.Contains("audio playing True", Play.Line(shows[2], "MainMusic"));
		Assert.Contains("texture music on audio playing False volume 1 pitch 1 oneshots 2 ", Play.Line(shows[2], "music"));
		Assert.Contains("music=1", shows[3]);
		Assert.Contains("music=0", shows[4]);
		Assert.Contains("texture music off", Play.Line(shows[4], "music"));
		Assert.Contains("audio playing False", Play.Line(shows[5], "MainMusic"));
		Assert.Contains("is_Music_On False", Play.Line(shows[5], "music"));
	}

	/// <summary>
	/// The sound button at (484, 474) follows the same pattern, but MainMusic keeps playing after
	/// sound is turned off. On iphone a touch at (484, 550) turns it back on.
	/// </summary>
	[Fact]
	public void The_sound_button_flips_and_is_kept_with_no_audio_switched()
	{
		string[] shows = Play.Run("mainMenu", "click 484 474", "frames 1", "show", "load mainMenu", "show",
			"platform iphone", "touch began 484 550", "frames 1", "show");
		Assert.Contains("sound=0", shows[0]);
		Assert.Contains("texture sound off", Play.Line(shows[0], "sound"));
		Assert.Contains("audio playing True", Play.Line(shows[0], "MainMusic"));
		Assert.Contains("is_Sound_On False", Play.Line(shows[1], "sound"));
		Assert.Contains("sound=1", shows[2]);
		Assert.Contains("texture sound on", Play.Line(shows[2], "sound"));
	}

	/// <summary>
	/// The bars start at 30 and 300, and one click on each moves them by 30, to 60 and 270. The
	/// volumes follow width / 300, so 30 gives 0.1, 60 gives 0.2 and 270 gives 0.9. Ten more clicks
	/// on each would pass the limits, yet the bars stop at 300 and 0, and the one-shot count rises
	/// from 2 to 22. At a 1536 by 2048 screen, the later clicks choose the control mode and then
	/// load mainMenu.
	/// </summary>
	[Fact]
	public void Settings_step_the_bars_and_volumes_within_0_and_300_and_choose_the_controls()
	{
		string[] shows = Play.Run("settings", "show", "click 586 232", "frames 1", "click 214 347", "frames 1", "show",
			Play.Times(10, "click 586 232", "frames 1"), Play.Times(10, "click 214 347", "frames 1"), "show",
			"screen 1536 2048", "click 480 1100", "frames 1", "show", "click 600 1952", "frames 1", "show");
		Assert.Contains("progressBarWidth_Sound 30 progressBarWidth_FX 300 swipControl False btnControl True", Play.Line(shows[0], "settings"));
		Assert.Contains("volume 0.1 ", Play.Line(shows[0], "StartUpSound"));
		Assert.Contains("progressBarWidth_Sound=60", shows[1]);
		Assert.Contains("progressBarWidth_FX=270", shows[1]);
		Assert.Contains("volume 0.2 pitch 1 oneshots 2 last button at 1 StartUpSoundController_Script { soundVolume 0.2 FXVolume 0.9 }", Play.Line(shows[1], "StartUpSound"));
		Assert.Contains("progressBarWidth_Sound 300 progressBarWidth_FX 0", Play.Line(shows[2], "settings"));
		Assert.Contains("volume 1 pitch 1 oneshots 22 last button at 0 StartUpSoundController_Script { soundVolume 1 FXVolume 0 }", Play.Line(shows[2], "StartUpSound"));
		Assert.Contains("btnControl=0", shows[3]);
		Assert.Contains("swipControl=1", shows[3]);
		Assert.StartsWith("1 scene mainMenu", shows[4]);
	}

	/// <summary>
	/// After 61 frames the race timer reads one second. Race and Brake are sent as messages, and
	/// each collision and the trigger log their line in the order they were given.
	/// </summary>
	[Fact]
	public void The_race_car_times_steers_races_brakes_and_logs_what_it_hits()
	{
		string[] shows = Play.Run("race", "tilt 0.5", "rpm carFL 1000", "rpm carFR 1000", "velocity car 0 0 10", "frames 61", "send car Race", "show",
			"collide car obs", "collide car road", "trigger car road", "send car Brake", "show");
		string car = Play.Line(shows[0], "car");
		Assert.Contains("pitch 1.253 ", car);
		Assert.Contains("CurrentGear 1 ", car);
		Assert.Contains("min 0 min1 0 sec 1 sec1 0", car);
		Assert.Contains("hitinfo barrier at 188.833", car);
		Assert.Contains("motor 221.402 brake 0 steer 11.25", Play.Line(shows[0], "carFL"));
		Assert.Contains("i am hittingobs\ntrigger\ni am hittingstraighRoad\n", shows[0]);
		Assert.Contains("motor 0 brake 300", Play.Line(shows[1], "carFL"));
	}
}
