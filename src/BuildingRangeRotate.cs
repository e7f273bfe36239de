/*
 * Tints the projector's material pure green, with red and blue at 0 and full alpha, using the
 * value as green.
 */
using UnityEngine;

public class BuildingRangeRotate : MonoBehaviour
{
	public Projector effectObj_;
	private Color effectColor_;
	private Transform myTransform_;
	
	void Awake()
	{
		myTransform_ = transform;
	}
	
	void Update()
	{
	}
	
	public void SetColor(float fColor)
	{
		effectColor_.r = 0.0f;
		effectColor_.g = fColor;
		effectColor_.b = 0.0f;
		effectColor_.a = 1.0f;
		
		effectObj_.material.color = effectColor_;
	}
}
