/*
 * An editor tool that turns each image in _maps into a grid of tile objects. Each map gets its own
 * holder under _tile_parent, named map1, map2 and so on. Each pixel becomes one tile, spaced 100
 * local units apart. The pixel colour sets the tile type, and InitTile picks the prefab for that
 * type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapEditor : MonoBehaviour {
	public Texture2D[] _maps;
	public GameObject _tile_normal_obj;
	public GameObject _tile_block_obj;
	public GameObject _tile_ladder_down_obj;
	public GameObject _tile_ladder_up_obj;
	
	public Transform _tile_parent;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Runs from the component's context menu in the editor.
	/// </summary>
	[ContextMenu("Load_All_png_map")]
	public void Load_All_png_map(){
		for(int i=0; i<_maps.Length; i++){
			LoadMap(i);
		}
	}

	private void LoadMap(int index){
		//create map
		GameObject map_holder= new GameObject();
		map_holder.name= "map"+(index+1);
		map_holder.transform.parent= _tile_parent;
		map_holder.transform.localPosition= new Vector3(0, 0, 0);
		map_holder.transform.localScale= Vector3.one;
		
		Texture2D map= _maps[index];
		Dictionary<Vector2, TileControl> group= new Dictionary<Vector2, TileControl>();
		// Pixel (x, y) maps straight to tile (x, y); GetPixel counts y from the bottom, so image
		// row 0 becomes the bottom row.
		for(int x=0; x<map.width; x++){
			for(int y=0; y<map.height; y++){
				Color c= map.GetPixel(x, y);
				// Yellowish pixels (red and green above 0.9, blue below 0.1) are tested first as
				// ladder-up, then green and black; any other colour becomes a normal tile.
				if(c.r>0.9f && c.g>0.9f && c.b<0.1f){
					group.Add(new Vector2(x, y), InitTile(map_holder.transform, TileType.LadderUp, new Vector2(x, y)));
				}else if(c==Color.green){
					group.Add(new Vector2(x, y), InitTile(map_holder.transform, TileType.LadderDown, new Vector2(x, y)));
				}else if(c==Color.black){
					group.Add(new Vector2(x, y), InitTile(map_holder.transform, TileType.Block, new Vector2(x, y)));
				}else{
					group.Add(new Vector2(x, y), InitTile(map_holder.transform, TileType.Normal, new Vector2(x, y)));
				}
			}
		}

	}
	
	//初始化地图块
	private TileControl InitTile(Transform parent,  TileType type, Vector2 pos){
		// Defaults to the normal prefab, so a type not listed below also builds a normal tile.
		GameObject obj= _tile_normal_obj;
		if(type==TileType.Block){
			obj=_tile_block_obj;
		}else if(type==TileType.Normal){
			obj=_tile_normal_obj;
		}else if(type==TileType.LadderDown){
			obj=_tile_ladder_down_obj;
		}else if(type==TileType.LadderUp){
			obj=_tile_ladder_up_obj;
		}
		
		GameObject tile_obj= Instantiate(obj);
		tile_obj.transform.parent= parent;
		// Example: grid cell (3, 2) is placed at local (300, 200).
		tile_obj.transform.localPosition=new Vector3(pos.x*100, pos.y*100, 0);
		tile_obj.transform.localScale= Vector3.one;
		
		TileControl tile= tile_obj.GetComponent<TileControl>();
		tile.SetUp(pos, type);
		return tile;
	}
}
