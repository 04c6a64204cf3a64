using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests {
	[Fact]
	public void DoorOpenAnywhereOpensSavesAndPlaysSound(){
		Game.Build();
		Scene.Start();
		Game.Send("DoorAnywhere", "Open");
		MapDoorControl door= Game.Get<MapDoorControl>("DoorAnywhere");
		Assert.Equal("tile_door_open", door._draw.spriteName);
		Assert.Equal(DoorType.Opened, door._type);
		Assert.Contains("sound: opendoor", Game.Output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("door_DoorAnywhere"));
	}

	[Fact]
	public void DoorOpensOnlyFromItsSideNeverWithoutKeyAndOnce(){
		Game.Build();
		Scene.Start();
		MapDoorControl door= Game.Get<MapDoorControl>("DoorAnywhere");
		Transform player= MapControl.Instance._player.transform;
		UILabel tip= Utils.Instance._tip;
		// Each tuple is a door type and the unit step towards the side it opens from; for
		// OpenFromLeft (-1, 0) the player is first put at (595, 495), the wrong side, and then at
		// (395, 495), where the door opens.
		var sides= new[]{ (DoorType.OpenFromLeft, -1, 0), (DoorType.OpenFromRight, 1, 0), (DoorType.OpenFromDownward, 0, -1), (DoorType.OpenFromUpward, 0, 1) };
		foreach(var (type, dx, dy) in sides){
			door._type= type;
			// The tip is cleared each round so the locked-side message must be set again by this
			// round's refusal.
			tip.text= "";
			player.localPosition= new Vector3(500-dx*100-5, 500-dy*100-5, 0);
			door.Open();
			Assert.Equal(type, door._type);
			Assert.Equal("It seems locked from the other side", tip.text);
			player.localPosition= new Vector3(500+dx*100-5, 500+dy*100-5, 0);
			door.Open();
			Assert.Equal(DoorType.Opened, door._type);
		}

		// With Chinese as the language, the refusal tip for a missing key comes from the Chinese
		// text.
		Localization.language= "Chinese";
		Game.Send("DoorGoldKey", "Open");
		Assert.Equal(DoorType.OpenWithKeyGold, Game.Get<MapDoorControl>("DoorGoldKey")._type);
		Assert.Equal("我没有对应的钥匙打开这扇门", tip.text);

		// The output buffer is emptied so that any sound line printed from here on would show up
		// in the check below.
		tip.text= "";
		Game.Output.GetStringBuilder().Clear();
		// The door is already Opened, so a second Open leaves the tip untouched.
		door.Open();
		Assert.Equal("", tip.text);
		// SetOpen with the string "false" shows the open sprite and type, yet it plays no sound
		// and writes no door save key, unlike Open.
		Game.Send("DoorGoldKey", "SetOpen", "false");
		Assert.Equal("tile_door_open", Game.Get<MapDoorControl>("DoorGoldKey")._draw.spriteName);
		Assert.Equal(DoorType.Opened, Game.Get<MapDoorControl>("DoorGoldKey")._type);
		Assert.Equal("", Game.Output.ToString());
		Assert.False(PlayerPrefs.HasKey("door_DoorGoldKey"));
	}

	[Fact]
	public void EnemyStartShowsNameColourShaderIconAndKey(){
		Game.Build();
		Scene.Start();
		MapEnemyControl enemy= Game.Get<MapEnemyControl>("Enemy");
		UILabel name= enemy.transform.GetChild(0).GetComponent<UILabel>();
		// Start has set the enemy's tile position, its name label, yellow shader, texture and a
		// key icon 60 units above it.
		Assert.Equal(new Vector2(4, 2), enemy._pos);
		Assert.Equal("Skeleton", name.text);
		Assert.Equal(new Color(1, 215f/255, 0), name.color);
		Assert.Equal("ShaderYellow(Clone)", enemy.transform.GetChild(2).gameObject.name);
		Assert.Equal("skeleton", enemy._draw.mainTexture.name);
		// Start leaves the drawn texture without a TileControl.
		Assert.Null(enemy._draw.GetComponent<TileControl>());
		Assert.Equal("KeyShow(Clone)", enemy.transform.GetChild(3).gameObject.name);
		Assert.Equal(60, enemy.transform.GetChild(3).localPosition.y);
	}

	[Fact]
	public void EnemyNameTakesSkillAndColourFollowsBossThenType(){
		Game.Build();
		MapEnemyControl enemy= Game.Get<MapEnemyControl>("Enemy");
		UILabel name= enemy.transform.GetChild(0).GetComponent<UILabel>();
		// A name from the added skill is put in front of the enemy's own name.
		enemy._additionSkill= new GameObject().AddComponent<SkillBase>();
		enemy._additionSkill._name= "Fierce";
		var cases= new[]{ (true, MapEnemyControl.MapEnemyType.Gold, new Color(1, 100f/255, 0)),
			(false, MapEnemyControl.MapEnemyType.Rare, new Color(119f/255, 92f/255, 145f/255)),
			(false, MapEnemyControl.MapEnemyType.Blue, new Color(45f/255, 76f/255, 130f/255)),
			(false, MapEnemyControl.MapEnemyType.Normal, new Color(215f/255, 200f/255, 195f/255)) };
		// Start is sent again for each case: a boss always gets the first colour, and otherwise
		// the colour follows the enemy type.
		foreach(var (boss, type, color) in cases){
			enemy._isBoss= boss;
			enemy._type= type;
			enemy.gameObject.SendMessage("Start");
			Assert.Equal(color, name.color);
		}
		Assert.Equal("FierceSkeleton", name.text);
		// After four Starts, exactly one child whose name begins with "Shader" remains, so
		// repeated Starts do not pile up shader children.
		string[] shaders= Enumerable.Range(0, enemy.transform.childCount).Select(i => enemy.transform.GetChild(i).gameObject.name).Where(n => n.StartsWith("Shader")).ToArray();
		Assert.Equal(new[]{ "ShaderPurple(Clone)" }, shaders);
	}

	[Fact]
	public void EnemyPatrolsAfterItsDelayAndTurnsBack(){
		Game.Build();
		Scene.Start();
		MapEnemyControl enemy= Game.Get<MapEnemyControl>("Enemy");
		// With a delay of 1, the enemy waits one turn before each step: turn 1 waits at x 400,
		// turn 2 steps right to 500, turns 3 and 4 reach 600, and turns 5 and 6 bring it back left
		// to 500.
		enemy._move_delay= 1;
		enemy.GoTurn();
		Assert.Equal(MoveDir.NotMove, enemy._last_move_dir);
		Assert.Equal(400, enemy.transform.localPosition.x);
		enemy.GoTurn();
		Assert.Equal(MoveDir.Right, enemy._last_move_dir);
		Assert.Equal(new Vector2(4, 2), enemy._last_pos);
		Assert.Equal(500, enemy.transform.localPosition.x);
		// Facing is shown by the sign of the drawn child's x scale: 1 when moving right and -1
		// when moving left.
		Assert.Equal(1, enemy._draw.transform.localScale.x);
		enemy.GoTurn();
		enemy.GoTurn();
		Assert.Equal(600, enemy.transform.localPosition.x);
		enemy.GoTurn();
		enemy.GoTurn();
		Assert.Equal(MoveDir.Left, enemy._last_move_dir);
		Assert.Equal(500, enemy.transform.localPosition.x);
		Assert.Equal(-1, enemy._draw.transform.localScale.x);
	}

	[Fact]
	public void NpcShowsOnlyInProgressRangeWhileHeroLocked(){
		Game.Build();
		GameObject npc= Scene.Find("NPC");
		MapNPCControl ctrl= npc.GetComponent<MapNPCControl>();
		Scene.Start();
		Assert.True(npc.activeSelf);
		// With default limits the NPC is shown once Scene.Start runs, and its label is drawn at
		// depth 29.
		Assert.Equal(29, npc.transform.GetChild(0).GetComponent<UILabel>().depth);
		// A minimum progress above the current one hides the NPC, and raising the saved progress
		// to GuideOver shows it again.
		ctrl._progress_min= GameProgress.Act1guaidHard6_LevelUp;
		ctrl.RefreshState();
		Assert.False(npc.activeSelf);
		DataControl.Instance._game_progress= GameProgress.GuideOver;
		ctrl.RefreshState();
		Assert.True(npc.activeSelf);
		// A maximum below the current progress hides it as well.
		ctrl._progress_max= GameProgress.Act1guaidHard6_LevelUp;
		ctrl.RefreshState();
		Assert.False(npc.activeSelf);
		ctrl._progress_max= GameProgress.GuideOver;
		// Hero 1 being unlocked hides the NPC when it is set to hide on that hero's unlock.
		ctrl._disable_when_hero_unlock= 1;
		DataControl.Instance._heros[1]._state._unlocked= true;
		ctrl.RefreshState();
		Assert.False(npc.activeSelf);
		DataControl.Instance._heros[1]._state._unlocked= false;
		// Even with the hero locked again, an NPC that calls OpenShop is inactive after Start.
		ctrl._invoke_func= "OpenShop";
		npc.SendMessage("Start");
		Assert.False(npc.activeSelf);
	}

	[Fact]
	public void DreamChestLidOpensOnce(){
		Game.Build();
		Scene.Start();
		MapDreamChestControl chest= Game.Get<MapDreamChestControl>("DreamChest");
		Assert.Equal(new Vector2(3, 4), chest._pos);
		chest.Open();
		Assert.Equal(new Vector3(30, 25, 0), chest._chest_top.localPosition);
		chest._chest_top.localPosition= Vector3.zero;
		chest.Open();
		Assert.Equal(Vector3.zero, chest._chest_top.localPosition);
	}

	[Fact]
	public void PetFadesRisesShowsItsMessageAndIsDestroyed(){
		Game.Build();
		BattlePet pet= Game.Get<BattlePet>("Pet");
		Scene.Start();
		// Unity compares a destroyed object equal to null, yet the managed component keeps its
		// fields, so the checks below can still read them.
		Assert.True(pet==null);
		Assert.Equal("pet_cat", pet._pet_tex.mainTexture.name);
		Assert.Equal(0, pet._pet_tex.alpha);
		Assert.Equal(-100, pet.transform.localPosition.y);
		Assert.True(pet._pet_label.activeSelf);
		Assert.Equal("Meow", pet._pet_label.GetComponent<UILabel>().text);

		pet.Setup("pet_cat", false, "");
		pet.gameObject.SendMessage("Start");
		Assert.False(pet._pet_label.activeSelf);
		Assert.Equal(-100, pet.transform.localPosition.y);
	}

	[Fact]
	public void KillPlaysAttackSound(){
		Game.Build();
		Scene.Start();
		// Scene.Start runs a kill, which prints the normal attack sound.
		Assert.Contains("sound: normal_attack", Game.Output.ToString());
	}

	[Fact]
	public void EffectShiftsForWideScreen(){
		Game.Build();
		Scene.Start();
		// The Effect object's x is moved from its scene value to 108.75 during Scene.Start.
		Assert.Equal(108.75f, Scene.Find("Effect").transform.localPosition.x);
	}

	[Fact]
	public void AltarShowsDiscountedPricesAndIsUsedOnce(){
		Game.Build();
		Scene.Start();
		// The altar takes the chest as its target. While it shows, the map move buttons are
		// hidden.
		OpenJiTanControl jitan= OpenJiTanControl.Instance;
		Game.Send("JiTan", "Show", Scene.Find("Chest"));
		Assert.True(jitan.IsShowing());
		Assert.False(TouchControl.Instance._map_move_btns.activeSelf);
		// With the pet skill, each price is cut by a quarter and shown as a whole number: 200
		// becomes 150, 150 gives 112.5, which shows as 112, and 99 gives 74.25, which shows as 74.
		Assert.Equal(new[]{ "150", "112", "74" }, jitan._items.Select(i => i._price.text));
		Assert.Equal(new[]{ "bread", "exp_book", "bread" }, jitan._items.Select(i => i._icon.spriteName));
		// Using the altar opens the target chest, closes the panel and brings back the move
		// buttons; showing it again for the same chest does nothing.
		Game.Send("JiTan", "UseJiTan");
		Assert.True(Game.Get<MapChestControl>("Chest")._is_opened);
		Assert.False(jitan.IsShowing());
		Assert.True(TouchControl.Instance._map_move_btns.activeSelf);
		Game.Send("JiTan", "Show", Scene.Find("Chest"));
		Assert.False(jitan.IsShowing());
	}

	[Fact]
	public void AltarWithoutPetSkillKeepsPrices(){
		Game.Build();
		Scene.Start();
		// With no pet skills, the prices stay at their full values.
		MapControl.Instance._pet_skills.Clear();
		Game.Send("JiTan", "Show", Scene.Find("Chest"));
		Assert.Equal(new[]{ "200", "150", "99" }, OpenJiTanControl.Instance._items.Select(i => i._price.text));
	}

	/// <summary>
	/// The scene is built with map1.png as its argument, so Load_All_png_map creates a "map1"
	/// object with one tile child for each pixel.
	/// </summary>
	private static Transform LoadedMap(){
		Game.Build("map1.png");
		Scene.Start();
		Game.Send("MapEditor", "Load_All_png_map");
		return Scene.Find("map1").transform;
	}

	// map1.png, bottom row first: ladder down, normal, block / normal, other colour, normal /
	// block, ladder up, block.
	[Fact]
	public void PngMapBecomesOneTilePerPixelByColour(){
		Transform map= LoadedMap();
		Assert.Equal(9, map.childCount);
		foreach(TileControl tile in map.GetComponentsInChildren<TileControl>()){
			int x= (int)tile._pos.x, y= (int)tile._pos.y;
			// The row-major string "DNBNNNBUB" holds one letter per pixel, and each letter's index
			// in "NBDU" gives the tile type; for example, pixel (0, 0) is 'D', index 2. The odd
			// colour at (1, 1) reads 'N', index 0, so it becomes a normal tile.
			Assert.Equal((TileType)"NBDU".IndexOf("DNBNNNBUB"[y*3+x]), tile._type);
			Assert.Equal(new Vector3(x*100, y*100, 0), tile.transform.localPosition);
		}
	}

	[Fact]
	public void TilesBecomeAtlasSpritesByType(){
		Transform map= LoadedMap();
		// Child 1 (x 0, y 1) is retyped as TransportOut, and the expected list shows it drawn with
		// a ladder_up sprite at 110 by 142.
		map.GetChild(1).GetComponent<TileControl>()._type= TileType.TransportOut;
		// A tile placed under the enemy has its TileControl removed by SetToUISprite and gets no
		// sprite.
		GameObject underEnemy= new GameObject("UnderEnemy");
		underEnemy.transform.parent= Scene.Find("Enemy").transform;
		underEnemy.AddComponent<TileControl>();
		Game.Send("MapEditor", "SetToUISprite");

		// Children are ordered by x, then y.
		var expected= new[]{ (0, "ladder_down", 102, 102, -10), (1, "ladder_up", 110, 142, -1), (2, "wall_", 102, 130, -2),
			(4, "floor_", 102, 102, -11), (5, "ladder_up", 110, 142, -2) };
		foreach(var (i, sprite, width, height, depth) in expected){
			GameObject tile= map.GetChild(i).gameObject;
			UISprite s= tile.GetComponent<UISprite>();
			// Sprite names are checked by prefix only, so the wall and floor names may carry any
			// suffix.
			Assert.StartsWith(sprite, s.spriteName);
			Assert.Equal((width, height, depth), (s.width, s.height, s.depth));
			Assert.Same(Scene.Find("MapEditor").GetComponent<MapEditorControl>().atlas, s.atlas);
			// The conversion replaces any UITexture with a UISprite from the editor's atlas and
			// leaves each tile with no children.
			Assert.Null(tile.GetComponent<UITexture>());
			Assert.Equal(0, tile.transform.childCount);
		}
		Assert.Null(underEnemy.GetComponent<TileControl>());
		Assert.Null(underEnemy.GetComponent<UISprite>());
	}
}
