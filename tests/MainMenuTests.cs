/*
 * Builds the main menu, steps its start, and checks that the nickname survives a rebuild, then
 * tests the menu switch, icon sets, quality, scene and link buttons and the camera slide.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : EngineTest
{
	static MENU Scene()
	{
		var m = Make<MENU>("Menu");
		m.cam1 = new GameObject("c1").AddComponent<Camera>();
		m.cam2 = new GameObject("c2").AddComponent<Camera>();
		m.SP1 = new GameObject("sp1"); m.SP2 = new GameObject("sp2"); m.SP3 = new GameObject("sp3");
		m.CLP = new[] { new AudioClip() };
		m.Shoot_Sound = m.gameObject.AddComponent<AudioSource>();
		m.NickNameFind = new GameObject("nick").AddComponent<InputField>();
		m.menu = new GameObject("main");
		m.gameObject.SetActive(true);
		PlayerLoop.Step();
		return m;
	}

	[Fact]
	public void MainMenu()
	{
		var m = Scene();
		Assert.Equal("", m.NickNameFind.text);
		m.NickNameFind.text = "Pilot";
		m.Save_NickName();
		// PlayerPrefs survive Reset, so the rebuilt menu loads the saved nickname.
		PlayerLoop.Reset();
		m = Scene();
		Assert.Equal("Pilot", m.NickNameFind.text);

		var main = m.menu; var opts = new GameObject("options");
		opts.SetActive(false);
		m.SetMenu(opts);
		Assert.False(main.activeSelf);
		Assert.True(opts.activeSelf);
		Assert.Same(opts, m.menu);
		Assert.Equal(new[] { m.CLP[0] }, m.Shoot_Sound.OneShots);

		GameObject[] sp = { m.SP1, m.SP2, m.SP3 };
		// IKONS 1 shows only SP1, 2 shows all three, and 3 hides all three.
		m.IKONS(1); Assert.Equal(new[] { true, false, false }, sp.Select(s => s.activeSelf));
		m.IKONS(2); Assert.All(sp, s => Assert.True(s.activeSelf));
		m.IKONS(3); Assert.All(sp, s => Assert.False(s.activeSelf));

		m.QUALITY(3);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		m.PLAY(4);
		Assert.Equal(4, Application.RequestedScene);
		for (int i = 1; i <= 8; i++) m.URL(i);
		// Eight calls open seven distinct https links, so one index opens nothing.
		Assert.Equal(7, Application.OpenedURLs.Distinct().Count(u => u.StartsWith("https://")));
		Assert.Equal(7, Application.OpenedURLs.Count);
		// Every call plays one click: one SetMenu, three IKONS and eight URL.
		Assert.Equal(1 + 3 + 8, m.Shoot_Sound.OneShots.Count);

		m.flash = m.right = true;
		// Two frames of 0.1 s move each camera's rect by 0.2, a unit per second.
		PlayerLoop.Run(2, 0.1f);
		Assert.Equal(0.2f, m.cam1.rect.x, 4);
		Assert.Equal(0.2f - 1, m.cam2.rect.x, 4);
		PlayerLoop.Run(10, 0.1f);
		Assert.False(m.flash);
		Assert.Equal(-1, m.cam1.rect.x);
		Assert.Equal(1, m.cam2.rect.x);
	}
}
