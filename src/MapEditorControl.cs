/*
 * An editor pass that replaces each tile's UITexture with a UISprite from one atlas. It sets the
 * sprite name, size and depth from the tile's type. It walks every GameObject in the scene. Tiles
 * parented to an enemy or NPC only lose their TileControl. Transport types are rewritten as ladder
 * types before styling.
 */
using UnityEngine;

/// <summary>
/// Map editor control.
/// 用于将编辑器生成的普通sprite对象转换成图集方式的图片对象
/// </summary>
public class MapEditorControl : MonoBehaviour {
	public UIAtlas atlas;

	//普通
	public string[] s_normal_names;
	//阻挡
	public string[] s_block_names;
	//出口
	public string s_ladderdown;
	//入口
	public string s_ladderup;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	[ContextMenu("SetToUISprite")]
	public void SetToUISprite(){
		Object[] objs= FindObjectsOfType( typeof(GameObject));
		foreach(Object ob in  objs){
			GameObject obj= (ob as GameObject);
			if(obj==null){
				continue;
			}
			TileControl tile= obj.GetComponent<TileControl>();
			if(tile!=null){
				// Tiles under an enemy or NPC lose only their TileControl and keep their texture.
				if(tile.transform.parent.GetComponent<MapEnemyControl>() != null || tile.transform.parent.GetComponent<MapNPCControl>()!=null){
					DestroyImmediate(tile);
					continue;
				}
				UITexture t= obj.GetComponent<UITexture>();
				if(t!=null){
					DestroyImmediate(t);
				}
				UISprite s=NGUITools.AddMissingComponent<UISprite>(obj);
				s.atlas=atlas;

				// TransportOut and TransportIn are changed on the tile itself, so they are styled
				// as LadderUp and LadderDown below.
				if(tile._type==TileType.TransportOut){
					tile._type=TileType.LadderUp;
				}
				if(tile._type==TileType.TransportIn){
					tile._type=TileType.LadderDown;
				}

				if(tile._type==TileType.Normal){
					// Picks a random variant for each tile, so repeated runs can change which
					// sprite a tile shows.
					s.spriteName= s_normal_names[Random.Range(0, s_normal_names.Length)];
					s.width=102;
					s.height=102;
					// Depth falls as y rises, so lower rows draw over higher ones, and flat tiles
					// sit 10 below tall ones. For example, at y 4 a normal tile gets -14 and a
					// block gets -4.
					s.depth= (int)-tile._pos.y-10;
				}else if(tile._type==TileType.Block){
					s.spriteName= s_block_names[Random.Range(0, s_block_names.Length)];
					s.width=102;
					s.height=130;
					s.depth= (int)-tile._pos.y;
				}else if(tile._type==TileType.LadderDown){
					Utils.ClearChildrenInEditor(obj.transform);
					s.spriteName=s_ladderdown;
					s.width=102;
					s.height=102;
					s.depth= (int)-tile._pos.y-10;
				}else if(tile._type==TileType.LadderUp){
					Utils.ClearChildrenInEditor(obj.transform);
					s.spriteName=s_ladderup;
					s.width=110;
					s.height=142;
					s.depth= (int)-tile._pos.y;
				}else{
					// Any other type ends with no sprite and no texture, because the texture was
					// already removed above.
					DestroyImmediate(s);
				}
			}
		}
	}
}
