/*
 * Disables itself on click and asks GoogleManager to delete the saved state.
 */
using UnityEngine;

public class TitleGoogleButtonLogic : MonoBehaviour
{
    void OnClick()
    {
        GetComponent<UIButton>().isEnabled = false;
        GoogleManager.self.DeleteState();
    }
}
