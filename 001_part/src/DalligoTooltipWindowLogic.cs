/*
 * Shows the tutorial tooltips by step number. ActiveWindow fills a list with six handlers indexed
 * by step and shows step 0 when TutorialStep is 0; later steps come through ActiveTooltip. Step 0
 * shows a swipe hint, and steps 3 and 4 switch tutorial mode on the accelerator and brake buttons.
 * Step 5 shows the pit machine tip, and steps 1 and 2 do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DalligoTooltipWindowLogic : MonoBehaviour {
    public GameObject objectSwipeTip0;
    public GameObject objectSwipeTip1;
    public GameObject objectPitmachineTip;
    public GameObject objectAccel;
    public GameObject objectBreak;

    delegate void DelegateTooltip();
    List<DelegateTooltip>   delegateTooltipList    = new List<DelegateTooltip>();

    public static DalligoTooltipWindowLogic    self;

    void Awake()
    {
        self    = this;
    }

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// ActiveTooltip depends on this having run first, since the list starts empty and every step
    /// would be ignored.
    /// </summary>
    public void ActiveWindow()
    {
        delegateTooltipList.Add(Tooltip0);
        delegateTooltipList.Add(Tooltip1);
        delegateTooltipList.Add(Tooltip2);
        delegateTooltipList.Add(Tooltip3);
        delegateTooltipList.Add(Tooltip4);
        delegateTooltipList.Add(Tooltip5);

        if(AppGlobal.self.TutorialStep == 0)
        {
            ActiveTooltip(0);        
            AppGlobal.self.TutorialStep++;
        }
    }

    public void ActiveTooltip(int step)
    {
        // Steps at or beyond the list length are ignored.
        if(step < delegateTooltipList.Count)
            delegateTooltipList[step]();
    }

    void    Tooltip0()
    {
        StartCoroutine("TaskTootip0");
    }

    /// <summary>
    /// After 5s, shows the swipe hint that matches the saved controller type and holds it for 2s.
    /// It then fades the label's alpha until it falls below 0.01 and hides it.
    /// </summary>
    IEnumerator      TaskTootip0()
    {
        yield return new WaitForSeconds(5);

        int controller  = PlayerPrefs.GetInt("PlayControllerType", 0);

        GameObject  objectTip;
        if(controller == 0)
            objectTip   = objectSwipeTip0;
        else
            objectTip   = objectSwipeTip1;

        objectTip.SetActive(true);
        yield return new WaitForSeconds(2);

        float       alpha   = 1.0f;
        while(alpha > 0.01f)
        {
            alpha   = Mathf.Lerp(alpha, 0, Time.deltaTime*2.0f);
            objectTip.GetComponent<UILabel>().alpha   = alpha;
            yield return 0;
        }
        objectTip.SetActive(false);


    }
    void    Tooltip1()
    {
    }

    void    Tooltip2()
    {
    }

    void    Tooltip3()
    {
        objectAccel.GetComponent<DalligoEventAccelButtonLogic>().SetTutorial(true);
    }

    void    Tooltip4()
    {
        objectAccel.GetComponent<DalligoEventAccelButtonLogic>().SetTutorial(false);
        objectBreak.GetComponent<DalligoEventBreakButtonLogic>().SetTutorial();
    }

    void    Tooltip5()
    {
        objectPitmachineTip.SetActive(true);
    }
}
