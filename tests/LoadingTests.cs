/*
 * Drives the level loader, the colour-wipe splash, the video splash and the video-end logger in
 * turn, checking the scene each one requests and what it shows frame by frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class LoadingTests : EngineTest
{
	[Fact]
	public void Loading()
	{
		var loader = Make<LevelLoader>();
		var anim = loader.gameObject.AddComponent<Animator>();
		loader.ScreenLoad = new GameObject("splash");
		// Off at first so the test can see Loadlevel turn it on.
		loader.ScreenLoad.AddComponent<Image>().raycastTarget = false;
		loader.ScreenLoad.SetActive(false);
		loader.slid = new GameObject("bar").AddComponent<Image>();
		loader.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		loader.gameObject.SetActive(true);
		PlayerLoop.Step();

		loader.Loadlevel(2);
		var img = loader.ScreenLoad.GetComponent<Image>();
		Assert.True(loader.ScreenLoad.activeSelf);
		Assert.Same(loader.sprites[2], img.sprite);
		Assert.True(img.raycastTarget);
		Assert.Equal("load", anim.GetCurrentStateName(0));
		loader.PLAY();
		Assert.Equal(2, SceneManager.RequestedScene);
		var bar = new List<float> { loader.slid.fillAmount };
		// Entry 0 is taken before any step; six more samples follow, one per frame.
		for (int i = 0; i < 6; i++) { PlayerLoop.Step(); bar.Add(loader.slid.fillAmount); }
		// The bar shows the progress of the frame before, scaled by 1/0.64 and capped at full.
		var expected = bar.Select((_, i) => Mathf.Clamp01(Mathf.Max(0, i - 1) * SceneManager.ProgressPerFrame / 0.64f));
		// At sample i the expected fill is (i - 1) times the per-frame progress divided by 0.64,
		// so samples 0 and 1 are both 0.
		Assert.Equal(expected, bar);

		var splash = Make<zastavka>();
		splash.img1 = new GameObject("img1").AddComponent<Image>();
		splash.img2 = new GameObject("img2").AddComponent<Image>();
		splash.img1.fillAmount = splash.img2.fillAmount = 0;
		// Red shades 0 to 0.6 tell each wipe step apart.
		var cols = Enumerable.Range(0, 7).Select(i => new Color(i / 10f, 0, 0)).ToArray();
		splash.img2.color = cols[0];
		(splash.col1, splash.col2, splash.col3, splash.col4, splash.col5, splash.col6) = (cols[1], cols[2], cols[3], cols[4], cols[5], cols[6]);
		splash.anim = new GameObject("logo").AddComponent<Animator>();
		splash.anim.enabled = false;
		splash.gameObject.SetActive(true);
		var wiped = new List<Color>();
		// Stops when the splash switches its logo animator on, or after 1000 frames.
		for (int i = 0; i < 1000 && !splash.anim.enabled; i++)
		{
			PlayerLoop.Step();
			if (!wiped.Contains(splash.img2.color)) wiped.Add(splash.img2.color);
		}
		// img2 passes through cols 0 to 5 in order, and img1 ends on the last one.
		Assert.Equal(cols.Take(6), wiped);
		Assert.Equal(cols[6], splash.img1.color);
		Assert.True(splash.anim.enabled);
		splash.GoMenu();
		Assert.Equal(1, Application.RequestedScene);

		var zl = Make<zastavka_Load>();
		zl.Video = splash.anim;
		zl.Video.enabled = false;
		zl.Video_Play();
		Assert.True(zl.Video.enabled);
		zl.load(3);
		Assert.Equal(3, Application.RequestedScene);

		var video = Make<VideoPlayerSetup>();
		video.gameObject.AddComponent<VideoPlayer>().clip = new VideoClip { frameCount = 3, frameRate = 30 };
		NoExceptions();
		// Cleared after NoExceptions, so only the video's own lines are counted.
		Debug.Logs.Clear();
		video.gameObject.SetActive(true);
		PlayerLoop.Run(10);
		var playing = Debug.Logs.Count(l => l == "VIDEO IS PLAYING");
		Assert.True(playing > 0);
		// One line per frame over 10 frames; every line after the playing ones reports the end.
		Assert.Equal(10, Debug.Logs.Count);
		Assert.Equal("VIDEO IS OVER", Debug.Logs.Last());
		Assert.All(Debug.Logs.Skip(playing), l => Assert.Equal("VIDEO IS OVER", l));
	}
}
