/*
 * Keeps a padded box over the selected object. Each frame it copies the target's position and
 * rotation. It sizes its sprite to the target's sprite size times the transform scale and the
 * sprite scale, plus padding. A null target hides the box.
 */
using UnityEngine;

public class SelectionBox : MonoBehaviour {
	
	GameObject target;
	
	YGSprite targetSprite;
	
	Transform targetTransform;
	
	YGSprite boxSprite;
	
	Transform boxTransform;

	Vector2 padding = new Vector2(10, 10);
	// Use this for initialization
	void Awake ()
	{
		boxSprite = GetComponent<YGSprite>();
		boxTransform = transform;
	}
	
	public void TrackSelection(GameObject selection)
	{
		target = selection;
		if(selection == null)
		{
			gameObject.active = false;
		}
		else
		{
			gameObject.active = true;
			targetSprite = selection.GetComponent<YGSprite>();
			targetTransform = selection.transform;
		}
	}
	
	void Update()
	{
		if(target == null)
		{
			TrackSelection(target);
			return;
		}
		
		boxTransform.position = targetTransform.position;
		boxTransform.rotation = targetTransform.rotation;
		
		Vector2 setSize = targetSprite.size;
		setSize.x *= targetTransform.localScale.x;
		setSize.y *= targetTransform.localScale.y;
		setSize.x *= targetSprite.scale.x;
		setSize.y *= targetSprite.scale.y;
		// For example, a 100x50 sprite with local scale (2,1) and sprite scale 1 gives a 210x60
		// box.
		setSize += padding;
		
		// SetSize is called only when the size changes.
		if(boxSprite.size != setSize)
		{
			boxSprite.SetSize(setSize);	
		}
	}
}
