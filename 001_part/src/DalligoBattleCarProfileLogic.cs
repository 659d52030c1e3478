/*
 * Shows a car's profile sprite, whose name is built by appending the index and then the grade.
 */
using UnityEngine;

public class DalligoBattleCarProfileLogic : MonoBehaviour
{
    public void SetCar(int index, int grade)
    {
        gameObject.GetComponent<UISprite>().spriteName = "chago_car" + index + grade;
    }
}
