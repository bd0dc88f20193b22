using UnityEngine;

/// <summary>
/// Analytics hooks. Every method except OnError returns at once when the channel is "none" or
/// canUse is false, and does nothing further otherwise.
/// </summary>
public class TaklingData : MonoBehaviour
{
	public static TaklingData self;

	public bool canUse = true;
	public const string appid = "YOUR_APP_ID";
	/// <summary>
	/// self points to the most recently constructed instance.
	/// </summary>
	public TaklingData()
	{
		self = this;
	}
	
	void Start()
	{
		if (SCfg.channel == "none" || !canUse)
		{
			return;
		}
	}
	
	void OnDestroy()
	{
		if (SCfg.channel == "none" || !canUse)
		{
			return;
		}
	}

    /// <summary>
    /// 统计账号数据，登录时调用
    /// </summary>
    /// <param name="user"></param>
    public void setUserInfor(StUser user)
    {
        if (SCfg.channel == "none" || !canUse)
        {
            return;
        }
    }

    //升级统计
    public void refreshUsrLev(int lev)
    {
        if (SCfg.channel == "none" || !canUse)
        {
            return;
        }
    }


	/// <summary>
	/// 统计充值数据
	/// </summary>
	/// <param name="orderid">统计充值的订单ID</param>
	/// <param name="iapID">当前充值购买的物品</param>
	/// <param name="money">当前充值金额</param>
	/// <param name="moneyType">当前充值金额的单位 人民币或者外币等</param>
	/// <param name="virMoney">当前充值物品对应的钻石数额</param>
	/// <param name="paymentType">充值类型 支付宝 微信</param>
	public void OnCharge(string orderid, string iapID, double money, string moneyType, double virMoney, string paymentType)
	{
		if (SCfg.channel == "none" || !canUse)
		{
			return;
		}
	}
	/// <summary>
	/// 统计充值数据，接收到充值成功后再调用
	/// </summary>
	/// <param name="oredeid">统计充值的订单ID</param>
	/// <param name="unquidID">充值唯一ID 由系统流水和充值时间Hash码组合形成</param>
	public void OnChargeSuccess(string oredeid, int unquidID)
	{
		if (SCfg.channel == "none" || !canUse)
		{
			return;
		}
	}

    /// <summary>
    /// 统计奖励发放数据
    /// </summary>
    /// <param name="virtualCurrencyAmount">当前获得奖励的钻石数额</param>
    /// <param name="reason">该次奖励发放的原因</param>
    public void OnReward(double virtualCurrencyAmount, string reason)
    {
        if (SCfg.channel == "none" || !canUse)
        {
            return;
        }
    }
	
	/// <summary>
	/// 统计物品购买数据
	/// </summary>
	/// <param name="item">购买的物品</param>
	/// <param name="num">购买的物品个数</param>
	/// <param name="priceInVirtualCurrency">购买的个数所花销的钻石数额</param>
	public void OnPurchase(string item, int num, double priceInVirtualCurrency)
	{
		if (SCfg.channel == "none" || !canUse)
		{
			return;
		}
	}
	
	/// <summary>
	/// 统计物品使用数据
	/// </summary>
	/// <param name="item">玩家当前使用的物品</param>
	/// <param name="num">使用了几个</param>
	public void OnUse(string item, int num)
	{
		if (SCfg.channel == "none" || !canUse)
		{
			return;
		}
	}
    /// <summary>
    /// 统计角色接受任务数据
    /// </summary>
    /// <param name="missionId">接受的任务ID</param>
    public void OnBeginTask(string missionId)
    {
        if (SCfg.channel == "none" || !canUse)
        {
            return;
        }
    }

    /// <summary>
    /// 统计角色完成任务数据
    /// </summary>
    /// <param name="missionId">完成的任务ID</param>
    public void OnCompletedTask(string missionId)
    {
        if (SCfg.channel == "none" || !canUse)
        {
            return;
        }
    }
    /// <summary>
    /// 统计角色任务失败数据
    /// </summary>
    /// <param name="missionId">失败的任务</param>
    /// <param name="cause">失败的原因</param>
    public void OnFailedTask(string missionId, string cause)
    {
        if (SCfg.channel == "none" || !canUse)
        {
            return;
        }
    }
    /// <summary>
    /// 错误事件回调
    /// </summary>
    /// <param name="errorMsg"></param>
    public void OnError(string errorMsg)
    {
        // Logs whatever the channel or canUse setting is.
        Debug.LogError(errorMsg);
    }
}
