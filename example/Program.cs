// The start: plays the engine's part and nothing more. It builds one scene in code, sends Start to
// every object, then reads lines "ObjectName MethodName [Argument]" and sends each with SendMessage,
// as the engine's buttons do ("type <text>" types into the selected input). After each line it
// prints the scene's active objects, standing in for the renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Static host helpers: Build creates every object, then Start, Find and Print look only at the
/// objects that are active in the hierarchy, and Main calls them in that order.
/// </summary>
public static class Scene {
	/// <summary>
	/// The gift-code server made by the latest Build; a later Build disposes the old one before
	/// replacing it, and Main disposes it once input ends.
	/// </summary>
	public static GiftCodeServer _server;

	// Arguments: PNG map files for the map editor, CODE=COUNT gift codes for the gift-code server,
	// and a language name.
	public static void Build(string[] args){
		if(_server!=null){
			_server.Dispose();
		}
		// Each argument containing '=' becomes one code entry, so "GOLD=50" maps "GOLD" to 50;
		// text after a second '=' is dropped, a repeated code makes ToDictionary throw, and a
		// count that is not a number makes int.Parse throw.
		_server= new GiftCodeServer(args.Where(a => a.Contains('=')).ToDictionary(a => a.Split('=')[0], a => int.Parse(a.Split('=')[1])));
		// Every remaining argument that is not a PNG path is written to the language in turn, so
		// the last one wins: "a.png X=5 German French" leaves "French".
		foreach(string lang in args.Where(a => !a.Contains('=') && !a.EndsWith(".png"))){
			Localization.language= lang;
		}

		GameObject managers= Obj("Managers");
		// Inactive, so the templates parented to it are skipped by Start, Find and Print, which
		// all search only objects active in the hierarchy.
		GameObject prefabs= Obj("Prefabs", managers, 0, 0, false);
		DataControl data= managers.AddComponent<DataControl>();
		data._heros.Add(new DataControl.Hero());
		data._heros.Add(new DataControl.Hero());
		// Placed at pixel (200, 200), which MapControl.GetPlayerPos turns into tile (2, 2):
		// (200+10)/100 is 2 after truncation.
		GameObject player= Obj("Player", null, 200, 200);
		MapControl map= managers.AddComponent<MapControl>();
		map._player= player;
		map._hufus.Add(new HuFu{ _type= HuFu.HuFuType.ZhenShiZhiTong });
		map._pet_skills.Add(new PetSkill{ _type= PetSkill.SkillType.KanJia, _current_value= 25 });
		SoundManager sound= managers.AddComponent<SoundManager>();
		// SoundManager.PlaySound looks clips up by name, so only these two names produce a sound.
		sound._sounds= new[]{ AudioClip.Create("opendoor", 1, 1, 44100, false), AudioClip.Create("normal_attack", 1, 1, 44100, false) };
		sound._background= managers.AddComponent<AudioSource>();
		sound._background.clip= AudioClip.Create("background", 1, 1, 44100, false);
		// Marks the background as playing, so StopBackGround and ResumeBackGround have a state to
		// switch.
		sound._background.Play();
		Utils utils= managers.AddComponent<Utils>();
		utils._tip= Label("Tip", managers, "", false);
		// CheckGiftCardCode appends the code to this address, so code "ABC" is requested as the
		// server's Url followed by "ABC".
		utils._giftcard_url= _server.Url;
		TileManager tiles= managers.AddComponent<TileManager>();
		tiles._shader_yellow_obj= Obj("ShaderYellow", prefabs);
		tiles._shader_purple_obj= Obj("ShaderPurple", prefabs);
		tiles._enemy_keyshow= Obj("KeyShow", prefabs, 0, 60);
		managers.AddComponent<TouchControl>()._map_move_btns= Obj("MoveBtns", managers);
		managers.AddComponent<BattleControl>()._battle_all= Obj("Battle", managers, 0, 0, false);

		// Positions are in tiles and become pixels at 100 per tile, so (5, 5) sits at (500, 500);
		// the left and right doors share tile (3, 2).
		Door("DoorAnywhere", DoorType.OpenAnywhere, 5, 5);
		Door("DoorFromLeft", DoorType.OpenFromLeft, 3, 2);
		Door("DoorFromRight", DoorType.OpenFromRight, 3, 2);
		Door("DoorGoldKey", DoorType.OpenWithKeyGold, 2, 3);

		// Parented to the inactive Prefabs object, so this enemy template never appears in Print
		// and Find cannot reach it.
		GameObject skeleton= Obj("Skeleton", prefabs);
		EnemyBase skeletonBase= skeleton.AddComponent<EnemyBase>();
		skeletonBase._name= "Skeleton";
		UI2DSprite skeletonIcon= Obj("Icon", skeleton).AddComponent<UI2DSprite>();
		skeletonIcon.mainTexture= new Texture2D(1, 1){ name= "skeleton" };
		skeletonBase._draw= skeletonIcon;
		// Pixel (400, 200) is tile (4, 2), the tile the player at (2, 2) reaches by moving right
		// twice.
		GameObject enemy= Obj("Enemy", null, 400, 200);
		MapEnemyControl enemyCtrl= enemy.AddComponent<MapEnemyControl>();
		Label("Name", enemy);
		enemyCtrl._draw= Obj("Draw", enemy).AddComponent<UITexture>();
		enemyCtrl._draw.gameObject.AddComponent<TileControl>();
		enemyCtrl._enemy_objs.Add(skeleton);
		enemyCtrl._enemy_positions.Add(0);
		enemyCtrl._type= MapEnemyControl.MapEnemyType.Gold;
		enemyCtrl._hasKey= true;
		enemyCtrl._move_dir= MoveDir.Right;
		enemyCtrl._move_count= 2;

		// Registered with the shared buffer, so MapBufferManager.ClearBuffer destroys this object.
		MapBufferManager.GetInstance()._maps.Add(Obj("BufferedMap", null, 0, -500));

		GameObject npc= Obj("NPC", null, 100, 300);
		npc.AddComponent<MapNPCControl>();
		Label("Name", npc, "Merchant");

		GameObject dream= Obj("DreamChest", null, 300, 400);
		dream.AddComponent<MapDreamChestControl>()._chest_top= Obj("Lid", dream).transform;

		GameObject chest= Obj("Chest", null, 100, 100);
		MapChestControl chestCtrl= chest.AddComponent<MapChestControl>();
		chestCtrl._random_items.AddRange(new ItemBase[]{ new Bread(), new ExpBook(), new Bread() });
		// Three prices for the three items above, listed in the same order: 200, 150 and 99.
		chestCtrl._random_prices.AddRange(new[]{ 200, 150, 99 });
		chest.AddComponent<MapJiTanControl>();

		Obj("Kill").AddComponent<MapKillControl>();
		Obj("Item", null, 600, 100).AddComponent<MapItemControl>()._invoke_func= "GetKey";
		Obj("Tombstone", null, 600, 300).AddComponent<MapTombstoneControl>()._tombstone= new Tombstone();

		GameObject pet= Obj("Pet", null, 0, -300);
		BattlePet petCtrl= pet.AddComponent<BattlePet>();
		petCtrl._pet_tex= Obj("PetTex", pet).AddComponent<UITexture>();
		petCtrl._pet_label= Label("PetLabel", pet).gameObject;
		// Runs during Build, before Scene.Start sends Start to this object.
		petCtrl.Setup("pet_cat", true, "Meow");

		// Replaces the stub's 1080x1920 screen size before the effect object is created and later
		// started.
		Screen.SetResolution(1536, 2048, false);
		Obj("Effect").AddComponent<ParticleUIFit>();

		GameObject option= Obj("Option");
		OptionControl optionCtrl= option.AddComponent<OptionControl>();
		GameObject dlg= Obj("OptionDlg", option, 0, 0, false);
		optionCtrl._option_dlg= dlg;
		optionCtrl._option_bg= Obj("OptionBg", dlg).AddComponent<UITexture>();
		optionCtrl._sound_inside= Obj("SoundOn", dlg);
		optionCtrl._music_inside= Obj("MusicOn", dlg);
		optionCtrl._freediamond_inside= Obj("FreeDiamondOn", dlg);
		optionCtrl._share_content= Obj("Share", dlg);
		optionCtrl._reddot= Obj("RedDot", optionCtrl._share_content);
		optionCtrl._bottom_btns= Obj("BottomBtns", dlg);
		optionCtrl._control_choose_dlg= Obj("ControlDlg", option, 0, 0, false);
		// Four choices named Control1 to Control4, all under the inactive ControlDlg.
		optionCtrl._control_selections= Enumerable.Range(1, 4).Select(i => Obj("Control"+i, optionCtrl._control_choose_dlg)).ToArray();
		GameObject joystick= Obj("Joystick", Obj("JoystickBase", option));
		optionCtrl._joystick= joystick.AddComponent<CnControls.SimpleJoystick>();
		// An extra component: the object's transform stays the plain Transform its constructor
		// made, so only GetComponent<RectTransform> reaches this one.
		joystick.AddComponent<RectTransform>();
		optionCtrl._duihuan_dlg= Obj("DuiHuanDlg", option, 0, 0, false);
		optionCtrl._duihuan_input= optionCtrl._duihuan_dlg.AddComponent<UIInput>();
		// UIInput.value reads and writes this label's text, so the label must be set before
		// anything reads the value or the "type" command writes it.
		optionCtrl._duihuan_input.label= Label("Code", optionCtrl._duihuan_dlg);
		optionCtrl._duihuan_waiting= Obj("Waiting", optionCtrl._duihuan_dlg, 0, 0, false);

		GameObject jitan= Obj("JiTan");
		OpenJiTanControl jitanCtrl= jitan.AddComponent<OpenJiTanControl>();
		jitanCtrl._open_jitan_dlg= Obj("JiTanDlg", jitan, 0, 0, false);
		jitanCtrl._items= Enumerable.Range(1, 3).Select(i => {
			// Slots spread along x as i*150-300: i = 1, 2, 3 give -150, 0 and 150.
			JiTanItemControl item= Obj("Item"+i, jitanCtrl._open_jitan_dlg, i*150-300).AddComponent<JiTanItemControl>();
			item._icon= Obj("Icon", item.gameObject).AddComponent<UISprite>();
			item._price= Label("Price", item.gameObject);
			return item;
		}).ToArray();

		GameObject editor= Obj("MapEditor");
		MapEditor mapEditor= editor.AddComponent<MapEditor>();
		// One texture for each PNG argument, in the order given; a missing file makes
		// File.ReadAllBytes throw.
		mapEditor._maps= args.Where(a => a.EndsWith(".png")).Select(path => {
			Texture2D tex= new Texture2D(0, 0);
			tex.LoadImage(File.ReadAllBytes(path));
			return tex;
		}).ToArray();
		mapEditor._tile_normal_obj= Tile("TileNormal", prefabs, false);
		mapEditor._tile_block_obj= Tile("TileBlock", prefabs, false);
		// Only the two ladder tiles get an Arrow child.
		mapEditor._tile_ladder_down_obj= Tile("TileLadderDown", prefabs, true);
		mapEditor._tile_ladder_up_obj= Tile("TileLadderUp", prefabs, true);
		mapEditor._tile_parent= Obj("Tiles").transform;
		MapEditorControl editorCtrl= editor.AddComponent<MapEditorControl>();
		editorCtrl.atlas= Obj("Atlas", managers).AddComponent<UIAtlas>();
		editorCtrl.s_normal_names= new[]{ "floor_1", "floor_2" };
		editorCtrl.s_block_names= new[]{ "wall_1", "wall_2" };
		editorCtrl.s_ladderdown= "ladder_down";
		editorCtrl.s_ladderup= "ladder_up";
	}

	// Sends Start to every active object, as the engine does on the first frame.
	public static void Start(){
		// FindObjectsOfType returns a snapshot array, so objects made or activated during Start do
		// not get Start here.
		foreach(GameObject go in Object.FindObjectsOfType(typeof(GameObject))){
			if(go.activeInHierarchy){
				go.SendMessage("Start");
			}
		}
	}

	public static GameObject Find(string name){
		// Names repeat, so this returns the first active match in creation order: "Name" finds the
		// enemy's label, not the NPC's.
		return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.name==name);
	}

	public static void Print(){
		foreach(GameObject go in Object.FindObjectsOfType(typeof(GameObject))){
			// Only root objects start a walk; their children are printed by the recursion below.
			if(go.transform.parent==null){
				Print(go.transform, "");
			}
		}
	}

	private static void Print(Transform t, string indent){
		// The parent has already been printed as active, so the object's own flag decides whether
		// it and its subtree are shown.
		if(!t.gameObject.activeSelf){
			return;
		}
		// For the player this gives "Player (200, 200)".
		string line= indent+t.gameObject.name+" ("+t.localPosition.x+", "+t.localPosition.y+")";
		UIWidget w= t.GetComponent<UIWidget>();
		if(w is UILabel label){
			line+= " text=\""+label.text+"\"";
		}else if(w is UISprite sprite){
			line+= " sprite="+sprite.spriteName;
		}else if(w is UITexture tex && tex.mainTexture!=null){
			line+= " texture="+tex.mainTexture.name;
		}
		Console.WriteLine(w==null ? line : line+" alpha="+w.alpha);
		for(int i=0; i<t.childCount; i++){
			Print(t.GetChild(i), indent+"  ");
		}
	}

	/// <summary>
	/// A null parent makes a root object; passing false for active hides the object and its whole
	/// subtree from the searches.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent= null, float x= 0, float y= 0, bool active= true){
		GameObject go= new GameObject(name);
		go.transform.parent= parent==null ? null : parent.transform;
		go.transform.localPosition= new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	private static UILabel Label(string name, GameObject parent, string text= "", bool active= true){
		UILabel label= Obj(name, parent, 0, 0, active).AddComponent<UILabel>();
		label.text= text;
		return label;
	}

	private static void Door(string name, DoorType type, int x, int y){
		GameObject door= Obj(name, null, x*100, y*100);
		MapDoorControl ctrl= door.AddComponent<MapDoorControl>();
		ctrl._draw= door.AddComponent<UISprite>();
		ctrl._draw.spriteName= "tile_door";
		ctrl._index= name;
		ctrl._pos= new Vector2(x, y);
		ctrl._type= type;
	}

	private static GameObject Tile(string name, GameObject parent, bool arrow){
		GameObject tile= Obj(name, parent);
		tile.AddComponent<UITexture>();
		tile.AddComponent<TileControl>();
		if(arrow){
			Obj("Arrow", tile);
		}
		return tile;
	}
}

public static class Program {
	public static void Main(string[] args){
		Scene.Build(args);
		Scene.Start();
		Scene.Print();
		string line;
		while((line= Console.ReadLine())!=null){
			// At most three parts, so the argument keeps its spaces: "Utils ShowTip hello world"
			// gives "hello world" as the third part.
			string[] words= line.Trim().Split(' ', 3);
			GameObject target= Scene.Find(words[0]);
			// Checked before the missing-object test, so "type" is always the typing command and
			// never an object name.
			if(words[0]=="type"){
				// Only objects active in the hierarchy are searched, so an input inside a hidden
				// dialog cannot receive text.
				UIInput input= Object.FindObjectsOfType(typeof(GameObject)).Select(g => ((GameObject)g).GetComponent<UIInput>()).FirstOrDefault(i => i!=null && i.isSelected);
				if(input!=null){
					// Drops the five characters of "type ", so "type ABC-1" writes "ABC-1"; a bare
					// "type" clears the input.
					input.value= words.Length>1 ? line.Trim().Substring(5) : "";
				}
			}else if(words.Length<2 || target==null){
				Console.WriteLine("no such object: "+line);
				continue;
			}else{
				try{
					// The third part is tried first as an object name and otherwise passed as a
					// string; ?? binds tighter than ?:, so a two-part line sends null.
					target.SendMessage(words[1], words.Length>2 ? (object)Scene.Find(words[2]) ?? words[2] : null);
				}catch(Exception e){
					// Reflection wraps an exception thrown by the called method, so the inner
					// exception carries the real message.
					Console.WriteLine("error: "+(e.InnerException ?? e).Message);
				}
			}
			Console.WriteLine("--- "+line);
			Scene.Print();
		}
		// Reached once standard input ends.
		Scene._server.Dispose();
	}
}
