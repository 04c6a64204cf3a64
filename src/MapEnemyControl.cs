/*
 * A map enemy marker that takes its name, label colour and icon from an enemy prefab in its pool.
 * It also patrols back and forth along one axis. Start converts the local position to a grid cell
 * and styles the child named Name. Each GoTurn call may step one cell once the move delay has
 * passed. It records the previous cell and the direction taken for collision handling, and
 * reverses after _move_count steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapEnemyControl : MonoBehaviour {
    public bool _hasKey;

	public enum MapEnemyType{
		Normal,
		Blue,
		Gold,
		Rare
	}

	public MapEnemyType _type;  //种类
	public int _exp;
	public int _gold;
	public bool _isBoss;
    public bool _withoutPet;
	public string _index;
	public int _bossMf;
	public int _dropEquipmentId;
	public int _dropEquipmentPercent;
	public MoveDir _move_dir;//运动方向{0:不动，1：上，2：下，3：左，4：右}
	public int _move_count; //0：不动 其它值则动
	public int _move_delay; //移动延迟
	public float _difficultyRatio=1;
	private int _cur_move_delay; //当前移动延迟
	private int _cur_move_count;
	
	//地图相关
	public List<GameObject> _enemy_objs = new List<GameObject>(); //敌人池
	/// <summary>
	/// Holds indexes into _enemy_objs; Start reads only the first entry, to choose the displayed
	/// enemy.
	/// </summary>
	public List<int> _enemy_positions = new List<int>(); //位置池
	public int _enemy_min = 5;  //生成的数量
	public int _ememyLevel = 1;
	public int _mainEquipment = -1;  //主怪物唯一装备
	public Vector2 _pos= Vector2.zero;  //怪物默认位置

	public UITexture _draw;
	
	private int _dir = 1; //运动方向：1：+ -1：-
	//用于检查是否碰撞
	public Vector2 _last_pos= new Vector2(); //怪物上一次的位置
	public MoveDir _last_move_dir; //怪物上一次运动方向，为了让玩家那一次有效
	public SkillBase _additionSkill;
	public Dictionary<string,HufuDebuffer> _hufuDeBuffer= new Dictionary<string, HufuDebuffer>();
	public bool _is_hidden=false;

	// Use this for initialization
	void Start () {
		// Local position plus 10, truncated and divided by 100, e.g. (710, 290) gives cell (7, 3).
		_pos= new Vector2((int)(transform.localPosition.x+10)/100, (int)(transform.localPosition.y+10)/100);

		if(_enemy_positions.Count>0){
			int index= _enemy_positions[0];
			// An out-of-range index or a null entry leaves the marker unstyled; the key indicator
			// below is still checked.
			if(index<_enemy_objs.Count){
				GameObject enemy= _enemy_objs[index];
				if(enemy!=null){
					
					for(int i= 0; i<transform.childCount; i++){
						if(transform.GetChild(i).gameObject.name=="Name"){
							UILabel label= transform.GetChild(i).gameObject.GetComponent<UILabel>();
							if(label!=null){
								label.fontSize=16;
								label.transform.localPosition= new Vector3(0, 85, 0);
								label.width=200;
								label.depth=29;
								// The addition skill's name is prefixed to the enemy's name.
								if(_additionSkill!=null){
									label.text= _additionSkill.GetName()+ enemy.GetComponent<CharBase>().GetName();
								}else{
									label.text=  enemy.GetComponent<CharBase>().GetName();
								}
								// The boss colour overrides the type colour, and bosses get no
								// overlay even when their type is Gold or Rare.
								if(_isBoss){
									label.color=new Color(255.0f/255.0f, 100.0f/255.0f, 0.0f/255.0f);
								}else{
									switch(_type){
									case MapEnemyType.Gold:
										label.color= new Color(255.0f/255.0f, 215.0f/255.0f, 0.0f/255.0f);
										// Gold and Rare enemies also get a coloured overlay from
										// TileManager, and the prefab's local scale is copied onto
										// the new instance.
										GameObject shader_yellow=Utils.Instance.QuickInstantiate(TileManager.Instance._shader_yellow_obj, transform);
										shader_yellow.transform.localScale= TileManager.Instance._shader_yellow_obj.transform.localScale;
										break;
									case MapEnemyType.Rare:
										label.color= new Color(119.0f/255.0f, 92.0f/255.0f, 145.0f/255.0f);
										GameObject shader_purple=Utils.Instance.QuickInstantiate(TileManager.Instance._shader_purple_obj, transform);
										shader_purple.transform.localScale= TileManager.Instance._shader_purple_obj.transform.localScale;
										break;
									case MapEnemyType.Blue:
										label.color= new Color(45.0f/255.0f, 76.0f/255.0f, 130.0f/255.0f);
										break;
									default:
										label.color= new Color(215.0f/255.0f, 200.0f/255.0f, 195.0f/255.0f);
										break;
									}
								}
							}
						}
					}

					EnemyBase enemyCtrl=enemy.GetComponent<EnemyBase>();
					UI2DSprite icon_sprite= enemyCtrl._draw.gameObject.GetComponent<UI2DSprite>();
					if(icon_sprite!=null){
						// Reuses the enemy prefab's 2D sprite texture as this marker's icon and
						// removes the TileControl from the icon object.
						_draw.mainTexture= icon_sprite.mainTexture;
						_draw.depth=10;
						if(_draw.GetComponent<TileControl>()!=null){
							Destroy(_draw.GetComponent<TileControl>());
						}
					}
				}
			}
        }

        // The key indicator appears only when this enemy carries a key and the player has the
        // ZhenShiZhiTong hufu.
        if (_hasKey && MapControl.Instance.HasHufu(HuFu.HuFuType.ZhenShiZhiTong))
        {
            GameObject tip = Utils.Instance.QuickInstantiate(TileManager.Instance._enemy_keyshow, transform);
            tip.transform.localPosition = TileManager.Instance._enemy_keyshow.transform.localPosition;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//移动一下
	public void GoTurn(){
		// Cleared first, so a call that does not step (no patrol, still waiting, or NotMove)
		// reports NotMove.
		_last_move_dir= MoveDir.NotMove;
		if(_move_count<=0){
			return;
		}
		// Waits _move_delay calls between steps. With delay 2, the first two calls only count up;
		// the third resets the counter and moves.
		if(_cur_move_delay<_move_delay){
			_cur_move_delay++;
			return;
		}else{
			_cur_move_delay=0;
		}
		_last_pos= _pos; //记住上一次的位置，用于判定碰撞后恢复原位
		switch(_move_dir){
		case MoveDir.NotMove:
			break;
		case MoveDir.Up:
			// _dir flips on each leg, so Up moves +y on one leg and -y on the next; _last_move_dir
			// records the direction actually taken.
			_pos.y += _dir;
			_last_move_dir = _dir==1?MoveDir.Up:MoveDir.Down;
			break;
		case MoveDir.Down:
			_pos.y -= _dir;
			_last_move_dir = _dir==1?MoveDir.Down:MoveDir.Up;
			break;
		case MoveDir.Left:
			_pos.x -= _dir;
			// Mirrors the icon horizontally so it faces the way it walks.
			_draw.transform.localScale = new Vector3(-_dir, 1, 1);
			_last_move_dir = _dir==1?MoveDir.Left:MoveDir.Right;
			break;
		case MoveDir.Right:
			_pos.x += _dir;
			_draw.transform.localScale = new Vector3(_dir, 1, 1);
			_last_move_dir = _dir==1?MoveDir.Right:MoveDir.Left;
			break;
		}
		
		// Moving enemies within 12 cells of the player are tweened over 0.3 s; all others snap to
		// cell times 100, keeping their z.
		if(_move_dir!=MoveDir.NotMove && (_pos - MapControl.Instance.GetPlayerPos()).magnitude < 12){
			iTween.MoveTo(gameObject, iTween.Hash("x", _pos.x*100, "y", _pos.y*100, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
		}else{
			gameObject.transform.localPosition=new Vector3(_pos.x*100, _pos.y*100, gameObject.transform.localPosition.z);
		}

		// After _move_count steps the direction reverses. With count 3, the enemy walks three
		// cells out and three back, over and over.
		_cur_move_count++;
		if(_cur_move_count >= _move_count){
			_dir=-_dir;
			_cur_move_count=0;
		}
	}
}
