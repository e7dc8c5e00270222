/*
 * Animates a start-of-level popup in and out through PopupTween without filling content. Switch is
 * hidden only after the close tween finishes.
 */
using UnityEngine;

public class InGameStartPopup_Slime : PopupSingleton<InGameStartPopup_Slime> {

	public GameObject Switch;
	public GameObject Main;
	/// <summary>
	/// While this is set, ShowPopup and Close return without starting another tween.
	/// </summary>
	bool isTween = false;

	protected InGameStartPopup_Slime () {}

	public new void ShowPopup()
	{
		if (isTween)
		{
			return;
		}

		isTween = true;

		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMESTART;

		Switch.SetActive(true);

		GetComponent<PopupTween>().ShowPopup(TweenComp);
	}

	public void TweenComp()
	{
		isTween = false;
	}

	public void Close()
	{
		if (isTween)
		{
			return;
		}

		isTween = true;

		GetComponent<PopupTween>().ClosePopup(TweenCompClose);
	}

	public void TweenCompClose()
	{
		isTween = false;

		Switch.SetActive(false);
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;

		if (POPUP_DEFINE.IsEmpty())
			GameManager.Instance.popUpBlocker.SetActive(false);
	}
}
