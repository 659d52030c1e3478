/*
 * Fills one row of a friend ranking by index. Each setter writes a name, a score or a picture into
 * the matching slot of its own list and returns false if that slot is empty. An index past the end
 * of a list throws instead of returning false.
 */
using UnityEngine;


public class FacebookFriendRankLogic : MonoBehaviour
{
    public GameObject[]  objectNameList;
    public GameObject[]  objectScoreList;
    public GameObject[]  objectPictureList;
       

    public bool SetName(int index, string name)
    {
        if (objectNameList[index] == null)
            return false;

        objectNameList[index].GetComponent<UILabel>().text = name;

        return true;
    }

    public bool SetScore(int index, int score)
    {
        if (objectScoreList[index] == null)
            return false;

        objectScoreList[index].GetComponent<UILabel>().text = score.ToString();

        return true;
    }

    public bool SetPicture(int index, Texture picture)
    {
        if (objectPictureList[index] == null)
            return false;

        objectPictureList[index].GetComponent<UITexture>().mainTexture = picture;

        return true;
    }
}
