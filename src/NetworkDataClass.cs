/// <summary>
/// Server data blocks that NetworkManager keeps and saves back but whose contents the game does not
/// read.
/// </summary>
[System.Serializable]
public class JoiceHappyInfo
{
}

[System.Serializable]
public class ShopList
{
}

[System.Serializable]
public class ToyListInfo
{
}

[System.Serializable]
public class TreasureRewardsInfo
{
}

[System.Serializable]
public class ADList_Json
{
}

[System.Serializable]
public class AdReward_Json
{
}

[System.Serializable]
public class PopupList_Json
{
}
