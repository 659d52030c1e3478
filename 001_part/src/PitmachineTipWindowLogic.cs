/*
 * A tip window shown by playing its tweens in reverse and dismissed by playing them forward.
 * IsClick marks a dismiss, so OnFinished deactivates the window only after the dismiss tween.
 */
using UnityEngine;


public class PitmachineTipWindowLogic : MonoBehaviour
{
    bool    IsClick = false;

    public void SetShow()
    {
        GetComponent<TweenPosition>().PlayReverse();
        GetComponent<TweenScale>().PlayReverse();
    }

    void OnClick()
    {
        GetComponent<TweenPosition>().PlayForward();
        GetComponent<TweenScale>().PlayForward();

        IsClick = true;
    }

    public void OnFinished()
    {
        if(IsClick)
        {
            IsClick = false;

            gameObject.SetActive(false);
        }
    }
}
