using UnityEngine;
using UniRx;

/// <summary>
/// 이벤트 타임라인을 관리하기 위한 매니저
/// 다른 타임라인에서 이 액션을 실행시키려면 여기에 타임라인 enum을 만들어준 후 currentEventTypeRxProp 값이 갱신되었을 때 넘겨받은 현재 타임라인이 자신이 체크하는 타임라인인지 여부를 체크해 실행해주면 됨
/// </summary>
public class TimelineManager : Singleton<TimelineManager>
{
    public enum EventType
    {
        /// <summary>
        /// None is 0, the ReactiveProperty default, so listeners see None before any phase is set.
        /// </summary>
        None = 0,
        GameStart,
        GameSuccessEnd,
        GameFailEnd,
        StartSlide,
        ReadyToStart,

        ReadyInput,

        Swap_Start,
        Swap_End,
        Making_End,
        RainBow_SwapEnd,                //레인보우 스왑 엔드
        Special_SwapEnd,
        CheckMatch_Start,               //블럭 매치 체크 시작
        CheckMatch_End,
        Sap_Start,
        Sap_End,
        MatchMiss_Start,
        MatchMiss_End,
        Destroy_Start,                  //매칭된 블럭 파괴 시작
        Destroy_End,
        MakingSpecialBlock_Start,
        MakingSpecialBlock_End,
        Drop_Start,                     //블럭 드랍 시작
        Drop_End,
        MakingBlock_Start,
        MakingBlock_End,
        SpecialBlockEffect_Start,
        SpecialBlockEffect_End,
        IsBlockSwapAble_Start,
        IsBlockSwapAble_End,
        Shuffle_Start,
        Shuffle_Fail,
        Shuffle_End,
        EndSlide
    }

    /// <summary>
    /// Listeners subscribe here and act only on the phase they handle.
    /// </summary>
    public ReactiveProperty<EventType> currentEventTypeRxProp = new ReactiveProperty<EventType>();

    void Awake() 
    {

    }

    /// <summary>
    /// Force notify so setting the same phase twice still reaches listeners; a plain Value set
    /// would skip the repeat.
    /// </summary>
    public void SetEventType(EventType eType)
    {
        currentEventTypeRxProp.SetValueAndForceNotify(eType);
    }
}
