/*
 * Component exposing calculateDropGoods for a map and enemy pair.
 */
using UnityEngine;

public class DropGoodsManager : MonoBehaviour {

	private MapData currentData;
	public void calculateDropGoods(MapData map,EnemyData enemydata){

	}
}
