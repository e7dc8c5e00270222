/// <summary>
/// Enumerations naming the kinds of board pieces: block, color, obstacle and obstacle layer.
/// Sentinel members take negative values (Fake -3, Blank -2, Normal -1, None -1), so the first real
/// kind is 0. Each _MAX member equals the count of kinds from zero upward: BLOCK_MAX is 7 and
/// COLOR_MAX is 8. In ObstacleLayerType, Tick_2 is 7, so it is not next to Tick_1.
/// </summary>
public class HexaObjectDefine
{
    public enum BlockType
    {
        Fake = -3,
        Blank = -2,
		Normal = -1,
        Fly,
        Star,
        Stripe1,
        Stripe2,
        Stripe3,
        Triangle,
        Rainbow,
        BLOCK_MAX,
    }

    public enum ColorType
    {
        None = -1,
        Random,
        Red,
        Orange,
        Yellow,
        Green,
        Blue,
        Purple,
        Pink,
        COLOR_MAX,
    }
    public enum ObstacleType
    {
        None = -1,
        Lego,
        Bomb,
        PocketBall,
        Pierrot,
        TopSpin,
        PogoStick_Start, // 무빙블록 시작 위치
        PogoStick_End, // 무빙블록 도착 위치
        Tick,
        Pack,
        Cushion,
        RandomBox,
        Paper_Creater,
        Bubble,
        TopSpin_1,
        Bunny,
        BubbleFish_R,
        BubbleFish_L,
        BubbleFish_Sleep,
    }

    public enum ObstacleLayerType
    {
        None = -1,
        Blank = 0,
		Tick_1,
        Pack_1,
        Pack_2,
        Pack_3,
        Pack_4,
        Pack_5,
		Tick_2,
        Bubble,
        Jandi_1,
        Jandi_2,
        Jandi_3,
        Jandi_4,
        Jandi_5
    }
}
