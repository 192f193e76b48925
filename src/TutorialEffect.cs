/*
 * Highlights an object in the tutorial: TutorialEffectOn shows the effect object, swaps the
 * target's mesh or skinned mesh material to the focus shader and starts a coroutine pulsing its
 * _Color between red and white every 0.05 seconds. TutorilEffectOff clears the flag; the coroutine
 * then restores the default shader and hides the effect object at its next check.
 */
using UnityEngine;
using System.Collections;

public class TutorialEffect : MonoBehaviour {

	public bool useSkin = false;
	public Shader focusShader;
	public Shader defalutShader;
	public GameObject changeShaderObject;
	public GameObject tutorialEffect;
	
	private bool effectOn;
	
	void Start () {

	}

	public void TutorialEffectOn()
	{
		effectOn = true;
		
		// useSkin picks the SkinnedMeshRenderer path, so each call starts one coroutine.
		if(useSkin)
		{
			StartCoroutine(ChangeSkinnedMeshRendererShader());
			return;
		}
		
		StartCoroutine(ChangeMeshRendererShader());			
	}

	public void TutorilEffectOff()
	{
		effectOn = false;	
	}

	IEnumerator ChangeMeshRendererShader()
	{
		tutorialEffect.SetActive(true);
		MeshRenderer _meshRenderer = changeShaderObject.GetComponent<MeshRenderer>();
		
		_meshRenderer.material.shader = focusShader;			
		
		while(effectOn)
		{
			if(this.gameObject == null || changeShaderObject == null)
			{
				break;	
			}
			
			if(_meshRenderer != null)
			{
				// PingPong makes lerp rise from 0 to 1 and back every two seconds of game time; at
				// 1.5 seconds it is 0.5, halfway between red and white.
				float lerp = Mathf.PingPong(Time.time, 1.0f) / 1.0f;
				_meshRenderer.material.SetColor("_Color", Color.Lerp(Color.red, Color.white , lerp));
			}

			yield return new WaitForSeconds(0.05f);			
		}
		
		_meshRenderer.material.shader = defalutShader;
		
		tutorialEffect.SetActive(false);
	}
	
	IEnumerator ChangeSkinnedMeshRendererShader()
	{
		tutorialEffect.SetActive(true);
		SkinnedMeshRenderer _skinnedMeshRenderer = changeShaderObject.GetComponent<SkinnedMeshRenderer>();
		
		_skinnedMeshRenderer.material.shader = focusShader;			
		
		while(effectOn)
		{

			if(this.gameObject == null || changeShaderObject == null)
			{
				break;	
			}
			
			if(_skinnedMeshRenderer != null)
			{
				float lerp = Mathf.PingPong(Time.time, 1.0f) / 1.0f;
				_skinnedMeshRenderer.material.SetColor("_Color", Color.Lerp(Color.red, Color.white , lerp));
			}
			yield return new WaitForSeconds(0.05f);			
		}

		_skinnedMeshRenderer.material.shader = defalutShader;
		
		
		tutorialEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
