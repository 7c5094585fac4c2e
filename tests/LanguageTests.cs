/*
 * Builds three localised labels from a saved language setting and checks what each shows and which
 * flag sprite appears, then toggles the language through the first label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : EngineTest
{
	static readonly Sprite ru = new Sprite(), en = new Sprite();

	static LocalisationController Label(string name, Image flag)
	{
		var l = Make<LocalisationController>(name);
		l.gameObject.AddComponent<Text>();
		(l.englishText, l.russianText, l.chineseText) = (name + " en", name + " ru", name + " zh");
		(l.FLAG_RU, l.FLAG_EN, l.IMG_FLAG) = (ru, en, flag);
		return l;
	}

	/// <summary>
	/// The setting is saved before the labels switch on, so their start reads it during the Step.
	/// </summary>
	static LocalisationController[] Scene(int saved, out Image flag)
	{
		PlayerPrefs.SetInt("Language", saved);
		flag = new GameObject("flag").AddComponent<Image>();
		var all = new[] { Label("Lang", flag), Label("Play", null), Label("Exit", null) };
		foreach (var l in all) l.gameObject.SetActive(true);
		PlayerLoop.Step();
		return all;
	}

	static string[] Texts(LocalisationController[] all) { return all.Select(l => l.GetComponent<Text>().text).ToArray(); }

	[Fact]
	public void Language()
	{
		var all = Scene(1, out var flag);
		Assert.Equal(new[] { "Lang ru", "Play ru", "Exit ru" }, Texts(all));
		Assert.Same(ru, flag.sprite);

		all[0].Set();
		Assert.Equal(0, PlayerPrefs.GetInt("Language"));
		Assert.Same(en, flag.sprite);
		// The label whose Set was called keeps its old text; only the others switch.
		Assert.Equal(new[] { "Lang ru", "Play en", "Exit en" }, Texts(all));
		all[0].Set();
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.Same(ru, flag.sprite);
		Assert.Equal(new[] { "Lang ru", "Play ru", "Exit ru" }, Texts(all));

		// Setting 2 shows Chinese without a flag sprite; an unknown value such as 7 falls back to
		// English, also without one.
		foreach (var (saved, shown, sprite) in new[] { (0, "en", en), (2, "zh", null), (7, "en", null) })
		{
			PlayerLoop.Reset();
			all = Scene(saved, out flag);
			Assert.All(Texts(all), t => Assert.EndsWith(shown, t));
			Assert.Same(sprite, flag.sprite);
		}
	}
}
