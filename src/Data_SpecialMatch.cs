using System.Collections.Generic;

//통합된 매치 특수 클래스 
public class Data_SpecialMatch
{
	public int posX; //매치가 발생한 출발 좌표 x
	public int posY; //매치가 발생한 출발 좌표 y

	public HexaObjectDefine.BlockType specialMatchType; //매치 타입 블럭/색깔
	public HexaObjectDefine.ColorType specialMatchColorType;
	/// <summary>
	/// Stays null until assigned; code reading it must check for null.
	/// </summary>
	public List<HexaObject> sourceBlocks; //매치를 구성한 블럭들 저장
}
