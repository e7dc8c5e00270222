/*
 * Serializable reward data: RewardInfo pairs a days value with ten reward id and amount fields,
 * and WelcomebackRewardInfo wraps a list of them with three int counters.
 */
using System.Collections.Generic;


[System.Serializable]    
public class RewardInfo
{
	public int days;
	/// <summary>
	/// Each reward_N has a reward_N_num partner, numbered 1 to 10; with no array, reading all ten
	/// means naming every field.
	/// </summary>
	public int reward_1;
	public int reward_1_num;
	public int reward_2;
	public int reward_2_num;
	public int reward_3;
	public int reward_3_num;
	public int reward_4;
	public int reward_4_num;
	public int reward_5;
	public int reward_5_num;
	public int reward_6;
	public int reward_6_num;
	public int reward_7;
	public int reward_7_num;
	public int reward_8;
	public int reward_8_num;
	public int reward_9;
	public int reward_9_num;
	public int reward_10;
	public int reward_10_num;
}


[System.Serializable]
public class WelcomebackRewardInfo
{
    public List<RewardInfo> rewardInfo;
    public int days_num;
    public int can_receive;
    public int remain_time;
}
