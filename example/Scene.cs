// The game's scene, built in code as the engine would load it: the objects, the components on them
// and every public field that the scripts read, with blank placeholder art named by what it shows.
// The program here and the tests start from it, tap its objects by name and read what it shows.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Scene {
	public static readonly string[] modes = { "StepUp", "Random", "Reverse", "Timed", "Result", "Array" };
	public static readonly string[] difficulties = { "Normal", "Quarter", "Appear" };

	public readonly ResourcesManager resources;
	public readonly GameObject scene_GameMenu, scene_Play;
	public readonly GameMenuController menu;
	public readonly LayerSelectController select;
	public readonly LayerBestController best;
	public readonly GamePlayController gamePlay;
	public readonly List<BlockNumber> tiles;
	public readonly QuestboardController questboard;
	public readonly ScoreboardController scoreboard;
	public readonly ButtonHintController buttonHint;
	public readonly LayerFinishGameController layerFinish;

	readonly Dictionary<string, GameObject> targets = new Dictionary<string, GameObject>();
	Vector3 pointer;
	bool pressing, releasing, escape;

	public Scene(){
		Add<Camera>("Main Camera", null);
		resources = Add<ResourcesManager>("ResourcesManager", null);
		resources.SP_Digit = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();
		resources.SP_Math = new[] { new Sprite("+"), new Sprite("-") };
		resources.SP_Block = new[] { new Sprite("plain"), new Sprite("shown"), new Sprite("wrong") };
		resources.SP_SelectButton = new[] { new Sprite("off"), new Sprite("on") };
		foreach(var sound in new[] { "sound_Button", "sound_Finish", "sound_Rewarded", "sound_NextQuest" }){
			Wire(resources, sound, resources.gameObject.AddComponent<AudioSource>());
		}
		resources.sound_Musics = new[] { resources.gameObject.AddComponent<AudioSource>(), resources.gameObject.AddComponent<AudioSource>() };

		scene_GameMenu = new GameObject("scene_GameMenu");
		scene_Play = new GameObject("scene_Play");
		scene_Play.SetActive(false);

		menu = scene_GameMenu.AddComponent<GameMenuController>();
		menu.layer_Best = new GameObject("layer_Best", scene_GameMenu);
		menu.layer_Best.SetActive(false);
		menu.col2_btn_Rate = Collider("btn_Rate", scene_GameMenu);
		menu.col2_btn_Best = Collider("btn_Best", scene_GameMenu);
		menu.col2_btn_GetHint = Collider("btn_GetHint", scene_GameMenu);
		menu.spr_hint_digit_0 = Renderer("hint_digit_0", scene_GameMenu);
		menu.spr_hint_digit_1 = Renderer("hint_digit_1", scene_GameMenu);

		select = Add<LayerSelectController>("layer_Select", scene_GameMenu);
		select.scene_GameMenu = scene_GameMenu;
		select.scene_Play = scene_Play;
		select.obj_BoardDifficult = new GameObject("obj_BoardDifficult", select.gameObject);
		select.btn_Play = Button("btn_Play", select.gameObject);
		select.btn_Play.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		select.col2_btn_Play = select.btn_Play.GetComponent<Collider2D>();
		select.btn_GetTime = Button("btn_GetTime", select.gameObject);
		select.col2_btn_GetTime = select.btn_GetTime.GetComponent<Collider2D>();
		select.spr_btn_Mode = modes.Select(mode => SelectButton(select, mode, "btn_" + mode, select.gameObject))
			.Append(Renderer("btn_Ninjutsu", select.gameObject, resources.SP_SelectButton[0])).ToArray();
		select.spr_btn_Difficult = difficulties.Select(difficulty => SelectButton(select, difficulty, "btn_" + difficulty, select.obj_BoardDifficult)).ToArray();
		select.gui_textMode = Add<GUIText>("gui_textMode", select.gameObject);
		select.gui_textDifficult = Add<GUIText>("gui_textDifficult", select.gameObject);

		best = menu.layer_Best.AddComponent<LayerBestController>();
		best.spr_btn_Mode = modes.Select(mode => SelectButton(best, mode, "best_" + mode, menu.layer_Best)).ToArray();
		best.col2_btn_Leaderboard = Collider("best_Leaderboard", menu.layer_Best);
		best.col2_btn_Back = Collider("best_Back", menu.layer_Best);
		Digits(best, "spr_normal_digit_", 4, menu.layer_Best);
		Digits(best, "spr_quarter_digit_", 4, menu.layer_Best);
		Digits(best, "spr_appear_digit_", 4, menu.layer_Best);

		gamePlay = scene_Play.AddComponent<GamePlayController>();
		gamePlay.scene_GameMenu = scene_GameMenu;
		gamePlay.obj_poolNumbers = new GameObject("obj_poolNumbers", scene_Play);
		gamePlay.col2_btn_Pause = Collider("btn_Pause", scene_Play);
		gamePlay.gui_TextMode = Add<GUIText>("gui_TextMode", scene_Play);
		gamePlay.gui_TextDifficult = Add<GUIText>("gui_TextDifficult", scene_Play);

		tiles = Enumerable.Range(0, 63).Select(id => Tile(id, gamePlay.obj_poolNumbers)).ToList();
		gamePlay.obj_poolNumbers.AddComponent<GenerateNumbers>().POOL_Numbers = tiles;

		questboard = Add<QuestboardController>("Questboard", scene_Play);
		questboard.BLOCK_Quests = Enumerable.Range(0, 9).Select(i => Digits(Add<BlockQuest>("quest_" + i, questboard.gameObject), "spr_digit_", 2, null)).ToArray();
		questboard.block_Math = Add<BlockMath>("math", questboard.gameObject);
		questboard.block_Math.spr_math = questboard.block_Math.gameObject.AddComponent<SpriteRenderer>();

		scoreboard = Digits(Add<ScoreboardController>("Scoreboard", scene_Play), "spr_digit_", 4, null);
		buttonHint = Digits(Button("btn_Hint", scene_Play).AddComponent<ButtonHintController>(), "spr_digit_", 2, null);

		layerFinish = Add<LayerFinishGameController>("layer_FinishGame", scene_Play);
		layerFinish.gameObject.SetActive(false);
		gamePlay.layer_FinishGame = layerFinish;
		layerFinish.obj_Finish = new GameObject("obj_Finish", layerFinish.gameObject);
		layerFinish.obj_Pause = new GameObject("obj_Pause", layerFinish.gameObject);
		layerFinish.obj_best = new GameObject("obj_best", layerFinish.obj_Finish);
		Digits(layerFinish, "spr_time_digit_", 4, layerFinish.obj_Finish);
		Digits(layerFinish, "spr_best_digit_", 4, layerFinish.obj_Finish);
		layerFinish.btn_3Hint = Button("btn_3Hint", layerFinish.obj_Finish);
		layerFinish.col2_btn_3Hint = layerFinish.btn_3Hint.GetComponent<Collider2D>();
		layerFinish.col2_btn_Retry = Collider("btn_Retry", layerFinish.obj_Finish);
		layerFinish.col2_btn_Share = Collider("btn_Share", layerFinish.obj_Finish);
		layerFinish.col2_btn_Back = Collider("btn_Back", layerFinish.obj_Pause);
		layerFinish.col2_btn_1Hint = Collider("btn_1Hint", layerFinish.obj_Pause);
		layerFinish.col2_btn_Menu = Collider("btn_Menu", layerFinish.gameObject);
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new(){
		return new GameObject(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Sets a public field by its name, as the engine does when it loads a scene.
	/// </summary>
	static void Wire(Component component, string field, object value){
		component.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance).SetValue(component, value);
	}

	static SpriteRenderer Renderer(string name, GameObject parent, Sprite sprite = null){
		var renderer = Add<SpriteRenderer>(name, parent);
		renderer.sprite = sprite;
		return renderer;
	}

	/// <summary>
	/// Fields prefix0 to prefix(count-1), each a digit renderer under parent, or under the component's
	/// own object when parent is null.
	/// </summary>
	static T Digits<T>(T component, string prefix, int count, GameObject parent) where T : Component {
		for(int i = 0; i < count; i++){
			Wire(component, prefix + i, Renderer(prefix + i, parent ?? component.gameObject));
		}
		return component;
	}

	/// <summary>
	/// A tappable object with its collider, at a place of its own, right of the board.
	/// </summary>
	GameObject Button(string name, GameObject parent){
		var button = new GameObject(name, parent);
		button.transform.position = new Vector3(20 + 2 * targets.Count, 0);
		button.AddComponent<Collider2D>();
		targets[name] = button;
		return button;
	}

	Collider2D Collider(string name, GameObject parent){
		return Button(name, parent).GetComponent<Collider2D>();
	}

	/// <summary>
	/// A mode or difficulty button, shown off, whose collider goes to the layer's col2_btn_ field.
	/// </summary>
	SpriteRenderer SelectButton(Component layer, string choice, string name, GameObject parent){
		var button = Button(name, parent);
		Wire(layer, "col2_btn_" + choice, button.GetComponent<Collider2D>());
		var renderer = button.AddComponent<SpriteRenderer>();
		renderer.sprite = resources.SP_SelectButton[0];
		return renderer;
	}

	/// <summary>
	/// Tile id, in row id / 9 and column id % 9 of the board, tapped by its id.
	/// </summary>
	BlockNumber Tile(int id, GameObject pool){
		var tile = new GameObject(id.ToString(), pool);
		tile.transform.position = new Vector3(2 * (id % 9), -2 * (id / 9));
		tile.AddComponent<Collider2D>();
		targets[tile.name] = tile;
		var block = tile.AddComponent<BlockNumber>();
		block.spr_block = tile.AddComponent<SpriteRenderer>();
		block.spr_block.sprite = resources.SP_Block[0];
		block.obj_number = new GameObject("obj_number", tile);
		block.spr_digit_0 = Renderer("spr_digit_0", block.obj_number);
		block.spr_digit_1 = Renderer("spr_digit_1", block.obj_number);
		block.SOUND_numbers = new[] { tile.AddComponent<AudioSource>(), tile.AddComponent<AudioSource>(), tile.AddComponent<AudioSource>() };
		return block;
	}

	//========================================= Input and frames =========================================

	/// <summary>
	/// The pointer goes down on the named active object in the next frame and comes up in the one
	/// after. False, and nothing tapped, when no such object is up.
	/// </summary>
	public bool Tap(string name){
		if(!targets.TryGetValue(name, out var target) || !target.activeInHierarchy){
			return false;
		}
		pointer = target.transform.position;
		pressing = true;
		return true;
	}

	/// <summary>
	/// The Escape key, the phone's back key, comes up in the next frame.
	/// </summary>
	public void Back(){
		escape = true;
	}

	public void Frame(float deltaTime){
		bool down = pressing;
		Engine.Frame(deltaTime, pointer, down, down, releasing, escape);
		releasing = down;
		pressing = false;
		escape = false;
	}

	//========================================= What is shown =========================================

	public static string Shown(SpriteRenderer renderer){
		return renderer.sprite != null ? renderer.sprite.name : " ";
	}

	/// <summary>
	/// The digits of a component's digit renderers prefix0, prefix1, …
	/// </summary>
	public static string Digits(Component component, string prefix){
		var digits = new StringBuilder();
		for(FieldInfo field; (field = component.GetType().GetField(prefix + digits.Length)) != null;){
			digits.Append(Shown((SpriteRenderer)field.GetValue(component)));
		}
		return digits.ToString();
	}

	/// <summary>
	/// The names of the choices whose buttons show the selected sprite.
	/// </summary>
	static string Selected(SpriteRenderer[] buttons, string[] names){
		return string.Join(" ", names.Where((name, i) => buttons[i].sprite.name == "on"));
	}

	/// <summary>
	/// The questboard: the numbers shown, with the sign between the first two when it is shown.
	/// </summary>
	public string Quest(){
		var shown = questboard.BLOCK_Quests.Where(block => block.gameObject.activeInHierarchy).Select(block => Digits(block, "spr_digit_")).ToList();
		if(questboard.block_Math.gameObject.activeInHierarchy){
			shown.Insert(1, Shown(questboard.block_Math.spr_math));
		}
		return string.Join(" ", shown);
	}

	/// <summary>
	/// A tile as id:digits followed by * when shown by a hint or right, x when wrong, and q when its
	/// number is turned; blank digits when its number is hidden or the tile is gone.
	/// </summary>
	public static string Tile(BlockNumber tile){
		if(!tile.gameObject.activeInHierarchy){
			return $"{tile.name,2}:    ";
		}
		var number = tile.obj_number.transform;
		string digits = number.localScale.x > 0.01f ? Shown(tile.spr_digit_0) + Shown(tile.spr_digit_1) : "  ";
		string block = tile.spr_block.sprite.name == "shown" ? "*" : tile.spr_block.sprite.name == "wrong" ? "x" : " ";
		return $"{tile.name,2}:{digits}{block}{(number.rotation.eulerAngles.z % 360 != 0 ? "q" : " ")}";
	}

	public string Show(){
		var screen = new StringBuilder();
		var layers = new[] { scene_GameMenu, select.btn_Play, menu.layer_Best, scene_Play, layerFinish.obj_Pause, layerFinish.obj_Finish };
		var names = new[] { "menu", "select", "best", "play", "pause", "finish" };
		screen.AppendLine("layers: " + string.Join(" ", names.Where((name, i) => layers[i].activeInHierarchy)));
		var texts = new[] { select.gui_textMode, select.gui_textDifficult, gamePlay.gui_TextMode, gamePlay.gui_TextDifficult };
		screen.AppendLine("texts: " + string.Join(" | ", texts.Where(text => text.gameObject.activeInHierarchy && text.text != null).Select(text => text.text)));
		if(scene_GameMenu.activeInHierarchy){
			screen.AppendLine("menu hints: " + Digits(menu, "spr_hint_digit_"));
			screen.AppendLine("selected: " + Selected(select.spr_btn_Mode, modes.Append("Ninjutsu").ToArray()) + " " + Selected(select.spr_btn_Difficult, difficulties)
				+ (select.btn_GetTime.activeInHierarchy ? ", Get Time shown" : ""));
		}
		if(menu.layer_Best.activeInHierarchy){
			screen.AppendLine("best " + Selected(best.spr_btn_Mode, modes) + ": normal " + Digits(best, "spr_normal_digit_")
				+ " quarter " + Digits(best, "spr_quarter_digit_") + " appear " + Digits(best, "spr_appear_digit_"));
		}
		if(scene_Play.activeInHierarchy){
			screen.AppendLine("quest: " + Quest());
			screen.AppendLine("time: " + Digits(scoreboard, "spr_digit_") + "  hints: " + Digits(buttonHint, "spr_digit_"));
		}
		if(layerFinish.obj_Finish.activeInHierarchy){
			screen.AppendLine("finish: time " + Digits(layerFinish, "spr_time_digit_") + " best " + Digits(layerFinish, "spr_best_digit_")
				+ (layerFinish.obj_best.activeInHierarchy ? " (new best)" : ""));
		}
		if(gamePlay.obj_poolNumbers.activeInHierarchy){
			for(int row = 0; row < 7; row++){
				screen.AppendLine(string.Join(" ", tiles.Skip(9 * row).Take(9).Select(Tile)));
			}
		}
		return screen.ToString();
	}
}
