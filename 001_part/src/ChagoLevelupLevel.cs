/*
 * Fills the label on this object with the car level each time the object is enabled.
 */
using UnityEngine;

public class ChagoLevelupLevel : MonoBehaviour
{
    #region <Unity System Function>

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        gameObject.GetComponent<UILabel>().text = string.Format("{0}", AppGlobal.self.GetCarLevel());
    }

    #endregion
}
