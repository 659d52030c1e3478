/*
 * Swaps the car renderer's material to a dissolve shader and lowers its _DissolvePower each frame
 * until it falls below 0.2.
 */
using UnityEngine;
using System.Collections;

public class MaximumCarDesolve : MonoBehaviour 
{
	public Shader dissolveShader;
	public Texture2D dissolvePattern;
	public Color dissolveEmissionColor;
	
	public float dissolveSpeed = 0.1f;	
	private float sliceAmount;

	public void StartDesolve()
	{
		transform.GetComponent<Renderer>().material.SetFloat("_DissolvePower", 0.0f);
		
		transform.GetComponent<Renderer>().material.shader = dissolveShader;
		transform.GetComponent<Renderer>().material.SetColor("_DissolveEmissionColor", dissolveEmissionColor);		
		transform.GetComponent<Renderer>().material.SetFloat("_DissolveEmissionThickness", -0.05f);		
		transform.GetComponent<Renderer>().material.SetTexture("_DissolveTex", dissolvePattern);
		transform.GetComponent<Renderer>().material.SetTextureOffset("_DissolveTex", 
			new Vector2(Random.Range(1.0f, 10.0f), Random.Range(1.0f, 10.0f)));
		
		StartCoroutine("TaskDesolve");
	}
			
	private IEnumerator TaskDesolve()
	{
		while(true)
		{
			sliceAmount -= Time.deltaTime * dissolveSpeed;
			// sliceAmount starts at 0 and only decreases, so the power falls from 0.65 by sin(0.9)
			// ≈ 0.783 per unit; at speed 0.1 it passes 0.2 after about 5.7 seconds. It is never
			// reset, so a second start resumes from the last value.
			transform.GetComponent<Renderer>().material.SetFloat("_DissolvePower", 0.65f + (Mathf.Sin(0.9f) * sliceAmount));
			
			if(GetComponent<Renderer>().material.GetFloat("_DissolvePower") < 0.2f) break;
				
			yield return 0;
		} 
	}	
}
