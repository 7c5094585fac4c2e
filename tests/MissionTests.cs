using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MissionTests : BattleRig
{
	[Fact]
	public void Mission()
	{
		var m = MissionScene();
		var start = m.transform.position;
		// Choosing the clones' side keeps them and starts the in-game settings.
		var sides = Go("sides").Add<Manager_of_sides>();
		sides.Clones_Team = Off("clones team"); sides.Droids_Team = Off("droids team");
		var team = sides.Clones_Team.Add<Animator>();
		sides.DroidsHelp = new[] { Off("dh") }; sides.ClonesHelp = new[] { Off("ch") };
		var set = sides.Settings = Go("settings").Add<SettingsInGame>();
		set.enabled = false; set.In_Game = true; set.audioMixer = new AudioMixer();
		PlayerLoop.Step();
		sides.SetTeam(0);
		PlayerLoop.Step();
		Assert.True(sides == null && sides.Droids_Team == null);
		Assert.True(sides.Clones_Team.activeSelf && sides.DroidsHelp[0].activeSelf && !sides.ClonesHelp[0].activeSelf);
		Assert.Equal((1f, 1f), (team.GetLayerWeight(1), team.GetLayerWeight(3)));
		Assert.Equal(set.sv.Дальность_прорисовки, Camera.main.farClipPlane);
		Assert.Equal(set.sv.FPS * 10, Application.targetFrameRate);
		// Deaths lower their team's counter; the droids' last one wins it for the clones' player.
		int n = m.Count_Of_Teams;
		m.SetCountForTeam(0);
		for (int i = 1; i < n; i++) m.SetCountForTeam(1);
		Assert.Equal(("" + (n - 1), "1"), (m.ClonesCount.text, m.DroidsCount.text));
		Assert.False(m.WINText.activeSelf || m.ReloadButton.activeSelf);
		var cam = Camera.main.transform.position;
		m.SetCountForTeam(1);
		Assert.Equal("0", m.DroidsCount.text);
		Assert.True(m.WINText.activeSelf && !m.DeffeatText.activeSelf && m.ReloadButton.activeSelf);
		Assert.Equal(new[] { m.clp1 }, m.aud.OneShots);
		Assert.False(m.PLayer.GetComponent<Health>().IMG[0].enabled);
		Assert.Equal("Untagged", m.PLayer.tag);
		m.SetCountForTeam(0);
		Assert.Equal("" + (n - 1), m.ClonesCount.text);
		// The mission camera takes over where the player's was and eases back to its start.
		PlayerLoop.Run(100);
		Assert.True(Camera.main == null && GameObject.Find("HUD") == null && m.PLayer.GetComponent<AudioSource>() == null);
		Assert.True(m.GetComponent<Camera>().enabled && m.GetComponent<Animator>().enabled);
		for (int i = 0; i < 100; i++) cam = Vector3.Lerp(cam, start, 0.02f / 5f);
		Assert.True(cam == m.transform.position);
		NoExceptions();
	}

	[Fact]
	public void MissionRules()
	{
		var m = MissionScene();
		PlayerLoop.Step();
		// Nothing counts before play; a droid player sees its own side's end as defeat.
		m.OnPlay = false;
		m.SetCountForTeam(1);
		Assert.Equal("" + m.Count_Of_Teams, m.DroidsCount.text);
		m.OnPlay = true;
		m.PLayer.GetComponent<Health>().TEG = "droids";
		for (int i = 0; i < m.Count_Of_Teams; i++) m.SetCountForTeam(1);
		Assert.True(m.DeffeatText.activeSelf && !m.WINText.activeSelf);
		Assert.Equal(new[] { m.clp2 }, m.aud.OneShots);
	}
}
