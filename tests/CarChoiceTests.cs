/*
 * Drives the car menu component ITEM, with an empty GameObject in every slot: Uslovia chooses a
 * car and saves the choice, ofcartotrass switches between menu panels, and spawn places the chosen
 * car.
 */
using UnityEngine;
using Xunit;

public class CarChoiceTests : EngineTest
{
	[Fact]
	public void CarChoice()
	{
		var item = new GameObject("Menu").AddComponent<ITEM>();
		item.C1 = new GameObject("C1"); item.C2 = new GameObject("C2"); item.C3 = new GameObject("C3");
		item.Car1 = new GameObject("Car1"); item.Car2 = new GameObject("Car2"); item.Car3 = new GameObject("Car3");
		item.Car2.transform.position = new Vector3(5, 0, 5);
		item.Spawnod = new GameObject("Spawnod");
		item.one = new GameObject("cam1").AddComponent<Camera>();
		item.two = new GameObject("cam2").AddComponent<Camera>();
		item.ChooseCar = new GameObject("cars"); item.ChooseTrass = new GameObject("tracks");
		item.TopMenu = new GameObject("top"); item.loadscreen1 = new GameObject("load");
		item.loadscreen1.SetActive(false);

		// Choosing index 1 leaves only C2 shown and stores 1 under spawnInfo.
		item.Uslovia(1);
		Assert.False(item.C1.activeSelf);
		Assert.True(item.C2.activeSelf);
		Assert.False(item.C3.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("spawnInfo"));

		// Steps 0, 1 and 2 each show a different panel: the track choice, the car choice, then the
		// loading screen.
		item.ofcartotrass(0);
		Assert.False(item.one.gameObject.activeSelf);
		Assert.True(item.ChooseTrass.activeSelf);
		item.ofcartotrass(1);
		Assert.True(item.ChooseCar.activeSelf);
		item.ofcartotrass(2);
		Assert.True(item.loadscreen1.activeSelf);

		item.spawn();
		item.spawn();
		var cars = Object.FindObjectsOfType<Transform>();
		// Car2 sits at (5,0,5), so its copy at the origin is not placed where Car2 is; two spawn
		// calls still leave one copy.
		Assert.Single(cars, t => t.name == "Car2(Clone)" && t.position == Vector3.zero);
		Assert.False(item.Spawnod.activeSelf);
	}
}
