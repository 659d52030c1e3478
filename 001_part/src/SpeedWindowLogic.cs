using UnityEngine;

public class SpeedWindowLogic : MonoBehaviour
{
    public UILabel labelVelocity;

    int     velocity;

    /// <summary>
    /// Write-only; every set also refreshes the label.
    /// </summary>
    public int Velocity
    {
        set
        {
            velocity = value;
            labelVelocity.text = velocity.ToString();
        }
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// These gauge methods are empty and have no effect.
    /// </summary>
    public void IncreaseGuage()
    {
    }

    public void DecreaseGuage()
    {        
    }

    void ResetGuage()
    {
    }
}
