/*
 * Slides a panel by retargeting a SmoothMovement. Show and Hide choose the active or inactive
 * transform, and Start snaps the panel to the inactive spot unless DontApplyStartPosition is set.
 * Each frame, a keyboard-related panel swaps to its keyboard position while the on-screen keyboard
 * is visible.
 */
using UnityEngine;

public class SlideAppearPanel : MonoBehaviour
{

	public SmoothMovement _panelSmothMovement;

	public Transform PanelActivePosition;
	public Transform PanelDisactivePosition;
    public Transform PanelOnKeyboardVisiblePosition;

	public bool isKeyBoardRealated;
	public bool DontApplyStartPosition;

	void Start()
	{
		if (!DontApplyStartPosition)
		{
			transform.position = PanelDisactivePosition.position;
		}
	}

	void Update()
	{

		if (isKeyBoardRealated)
		{
			// Applies only while shown, so a hidden panel is not pulled in when the keyboard
			// opens.
			if (_panelSmothMovement.target == PanelActivePosition || _panelSmothMovement.target == PanelOnKeyboardVisiblePosition)
			{
				if (TouchScreenKeyboard.visible)
				{
					_panelSmothMovement.target = PanelOnKeyboardVisiblePosition;
				}
				else
				{
					_panelSmothMovement.target = PanelActivePosition;
				}
			}
		}
	}


	public void Show()
    {
        _panelSmothMovement.target = PanelActivePosition;
    }

    public void Hide()
    {
        _panelSmothMovement.target = PanelDisactivePosition;
    }
}
