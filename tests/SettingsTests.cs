/*
 * Checks the in-game settings panel: defaults on first start, applying slider changes through
 * Set_Setting_INT, saving them as JSON at the panel's path and reading them back on the next
 * start. Scene rebuilds the panel each time, filling every public Text and Slider field by
 * reflection, then runs one step so start-up either loads the save or creates it. Settings covers
 * the menu path and restarts the engine between its two halves to show values persist;
 * SavedSettingsInGame writes a save first and checks that the in-game path applies it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : EngineTest
{
	// The menu's settings panel: sliders with the ranges the scene gives them, labels, the main camera.
	static SettingsInGame Scene(bool inGame)
	{
		var cam = new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
		var s = Make<SettingsInGame>("Settings");
		s.In_Game = inGame;
		s.audioMixer = new AudioMixer();
		// Every slider gets maximum 300 so values such as 228 are not clamped by the slider's
		// default range.
		foreach (var f in typeof(SettingsInGame).GetFields())
		{
			if (f.FieldType == typeof(Text)) f.SetValue(s, new GameObject(f.Name).AddComponent<Text>());
			if (f.FieldType != typeof(Slider)) continue;
			var sl = new GameObject(f.Name).AddComponent<Slider>();
			sl.maxValue = 300;
			f.SetValue(s, sl);
		}
		s.mup = new GameObject("terrain").AddComponent<Terrain>();
		s.gameObject.SetActive(true);
		PlayerLoop.Step();
		return s;
	}

	static float Volume(SettingsInGame s) { s.audioMixer.GetFloat("volume", out var v); return v; }

	[Fact]
	public void Settings()
	{
		var s = Scene(false);
		Assert.Equal("60", s.FPS_Text.text);
		Assert.Equal("medium", s.Общее_качество_Text.text);
		Assert.Equal("16x16", s.Разрешение_отбрасываемых_теней_от_ботов_Text.text);
		Assert.Equal("1280x800", s.Resolution_Text.text);
		// Default slider values on first start; the FPS slider's 6 shows as "60" and volume 36
		// becomes mixer volume 3.6.
		Assert.Equal(new[] { 6f, 1, 36, 110, 106, 3, 228 }, new[] { s.FPS_Count, s.QUALITY_Level, s.Volum, s.Brightness, s.Contrast, s.ResolutionOfScreen, s.SeeLenght }.Select(x => x.value));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(36 / 10f, Volume(s));
		Assert.Equal((1280, 800), (Display.main.renderingWidth, Display.main.renderingHeight));
		var saved = JsonUtility.FromJson<Save3>(File.ReadAllText(s.path));
		Assert.Equal((6, 110, 1), (saved.FPS, saved.Яркость, saved.Первый_Запуск));

		// Each slider gets a value between steps and its index is passed to Set_Setting_INT; the
		// checks below record the stored result, e.g. 54.5 saved as 55, 79.1 as 80 and 150.5 as
		// 151.
		s.FPS_Count.value = 4.2f; s.Set_Setting_INT(0);
		s.QUALITY_Level.value = 1.5f; s.Set_Setting_INT(1);
		s.MSAA_SET.value = 0.3f; s.Set_Setting_INT(4);
		s.Volum.value = 54.5f; s.Set_Setting_INT(5);
		s.Brightness.value = 79.1f; s.Set_Setting_INT(7);
		s.Contrast.value = 120f; s.Set_Setting_INT(8);
		s.SeeLenght.value = 150.5f; s.Set_Setting_INT(12);
		s.ResolutionOfScreen.value = 3.6f; s.Set_Setting_INT(9);
		PlayerLoop.Step();
		Assert.Equal(50, Application.targetFrameRate);
		Assert.Equal("50", s.FPS_Text.text);
		Assert.Equal((5, "maximum"), (QualitySettings.GetQualityLevel(), s.Общее_качество_Text.text));
		Assert.True(Camera.main.allowMSAA);
		Assert.Equal("on", s.MSAA_Text.text);
		Assert.Equal(55 / 10f, Volume(s));
		// Only one filter is on the camera although brightness and contrast were both set; its
		// values are the saved 80 and 120 divided by 100.
		var filter = Assert.Single(Camera.main.GetComponents<CameraFilterPack_Color_BrightContrastSaturation>());
		Assert.Equal((0.8f, 1.2f), (filter.Brightness, filter.Contrast));
		Assert.Equal(151, Camera.main.farClipPlane);
		saved = JsonUtility.FromJson<Save3>(File.ReadAllText(s.path));
		Assert.Equal((5, 2, 1, 55, 80, 120, 151, 4), (saved.FPS, saved.Общее_качество, saved.MSAA, saved.Volume, saved.Яркость, saved.Контраст, saved.Дальность_прорисовки, saved.Resolution));

		// Reset clears the engine state but the save file survives, so the rebuilt panel loads the
		// values saved above.
		PlayerLoop.Reset();
		s = Scene(false);
		Assert.Equal(("50", "maximum", "1920x1080"), (s.FPS_Text.text, s.Общее_качество_Text.text, s.Resolution_Text.text));
		Assert.Equal(new[] { 5f, 2, 1, 55, 80, 120, 4, 151 }, new[] { s.FPS_Count, s.QUALITY_Level, s.MSAA_SET, s.Volum, s.Brightness, s.Contrast, s.ResolutionOfScreen, s.SeeLenght }.Select(x => x.value));
		Assert.Equal(55 / 10f, Volume(s));
		Assert.Equal(1920, Display.main.renderingWidth);
		// Leaving the settings puts the render size back to the display's system size.
		s.ExitON();
		Assert.Equal((Display.main.systemWidth, Display.main.systemHeight), (Display.main.renderingWidth, Display.main.renderingHeight));
	}

	[Fact]
	public void SavedSettingsInGame()
	{
		// Written before Scene runs, so start-up reads these values instead of creating defaults.
		var sv = new Save3 { FPS = 3, MSAA = 1, Volume = 20, Яркость = 90, Контраст = 100, Resolution = 1, Дальность_прорисовки = 300, качество_карты = 80, дальность_чёткой_текстуры = 20, дальность_травы = 40, Первый_Запуск = 1 };
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "Save.json"), JsonUtility.ToJson(sv));
		var s = Scene(true);
		Assert.Equal(sv.FPS * 10, Application.targetFrameRate);
		Assert.True(Camera.main.allowMSAA);
		Assert.Equal(sv.Volume / 10, Volume(s));
		var filter = Camera.main.GetComponent<CameraFilterPack_Color_BrightContrastSaturation>();
		// Brightness 90 and contrast 100 become 0.9 and 1; saturation also reads 0.9.
		Assert.Equal((0.9f, 1f, 0.9f), (filter.Brightness, filter.Contrast, filter.Saturation));
		Assert.Equal(sv.Дальность_прорисовки, Camera.main.farClipPlane);
		// Terrain values come from the save: pixel error 200 − 80, base map distance 20 × 100,
		// detail distance 40 as stored.
		Assert.Equal((200f - 80, 20 * 100f, 40f), (s.mup.heightmapPixelError, s.mup.basemapDistance, s.mup.detailObjectDistance));
		Assert.Equal((800, 480), (Display.main.renderingWidth, Display.main.renderingHeight));
		// On the in-game path the FPS label stays empty, unlike the menu path where it shows the
		// rate.
		Assert.Equal("", s.FPS_Text.text);
		NoExceptions();
	}
}
