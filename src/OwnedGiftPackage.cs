using UnityEngine;

/// <summary>
/// Plain public fields with no parsing or checks; limitNumber can go negative if a caller
/// decrements past zero.
/// </summary>
public class OwnedGiftPackage  {
	
	public string id; //礼包模板中的编码
	public int limitNumber;//剩余可领取次数
	public int expiresed;//到期时间
	
}
