/*
 * Declares a serializable response type nested in contents, carrying sid, name, remain_time and
 * two reward fields, each paired with a count.
 */
using JsonFx.Json;
using UnityEngine;

public class Network
{
	public class contents
    {
        [System.Serializable]
        public class Respnse_Welcomeback
		{
			public int sid;
			public string name;
			public int remain_time;
			public int reward_1;
			public int reward_1_num;
			public int reward_2;
			public int reward_2_num;
		}
    }
}
