using UnityEngine;

public class EventButtonLogic : MonoBehaviour
{
    public GameObject   objectEventWindow;

	void OnClick ()
    {
        // 버튼 on/off 대신 이벤트 창을 추가 하는 방식으로 변경합니다.
        if(objectEventWindow.activeSelf == false)
        {
            objectEventWindow.SetActive(true);
        }
        else if(objectEventWindow.GetComponent<EventWindowLogic>().EnablePopup())
        {
            GetComponent<UIButton>().isEnabled = false;
        }
	}
}
