/*
 * Plain data holder for one attack's outcome, with fields only and no logic.
 */
using UnityEngine;

public class AttackResult {
	//攻撃が外れているか
	public bool ismiss;
	//どの程度ダメージを与えるか
	public int demage;
	//クリティカルかどうか
	public bool iscrit;
	//待機するかどうか
	public bool iswait;
	public bool isback;
	public float backrange;
}
