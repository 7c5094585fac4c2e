/*
 * Checks four display-setting components after one loop step: a screen-resolution dropdown filled
 * from Screen.resolutions, a dropdown of fixed render sizes, a slider-driven render scale with
 * level-of-detail setup on tagged objects, and a material property taken from a field. Each
 * component is wired with its UI references and all are activated together so their start-up code
 * runs in the same step. Width and height are read before that step so later checks compare
 * against the starting screen size.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LightweightPipeline;
using UnityEngine.UI;
using Xunit;

public class ResolutionTests : EngineTest
{
	/// <summary>
	/// Formats a size the way the render-size options are written, with no spaces, unlike the
	/// resolution dropdown's "w x h" text.
	/// </summary>
	static string Size(int w, int h) { return w + "x" + h; }

	[Fact]
	public void Resolution()
	{
		var cam = new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
		var screen = Make<SCREEN>();
		screen.resolutionDropdown = new GameObject("dd").AddComponent<Dropdown>();
		screen.resolutionDropdown.captionText = new GameObject("caption").AddComponent<Text>();
		var res = Make<Resolutions>();
		var sizes = new List<string> { "480x320", "800x480", "1024x600", "1280x800", "1920x1080", "2160x1080", "3840x2160" };
		res.gameObject.AddComponent<Dropdown>().AddOptions(sizes);
		var std = Make<StandartSettings>();
		std.Graphic = new GameObject("g").AddComponent<Slider>();
		std.Graphic.maxValue = 20;
		std.LWPA = new LightweightPipelineAsset();
		var img = Make<RendetSettings>();
		img.gameObject.AddComponent<Image>().material = new Material((Shader)null);
		img.LocalSize = 2.5f;
		var lods = Enumerable.Range(0, 2).Select(i => new GameObject("tree" + i) { tag = "Add_Lod" }).ToArray();
		foreach (var t in lods) t.AddComponent<MeshRenderer>();
		int w = Screen.width, h = Screen.height;
		foreach (var c in new Component[] { screen, res, std, img }) c.gameObject.SetActive(true);
		PlayerLoop.Step();

		var all = Screen.resolutions;
		var options = screen.resolutionDropdown.options.Select(o => o.text).ToArray();
		Assert.Equal(all.Select(r => r.width + " x " + r.height), options);
		// Index of the starting screen size in the list; the dropdown should select it and show
		// its text as the caption.
		int current = System.Array.FindIndex(all, r => r.width == w && r.height == h);
		Assert.Equal(current, screen.resolutionDropdown.value);
		Assert.Equal(options[current], screen.resolutionDropdown.captionText.text);
		Screen.fullScreen = false;
		screen.SetResolution(0);
		Assert.Equal((all[0].width, all[0].height, false), (Screen.width, Screen.height, Screen.fullScreen));

		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal((float)w / h, cam.aspect);
		// Before any option is picked the render size is 1280x720.
		Assert.Equal("1280x720", Size(Display.main.renderingWidth, Display.main.renderingHeight));
		Assert.Equal(2.5f, img.GetComponent<Image>().material.GetFloat("_size"));
		var dd = res.GetComponent<Dropdown>();
		for (int i = 0; i < sizes.Count; i++)
		{
			dd.value = i;
			res.SetResolution();
			Assert.Equal(sizes[i], Size(Display.main.renderingWidth, Display.main.renderingHeight));
		}

		// 16 on a slider whose maximum is 20 gives render scale 16 / 20 = 0.8.
		std.Graphic.value = 16;
		std.Setresolution();
		Assert.Equal(16 / 20f, std.LWPA.renderScale);
		std.Find();
		Assert.Equal(lods, std.AllObjectsOfLods);
		std.SetLods();
		foreach (var t in lods)
		{
			var lod = Assert.Single(t.GetComponent<LODGroup>().GetLODs());
			Assert.Same(t.GetComponent<Renderer>(), Assert.Single(lod.renderers));
		}
		// The removal check waits one step, since destroyed components disappear only at the end
		// of the frame.
		std.Clear();
		PlayerLoop.Step();
		Assert.All(lods, t => Assert.Null(t.GetComponent<LODGroup>()));
	}
}
