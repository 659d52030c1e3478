// Stand-in for NGUI's UIInput (UI toolkit): keeps the text typed into the field.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
