using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does, on a saved-data file of the test's own, and plays it as a
/// player does: taps by name, frames of a fixed step, and what the screen and the services show.
/// </summary>
public abstract class Player : IDisposable {
	protected const float step = 1f / 64;
	protected readonly string prefs = Path.GetTempFileName();
	protected Scene scene;
	protected StringWriter output;

	/// <summary>
	/// A new start of the program: no object or singleton of the last one is left.
	/// </summary>
	protected void Launch(params (string key, int value)[] saved){
		foreach(var type in typeof(GameDatas).Assembly.GetTypes()){
			type.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
		}
		Engine.Reset();
		PlayerPrefs.path = prefs;
		foreach(var (key, value) in saved){
			PlayerPrefs.SetInt(key, value);
		}
		Console.SetOut(output = new StringWriter());
		scene = new Scene();
		scene.Frame(step);
	}

	protected void Play(string mode, string difficulty = "Normal", params (string key, int value)[] saved){
		Launch(saved);
		Tap("btn_" + mode);
		Tap("btn_" + difficulty);
		Tap("btn_Play");
	}

	protected void Run(float seconds){
		for(int frame = 0; frame < seconds / step; frame++){
			scene.Frame(step);
		}
	}

	protected void Tap(string name){
		Assert.True(scene.Tap(name), name + " is not up");
		scene.Frame(step);
		scene.Frame(step);
	}

	protected BlockNumber TileOf(int value) => scene.tiles.Single(tile => tile.value == value);

	protected void TapValue(int value) => Tap(TileOf(value).name);

	protected int Asked => int.Parse(scene.Quest());

	/// <summary>
	/// Taps each asked number, 63 at most, until the finish panel is up; the numbers asked, in order.
	/// </summary>
	protected int[] PlayToFinish(){
		var asked = new System.Collections.Generic.List<int>();
		while(asked.Count < 63 && !scene.layerFinish.gameObject.activeInHierarchy){
			asked.Add(Asked);
			TapValue(Asked);
		}
		Assert.True(scene.layerFinish.obj_Finish.activeInHierarchy, "no finish panel");
		return asked.ToArray();
	}

	protected int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

	public void Dispose(){
		File.Delete(prefs);
	}
}
